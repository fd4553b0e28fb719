// Stands in for the security-token service (the "varnostna shema" STS) and its admin ping service,
// only as far as src/VarnostnaShema/VarnostnaShema.cs uses them. It is not a rebuild of that service:
// - .../PicketLinkSTS12 (SOAP 1.2) and .../PicketLinkSTS (SOAP 1.1) answer a WS-Trust
//   RequestSecurityToken (Issue) with a RequestSecurityTokenResponseCollection holding a SAML 2.0
//   assertion for a stand-in user of data/user.xml (or the file given by --user-file), signed with
//   the key of the stand-in's own TLS server certificate (the library checks the signature against
//   the server certificate for hosts it doesn't know).
// - .../vsAdmin answers <vs:ping><value>N</value></vs:ping> with <ns2:pingResponse><return>N+1</return>.
// Which user: the TLS client certificate if one was presented (never, as the listener doesn't ask),
// else the `cert` query parameter of the URL (matched against a user's `certificate`), else the first
// user. `lifetime` in the query overrides the user's lifetimeSeconds. Requests it can't read and
// unknown certificates get a SOAP fault (HTTP 500).
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Linq;

namespace StandIns
{
    public static class Sts
    {
        public const string Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        public const string Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private const string Wst = "http://docs.oasis-open.org/ws-sx/ws-trust/200512";
        private const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private const string Wsp = "http://schemas.xmlsoap.org/ws/2004/09/policy";
        private const string Wsa = "http://www.w3.org/2005/08/addressing";
        private const string Saml = "urn:oasis:names:tc:SAML:2.0:assertion";
        private const string Vs = "http://vs.mju.si/";

        public static void Register()
        {
            Program.Routes["/VS.wsAuthToken/services/PicketLinkSTS12"] = r => Issue(r, Soap12);
            Program.Routes["/VS.wsAuthToken/services/PicketLinkSTS"] = r => Issue(r, Soap11);
            Program.Routes["/VS.wsAuthToken/services/vsAdmin"] = Ping;
        }

        private static Response Issue(Request request, string soap)
        {
            var rst = ReadBodyElement(request.Body, soap)?.Element(XName.Get("RequestSecurityToken", Wst));
            if (rst == null || (string)rst.Element(XName.Get("RequestType", Wst)) != Wst + "/Issue")
                return Fault(soap, "Sender", "Unable to read the request: expected a WS-Trust RequestSecurityToken (Issue) in a SOAP " +
                                             (soap == Soap12 ? "1.2" : "1.1") + " envelope.");

            var users = XDocument.Load(Program.Setting("user-file", Path.Combine(Program.StubsDir, "data", "user.xml"))).Root.Elements("user");
            var clientCert = request.ClientCertificate;
            var certificate = clientCert?.Subject ?? request.QueryValue("cert");
            var user = certificate == null ? users.FirstOrDefault() : users.FirstOrDefault(u =>
                string.Equals((string)u.Attribute("certificate"), certificate, StringComparison.OrdinalIgnoreCase) ||
                string.Equals((string)u.Attribute("certificate"), clientCert?.Thumbprint, StringComparison.OrdinalIgnoreCase));
            if (user == null)
                return Fault(soap, "Sender", "Unknown certificate: " + certificate);

            var now = DateTime.UtcNow;
            var expires = now.AddSeconds(int.Parse(request.QueryValue("lifetime") ?? (string)user.Attribute("lifetimeSeconds") ?? "3600"));
            var id = "ID_" + Guid.NewGuid();
            var audience = (string)rst.Element(XName.Get("AppliesTo", Wsp))?.Descendants(XName.Get("Address", Wsa)).FirstOrDefault();
            XNamespace s = Saml, t = Wst;
            var userId = (string)user.Elements("attribute").FirstOrDefault(a => ((string)a.Attribute("name")).Equals("id", StringComparison.OrdinalIgnoreCase));

            var assertion = new XElement(s + "Assertion", new XAttribute(XNamespace.Xmlns + "saml", Saml),
                new XAttribute("ID", id), new XAttribute("IssueInstant", Time(now)), new XAttribute("Version", "2.0"),
                new XElement(s + "Issuer", "StandIns STS"),
                new XElement(s + "Subject",
                    new XElement(s + "NameID", userId),
                    new XElement(s + "SubjectConfirmation", new XAttribute("Method", "urn:oasis:names:tc:SAML:2.0:cm:bearer"))),
                new XElement(s + "Conditions", new XAttribute("NotBefore", Time(now)), new XAttribute("NotOnOrAfter", Time(expires)),
                    string.IsNullOrEmpty(audience) ? null : new XElement(s + "AudienceRestriction", new XElement(s + "Audience", audience))),
                new XElement(s + "AttributeStatement",
                    user.Elements("attribute").GroupBy(a => (string)a.Attribute("name")).Select(g =>
                        new XElement(s + "Attribute", new XAttribute("Name", g.Key),
                            g.Select(a => new XElement(s + "AttributeValue", a.Value))))));

            var envelope = new XElement(XName.Get("Envelope", soap), new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(XName.Get("Body", soap),
                    new XElement(t + "RequestSecurityTokenResponseCollection", new XAttribute(XNamespace.Xmlns + "wst", Wst),
                        new XElement(t + "RequestSecurityTokenResponse",
                            new XElement(t + "TokenType", "http://docs.oasis-open.org/wss/oasis-wss-saml-token-profile-1.1#SAMLV2.0"),
                            new XElement(t + "RequestedSecurityToken", assertion),
                            new XElement(t + "Lifetime", new XAttribute(XNamespace.Xmlns + "wsu", Wsu),
                                new XElement(XName.Get("Created", Wsu), Time(now)),
                                new XElement(XName.Get("Expires", Wsu), Time(expires)))))));

            // Signed on a parsed copy, so that the namespace declarations are real attributes as they
            // will be in the library's copy; no whitespace-only text nodes anywhere.
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(envelope.ToString(SaveOptions.DisableFormatting));
            var samlAssertion = (XmlElement)doc.GetElementsByTagName("Assertion", Saml)[0];
            var signedXml = new SignedXml(doc) { SigningKey = Program.ServerCertificate.PrivateKey };
            signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
            var reference = new Reference("#" + id) { DigestMethod = "http://www.w3.org/2001/04/xmlenc#sha256" };
            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
            reference.AddTransform(new XmlDsigExcC14NTransform());
            signedXml.AddReference(reference);
            signedXml.KeyInfo = new KeyInfo();
            signedXml.KeyInfo.AddClause(new KeyInfoX509Data(Program.ServerCertificate));
            signedXml.ComputeSignature();
            // SAML puts the signature right after the Issuer.
            samlAssertion.InsertAfter(doc.ImportNode(signedXml.GetXml(), true), samlAssertion.FirstChild);

            return new Response { ContentType = ContentType(soap), Body = doc.OuterXml };
        }

