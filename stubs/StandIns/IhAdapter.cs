// Stands in for the health information backbone's document service ("IH adapter", SOAP 1.2,
// document/literal wrapped, namespace urn:ezdravje/services:ihAdapter), only as far as the jobs of
// src/IH.cs call it through src/ihService/IhAdapter.cs. POST /ihAdapter; the operation is the body's
// first element, its parameters are unqualified children as the proxy writes them, and the answer is
// <opResponse> with unqualified <return> children. It keeps in memory (IhStore):
// - documents under their patient (classCode|id) with their metadata, content and relations:
//   storeSignedDocument / replaceWithSignedDocument / appendWithSignedDocument store the document
//   and its signature (a separate entry, not listed by queries), after checking the signature that
//   src/IHSignImpl.cs made (XML signature over the manifest, manifest reference = the uniqueId,
//   digest = base64 of the hex SHA-1 text of the content, as IHSignImpl writes it);
//   storePatientConsent / revokePatientConsent keep consents as documents too;
// - queryDocuments finds a patient's documents by filter (status, default approved; the catalog code
//   lists by code; creation time range), a page at a time; queryDocumentsNextPage pages on by queryId;
// - retrieveDocument returns the stored bytes; revokeDocument marks a document deprecated; a replaced
//   document becomes deprecated with relationsSummary.replaced, an appended one counts its addendums;
// - getCatalogCodes answers from data/ihCatalogs.xml;
// - every document stored, replaced, appended or revoked makes a notification for the organisation of
//   the request context, which IhServices.cs answers.
// Every call needs the WS-Security header with the stand-in STS's saml:Assertion (signature checked
// against the server certificate, not expired) and a requestContext with apiVersion and
// organization; anything wrong gets a SOAP 1.2 fault.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace StandIns
{
    /// <summary>
    /// IhStore.Handle turns away a request that lacks an ihAdapter operation, a valid STS assertion
    /// or an organisation in its requestContext, then runs IhAdapter.Operation under IhStore.Lock
    /// and wraps the returned elements in the opResponse. The ToList call makes lazily built
    /// results, such as those of getCatalogCodes, enumerate while the lock is still held. Store
    /// gives each document a new urn:uuid id and rejects a uniqueId already held by any document of
    /// any patient, so Find can name a document by either value, preferring uniqueId when the
    /// handle has one. queryDocuments keeps the matching list in Queries, and each Page call
    /// answers the slice at Next and then moves Next on by the page size, so 5 matches with
    /// pageSize 2 give pages of 2, 2 and 1 documents and then empty ones. Only
    /// InvalidOperationException, FormatException, XmlException and CryptographicException thrown
    /// by an operation become SOAP faults.
    /// </summary>
    public class IhDocument
    {
        public string Patient, Org, Id, UniqueId, Status = "approved";
        public XElement Metadata;
        public byte[] Content;
        public bool Listed = true, Consent, Addendum, Replaced, Replacement, Signature;
        public int Addendums, Signatures;

        public XElement Handle(string name) => new XElement(name, new XElement("homeCommunityId", IhStore.HomeCommunityId),
            new XElement("id", Id), new XElement("repositoryUniqueId", IhStore.RepositoryUniqueId), new XElement("uniqueId", UniqueId));

        /// <summary>The stored metadata with what the service keeps itself (ids, status, size, relations).</summary>
        public XElement Describe(string name)
        {
            var m = new XElement(name, Metadata.Elements().Where(e => !new[] { "id", "uniqueId", "repositoryUniqueId", "homeCommunityId",
                "status", "size", "relationsSummary" }.Contains(e.Name.LocalName)));
            m.Add(new XElement("homeCommunityId", IhStore.HomeCommunityId), new XElement("id", Id),
                new XElement("repositoryUniqueId", IhStore.RepositoryUniqueId), new XElement("uniqueId", UniqueId),
                new XElement("status", Status), new XElement("size", Content.Length),
                new XElement("relationsSummary", new XElement("addendum", Addendum), new XElement("addendums", Addendums),
                    new XElement("replaced", Replaced), new XElement("replacement", Replacement),
                    new XElement("signature", Signature), new XElement("signatures", Signatures)));
            return m;
        }
    }

    /// <summary>State shared by the IH stand-ins (IhAdapter.cs, IhServices.cs) and their common checks.</summary>
    public static class IhStore
    {
        public const string Ns = "urn:ezdravje/services:ihAdapter";
        public const string HomeCommunityId = "urn:oid:2.999.1", RepositoryUniqueId = "2.999.1.1";
        public static readonly object Lock = new object();
        public static readonly List<IhDocument> Documents = new List<IhDocument>();
        public static readonly List<XElement> Notifications = new List<XElement>();
        public static readonly Dictionary<string, (List<IhDocument> Found, int PageSize, int Next)> Queries =
            new Dictionary<string, (List<IhDocument>, int, int)>();

        /// <summary>Runs one operation of a SOAP 1.2 request: checks the security header and the request
        /// context, then answers <c>opResponse</c> with what <paramref name="operation"/> returns
        /// (return elements), or a fault when it throws.</summary>
        public static Response Handle(Request request, Func<string, XElement, string, IEnumerable<XElement>> operation)
        {
            var op = Sts.ReadBodyElement(request.Body, Sts.Soap12)?.Elements().FirstOrDefault();
            if (op == null || op.Name.NamespaceName != Ns)
                return Sts.Fault(Sts.Soap12, "Sender", "Unable to read the request: expected a SOAP 1.2 body with an operation of " + Ns + ".");
            var error = TokenError(request.Body);
            if (error != null)
                return Sts.Fault(Sts.Soap12, "Sender", error);
            var context = op.Element("requestContext");
            var org = (string)context?.Element("organization")?.Element("healthCareProviderIndex");
            if (context?.Element("apiVersion") == null || string.IsNullOrEmpty(org))
                return Sts.Fault(Sts.Soap12, "Sender", "requestContext needs apiVersion and organization/healthCareProviderIndex.");
            try
            {
                IEnumerable<XElement> result;
                lock (Lock)
                    result = operation(op.Name.LocalName, op, org).ToList();
                XNamespace ns = Ns;
                var envelope = new XElement(XName.Get("Envelope", Sts.Soap12), new XAttribute(XNamespace.Xmlns + "soap", Sts.Soap12),
                    new XElement(XName.Get("Body", Sts.Soap12), new XElement(ns + (op.Name.LocalName + "Response"),
                        new XAttribute(XNamespace.Xmlns + "ns2", Ns), result)));
                return new Response { ContentType = "application/soap+xml; charset=utf-8", Body = envelope.ToString(SaveOptions.DisableFormatting) };
            }
            catch (Exception e) when (e is InvalidOperationException || e is FormatException || e is XmlException || e is CryptographicException)
            {
                return Sts.Fault(Sts.Soap12, "Sender", e.Message);
            }
        }

        /// <summary>Why the wsse:Security header does not hold a valid, unexpired assertion of the stand-in STS; null when it does.</summary>
        private static string TokenError(string body)
        {
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(body);
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("s", Sts.Soap12);
            ns.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            ns.AddNamespace("saml", "urn:oasis:names:tc:SAML:2.0:assertion");
            if (!(doc.SelectSingleNode("/s:Envelope/s:Header/wsse:Security/saml:Assertion", ns) is XmlElement assertion))
                return "Missing security header (wsse:Security with a saml:Assertion).";
            return Sts.AssertionError(assertion);
        }

        public static string Patient(XElement patientId) =>
            patientId == null ? throw new InvalidOperationException("No patient given.") : (string)patientId.Element("classCode") + "|" + (string)patientId.Element("id");

        public static XElement PatientId(string patient) =>
            new XElement("patientId", new XElement("classCode", patient.Split('|')[0]), new XElement("id", patient.Split('|')[1]));

        public static IhDocument Find(string patient, XElement handle)
        {
            string uniqueId = (string)handle?.Element("uniqueId"), id = (string)handle?.Element("id");
            return Documents.FirstOrDefault(d => d.Patient == patient && (uniqueId != null ? d.UniqueId == uniqueId : d.Id == id))
                   ?? throw new InvalidOperationException("No document of this patient with the handle " + (uniqueId ?? id) + ".");
        }

        /// <summary>A notification for the organisation of the request context (see IhServices.cs).</summary>
        public static void Notify(XElement op, string org, string action, IhDocument document, IhDocument original)
        {
            var user = op.Element("requestContext").Element("user")?.Element("externalIdentifier");
            var typeCode = document.Metadata.Element("typeCode");
            Notifications.Add(new XElement("notifications",
                new XElement("action", action), document.Describe("document"),
                new XElement("eventTimestamp", XmlConvert.ToString(DateTime.UtcNow, XmlDateTimeSerializationMode.Utc)),
                new XElement("id", Notifications.Count + 1), original?.Handle("originalHandle"), PatientId(document.Patient),
                new XElement("recipientOrganization", org), new XElement("senderOrganization", org),
                user == null ? null : new XElement("senderUser", user.Elements()),
                new XElement("topic", new XElement("id", (string)typeCode?.Element("code")), new XElement("label", (string)typeCode?.Element("displayName")))));
        }
    }

    public static class IhAdapter
    {
        public static void Register()
        {
            Program.Routes["/ihAdapter"] = request => IhStore.Handle(request, Operation);
        }

        private static IEnumerable<XElement> Operation(string name, XElement op, string org)
        {
            switch (name)
            {
                case "storeSignedDocument":
                {
                    var (document, signature) = StoreSigned(op, org, IhStore.Patient(op.Element("patient")?.Element("patientIds")));
                    IhStore.Notify(op, org, "store", document, null);
                    return new[] { SignedHandle(document, signature) };
                }
                case "replaceWithSignedDocument":
                {
                    var patient = IhStore.Patient(op.Element("patientId"));
                    var replaced = IhStore.Find(patient, op.Element("replacedDocumentHandle"));
                    if (replaced.Status != "approved")
                        throw new InvalidOperationException("Only an approved document can be replaced.");
                    var (document, signature) = StoreSigned(op, org, patient);
                    replaced.Status = "deprecated";
                    replaced.Replaced = document.Replacement = true;
                    IhStore.Notify(op, org, "replace", document, replaced);
                    return new[] { SignedHandle(document, signature) };
                }
                case "appendWithSignedDocument":
                {
                    var patient = IhStore.Patient(op.Element("patientId"));
                    var parent = IhStore.Find(patient, op.Element("parentDocumentHandle"));
                    var (document, signature) = StoreSigned(op, org, patient);
                    document.Addendum = true;
                    parent.Addendums++;
                    IhStore.Notify(op, org, "store", document, parent);
                    return new[] { SignedHandle(document, signature) };
                }
                case "revokeDocument":
                {
                    var document = IhStore.Find(IhStore.Patient(op.Element("patientId")), op.Element("documentHandle"));
                    if (document.Status != "approved")
                        throw new InvalidOperationException("The document is already revoked.");
                    document.Status = "deprecated";
                    IhStore.Notify(op, org, "revoke", document, document);
                    return Enumerable.Empty<XElement>();
                }
                case "retrieveDocument":
                {
                    var document = IhStore.Find(IhStore.Patient(op.Element("patientId")), op.Element("documentHandle"));
                    return new[] { new XElement("return", new XElement("content", Convert.ToBase64String(document.Content)),
                        new XElement("documentUniqueId", document.UniqueId), new XElement("mimetype", (string)document.Metadata.Element("mimetype")),
                        new XElement("repositoryUniqueId", IhStore.RepositoryUniqueId)) };
                }
                case "queryDocuments":
                {
                    var patient = IhStore.Patient(op.Element("patientId"));
                    var filter = op.Element("filter") ?? new XElement("filter");
                    var found = IhStore.Documents.Where(d => d.Listed && d.Patient == patient && Matches(d, filter)).ToList();
                    var queryId = Guid.NewGuid().ToString();
                    IhStore.Queries[queryId] = (found, Math.Max(1, (int)op.Element("pageSize")), 0);
                    return new[] { Page(queryId) };
                }
                case "queryDocumentsNextPage":
                    return new[] { Page((string)op.Element("queryId")) };
                case "storePatientConsent":
                {
                    var consent = Store(op.Element("document"), org, IhStore.Patient(op.Element("patient")?.Element("patientIds")));
                    consent.Consent = true;
                    return new[] { consent.Handle("return") };
                }
                case "revokePatientConsent":
                {
                    var patient = IhStore.Patient(op.Element("patientId"));
                    var consent = IhStore.Find(patient, op.Element("revokedConsentHandle"));
                    if (!consent.Consent || consent.Status != "approved")
                        throw new InvalidOperationException("The handle does not name a valid consent of this patient.");
                    var revocation = Store(op.Element("revocationDocument"), org, patient);
                    consent.Status = "deprecated";
                    return new[] { revocation.Handle("return") };
                }
                case "getCatalogCodes":
                {
                    var catalog = XDocument.Load(Path.Combine(Program.StubsDir, "data", "ihCatalogs.xml")).Root.Elements("catalog")
                        .FirstOrDefault(c => (string)c.Attribute("codeType") == (string)op.Element("codeType"))
                        ?? throw new InvalidOperationException("Unknown code type: " + (string)op.Element("codeType"));
                    return catalog.Elements("code").Select(c => new XElement("return", new XElement("code", (string)c.Attribute("code")),
                        new XElement("codingScheme", (string)c.Attribute("codingScheme")), new XElement("displayName", (string)c.Attribute("displayName"))));
                }
                default:
                    throw new InvalidOperationException("The stand-in does not offer " + name + ".");
            }
        }

        private static IhDocument Store(XElement submission, string org, string patient)
        {
            var metadata = submission?.Element("metadata") ?? throw new InvalidOperationException("No document metadata given.");
            var document = new IhDocument
            {
                Patient = patient, Org = org, Id = "urn:uuid:" + Guid.NewGuid(), Metadata = metadata,
                UniqueId = (string)metadata.Element("uniqueId") ?? "2.999.1.2." + (IhStore.Documents.Count + 1),
                Content = Convert.FromBase64String((string)submission.Element("content") ?? ""),
            };
            if (IhStore.Documents.Any(d => d.UniqueId == document.UniqueId))
                throw new InvalidOperationException("A document with uniqueId " + document.UniqueId + " exists already.");
            IhStore.Documents.Add(document);
            return document;
        }

        /// <summary>Stores a signed submission after checking the signature IHSignImpl made over its content and uniqueId.</summary>
        private static (IhDocument, IhDocument) StoreSigned(XElement op, string org, string patient)
        {
            var signed = op.Element("signedDocument") ?? throw new InvalidOperationException("No signed document given.");
            var submission = signed.Element("document");
            var content = Convert.FromBase64String((string)submission?.Element("content") ?? "");
            var signatureBytes = Convert.FromBase64String((string)signed.Element("digitalSignature") ?? "");
            var uniqueId = (string)submission?.Element("metadata")?.Element("uniqueId");

            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Encoding.UTF8.GetString(signatureBytes));
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("ds", SignedXml.XmlDsigNamespaceUrl);
            var certificate = new X509Certificate2(Convert.FromBase64String(doc.SelectSingleNode("/ds:Signature/ds:KeyInfo/ds:X509Data/ds:X509Certificate", ns)?.InnerText ?? ""));
            var signedXml = new SignedXml(doc);
            signedXml.LoadXml(doc.DocumentElement);
            var digest = string.Concat(SHA1.Create().ComputeHash(content).Select(b => b.ToString("x2")));
            var reference = doc.SelectSingleNode("/ds:Signature/ds:Object/ds:Manifest/ds:Reference", ns) as XmlElement;
            if (uniqueId == null || doc.DocumentElement.GetAttribute("Id") != uniqueId || reference?.GetAttribute("URI") != uniqueId ||
                reference.SelectSingleNode("ds:DigestValue", ns)?.InnerText != Convert.ToBase64String(Encoding.ASCII.GetBytes(digest)) ||
                !signedXml.CheckSignature(certificate, true))
                throw new InvalidOperationException("The document signature does not match the document.");

            var document = Store(submission, org, patient);
            document.Signatures = 1;
            var signature = Store(new XElement("signature", new XElement("content", Convert.ToBase64String(signatureBytes)),
                new XElement("metadata", new XElement("mimetype", "text/xml"))), org, patient);
            signature.Listed = false;
            signature.Signature = true;
            return (document, signature);
        }

        private static XElement SignedHandle(IhDocument document, IhDocument signature) =>
            new XElement("return", document.Handle("document"), signature.Handle("signature"));

        private static bool Matches(IhDocument d, XElement filter)
        {
            var statuses = filter.Elements("status").Select(s => (string)s).ToList();
            if (!(statuses.Count == 0 ? d.Status == "approved" : statuses.Contains(d.Status)))
                return false;
            foreach (var codes in filter.Elements().Where(e => e.Element("code") != null).GroupBy(e => e.Name))
                if (!codes.Any(c => (string)c.Element("code") == (string)d.Metadata.Element(codes.Key)?.Element("code")))
                    return false;
            var created = Time(d.Metadata.Element("creationTime"));
            return (filter.Element("creationTimeFrom") == null || created >= Time(filter.Element("creationTimeFrom"))) &&
                   (filter.Element("creationTimeTo") == null || created <= Time(filter.Element("creationTimeTo")));
        }

        private static DateTime Time(XElement t) => t == null ? DateTime.MinValue :
            new DateTime((int)t.Element("year"), (int)t.Element("month"), (int)t.Element("day"), (int)t.Element("hour"), (int)t.Element("minute"), (int)t.Element("second"));

        private static XElement Page(string queryId)
        {
            if (queryId == null || !IhStore.Queries.TryGetValue(queryId, out var query))
                throw new InvalidOperationException("Unknown queryId: " + queryId);
            IhStore.Queries[queryId] = (query.Found, query.PageSize, query.Next + query.PageSize);
            return new XElement("return", query.Found.Skip(query.Next).Take(query.PageSize).Select(d => d.Describe("documents")),
                new XElement("queryId", queryId), new XElement("totalCount", query.Found.Count));
        }
    }
}