        private static Response Ping(Request request)
        {
            // The library sends a SOAP 1.1 envelope (whatever its content type says); answer in the
            // version it was sent in.
            var soap = request.Body != null && request.Body.Contains(Soap12) ? Soap12 : Soap11;
            var ping = ReadBodyElement(request.Body, soap)?.Element(XName.Get("ping", Vs));
            if (ping == null || !int.TryParse((string)ping.Element("value"), out var value))
                return Fault(soap, "Sender", "Unable to read the request: expected <vs:ping><value>number</value></vs:ping>.");
            var envelope = new XElement(XName.Get("Envelope", soap), new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(XName.Get("Body", soap),
                    new XElement(XName.Get("pingResponse", Vs), new XAttribute(XNamespace.Xmlns + "ns2", Vs),
                        new XElement("return", value + 1))));
            return new Response { ContentType = ContentType(soap), Body = envelope.ToString(SaveOptions.DisableFormatting) };
        }

        /// <summary>The Body element of a SOAP envelope of the given version, or null when it can't be read.</summary>
        public static XElement ReadBodyElement(string body, string soap)
        {
            try
            {
                var envelope = XDocument.Parse(body).Root;
                return envelope.Name == XName.Get("Envelope", soap) ? envelope.Element(XName.Get("Body", soap)) : null;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>A SOAP fault (HTTP 500): faultcode/faultstring in SOAP 1.1, Code/Reason in SOAP 1.2.</summary>
        public static Response Fault(string soap, string code, string message)
        {
            XNamespace e = soap;
            var fault = soap == Soap11
                ? new XElement(e + "Fault", new XElement("faultcode", "soap:" + (code == "Sender" ? "Client" : "Server")),
                                            new XElement("faultstring", message))
                : new XElement(e + "Fault", new XElement(e + "Code", new XElement(e + "Value", "soap:" + code)),
                                            new XElement(e + "Reason", new XElement(e + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), message)));
            var envelope = new XElement(e + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(e + "Body", fault));
            return new Response { Status = 500, ContentType = ContentType(soap), Body = envelope.ToString(SaveOptions.DisableFormatting) };
        }

        /// <summary>Why an assertion is not one this STS signed, or has expired; null when it is valid.</summary>
        public static string AssertionError(XmlElement assertion)
        {
            try
            {
                var signedXml = new SignedXml(assertion.OwnerDocument);
                signedXml.LoadXml((XmlElement)assertion.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl)[0]);
                if (((Reference)signedXml.SignedInfo.References[0]).Uri != "#" + assertion.GetAttribute("ID") ||
                    !signedXml.CheckSignature(Program.ServerCertificate, true))
                    return "Podpis žetona ni veljaven.";
            }
            catch (Exception e) when (e is System.Security.Cryptography.CryptographicException || e is ArgumentNullException)
            {
                return "Podpis žetona ni veljaven: " + e.Message;
            }
            var conditions = (XmlElement)assertion.GetElementsByTagName("Conditions", assertion.NamespaceURI)[0];
            if (conditions == null || DateTime.Parse(conditions.GetAttribute("NotOnOrAfter"), System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.AdjustToUniversal) <= DateTime.UtcNow)
                return "Žeton je potekel.";
            return null;
        }

        private static string ContentType(string soap) => soap == Soap12 ? "application/soap+xml; charset=utf-8" : "text/xml; charset=utf-8";

        private static string Time(DateTime utc) => utc.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
    }
}
