/*
 * Runs IH's document operations end to end: signed documents, patient consent, paged queries,
 * retrieval, replacement, addenda, revocation, catalog codes and refusals. Shared helpers build a
 * logged-in IH, a request context, patient ids and signed submissions, and IHServicesTests reuses
 * them. Each test uses a fresh random patient id, so documents stored by other tests do not show
 * up in its queries. Signed submissions carry base64 text as UTF-8 bytes, and retrieval hands back
 * the decoded original bytes.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    /// <summary>The IH document jobs against the IH stand-in (stubs/StandIns/IhAdapter.cs).</summary>
    public class IHTests
    {
        /// <summary>
        /// This is the type code of every submission Signed builds, so a query filtered by it
        /// matches all of them.
        /// </summary>
        internal static readonly catalogCode ConsultNote = new catalogCode { code = "11488-4", codingScheme = "2.16.840.1.113883.6.1", displayName = "Consult note" };

        /// <summary>
        /// Configures and logs in a new IH; if login does not answer OK, the test fails and shows
        /// the service message.
        /// </summary>
        internal static IH LoggedIn()
        {
            var ih = new IH();
            Assert.Equal(S11StatusOperacije.OK, ih.Konfiguriraj(StandIn.Konfiguracija()).Status);
            var login = ih.Login(StandIn.UserCertificate, S35VirCertifikata.WindowsStore, StandIn.Institution);
            Assert.True(login.Status == S11StatusOperacije.OK, login.GetSporocilo());
            return ih;
        }

        /// <summary>
        /// The default organisation 10001 is the index that stored documents' unique ids embed, as
        /// the first test asserts. The user id 7000001 comes back as the sender user in
        /// notifications.
        /// </summary>
        internal static requestContext Context(string organization = "10001") => new requestContext
        {
            apiVersion = 1,
            organization = new requestContextOrganization { healthCareProviderIndex = organization },
            user = new requestContextUser { externalIdentifier = new externalIdentifier { classCode = "ZDR", id = "7000001" } },
        };

        internal static patientId PatientId(string id) => new patientId { classCode = "ZZZS", id = id };

        internal static patient Patient(string id) => new patient { patientIds = new[] { PatientId(id) } };

        /// <summary>A submission as a host passes it: the content is the UTF-8 bytes of its base64 text.</summary>
        internal static signedDocumentSubmission Signed(string text, string title) => new signedDocumentSubmission
        {
            documentField = new documentSubmission
            {
                content = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes(text))),
                metadata = new xdsDocumentMetadata { title = title, mimetype = "text/plain", typeCode = ConsultNote },
            },
        };

        /// <summary>
        /// Asserts OK and puts the response message into the failure, so a failing call reports
        /// why.
        /// </summary>
        static void Ok(Odgovor odgovor) => Assert.True(odgovor.Status == S11StatusOperacije.OK, odgovor.GetSporocilo());

        [Fact]
        public void SignedDocumentIsStoredFoundReadReplacedAppendedAndRevoked()
        {
            var ih = LoggedIn();
            var ctx = Context();
            var pid = Guid.NewGuid().ToString("N");
            var first = Signed("prvi izvid", "Izvid 1");
            var metadata = first.documentField.metadata;
            // These optional metadata fields are set only on the first document, so the query
            // assertions below can check that each one survives the round trip.
            metadata.serviceStopTime = new dateTime { year = 2024, month = 3, day = 2, hour = 10, minute = 30 };
            metadata.eventCodeList = new[] { new catalogCode { code = "E1", codingScheme = "2.999", displayName = "Dogodek" } };
            metadata.referralUniqueId = "napotnica-1";
            metadata.accessType = accessType.restricted;

            // storeSignedDocument fills in digitalSignatureField on the submission passed in; the
            // signature check below reads it from first, which the test never set.
            var stored = ih.storeSignedDocument(ctx, Patient(pid), first);
            Ok(stored);
            var handle = stored.xdsSignedDocumentHandle.documentField;
            // The unique id embeds the context's organisation index 10001 after a fixed prefix.
            Assert.StartsWith("2.16.840.1.113883.3.711.2.1.4.4.1.10001.", handle.uniqueId);
            Assert.NotNull(stored.xdsSignedDocumentHandle.signatureField);
            // The signature made for the document vouches for its content.
            var certificate = new X509Certificate2(Convert.FromBase64String(StandIn.UserCertificate));
            Assert.True(DigSigHelper.VerifyUserSignatureNoUuid("prvi izvid", Encoding.UTF8.GetString(first.digitalSignatureField), certificate));
            var second = ih.storeSignedDocument(ctx, Patient(pid), Signed("drugi izvid", "Izvid 2")).xdsSignedDocumentHandle.documentField;

            // A page of one, then the next page by query id (through the XML interface).
            var page = ih.QueryDocuments(ctx, PatientId(pid), new xdsDocumentMetadataFilter { typeCode = new[] { ConsultNote } }, 1);
            Ok(page);
            // totalCount counts both matching documents, even though a page size of 1 returns only
            // the first.
            Assert.Equal(2, page.xdsQueryDocumentsResult.totalCount);
            var found = page.xdsQueryDocumentsResult.documents.Single();
            Assert.Equal(handle.uniqueId, found.uniqueId);
            Assert.Equal(handle.id, found.id);
            Assert.Equal("Izvid 1", found.title);
            Assert.Equal(30, found.serviceStopTime.minute);
            Assert.Equal("E1", found.eventCodeList.Single().code);
            Assert.Equal("napotnica-1", found.referralUniqueId);
            Assert.Equal(accessType.restricted, found.accessType);
            // statusSpecified must be true for status to carry a value in the serialised form; a
            // freshly stored document is approved.
            Assert.True(found.statusSpecified && found.status == xdsStatus.approved);
            // The single signature is the one made when the document was stored.
            Assert.Equal(1, found.relationsSummary.signatures);
            // The query id from the first page fetches the next page, which holds the second
            // document. Both the request and the answer go through serialised XML here.
            var next = SerializationHelper.Deserialize<xdsQueryDocumentsResultOdgovor>(ih.QueryDocumentsNextPageXML(
                SerializationHelper.Serialize(new queryDocumentsNextPage { requestContext = ctx, queryId = page.xdsQueryDocumentsResult.queryId })));
            Assert.Equal(second.uniqueId, next.xdsQueryDocumentsResult.documents.Single().uniqueId);

            var read = ih.retrieveDocument(ctx, PatientId(pid), handle);
            Ok(read);
            // The stored content was base64 text, and retrieval returns the decoded bytes of the
            // original text.
            Assert.Equal(Encoding.UTF8.GetBytes("prvi izvid"), read.xdsDocumentContent.content);

            var replacement = ih.replaceWithSignedDocument(ctx, PatientId(pid), Signed("popravljen izvid", "Izvid 1b"), handle, "popravek");
            Ok(replacement);
            // The addendum is attached to the replacement, not to the original handle, which is
            // why the replacement's addendums count becomes 1 below.
            var appended = ih.appendWithSignedDocument(ctx, PatientId(pid), Signed("dodatek", "Dodatek"), replacement.xdsSignedDocumentHandle.documentField);
            Ok(appended);
            // The second document is revoked, so it leaves the approved results and is listed
            // among the deprecated ones below.
            Ok(ih.revokeDocument(ctx, PatientId(pid), second, "napačen pacient"));
            // The service refuses a second revocation; its fault comes back as Napaka.
            Assert.Equal(S11StatusOperacije.Napaka, ih.revokeDocument(ctx, PatientId(pid), second, "napačen pacient").Status);

            // With an empty filter, only the replacement and the addendum remain approved, in
            // store order; the original and the revoked second document are gone.
            var approved = ih.QueryDocuments(ctx, PatientId(pid), new xdsDocumentMetadataFilter(), 10).xdsQueryDocumentsResult.documents;
            Assert.Equal(new[] { "Izvid 1b", "Dodatek" }, approved.Select(d => d.title));
            Assert.True(approved[0].relationsSummary.replacement);
            Assert.Equal(1, approved[0].relationsSummary.addendums);
            Assert.True(approved[1].relationsSummary.addendum);
            // A status filter of deprecated finds the replaced original and the revoked second
            // document. Only the first is marked replaced, which tells a replacement from a
            // revocation.
            var deprecated = SerializationHelper.Deserialize<xdsQueryDocumentsResultOdgovor>(ih.QueryDocumentsXML(SerializationHelper.Serialize(
                new queryDocuments { requestContext = ctx, patientId = PatientId(pid), filter = new xdsDocumentMetadataFilter { status = new[] { xdsStatus.deprecated } }, pageSize = 10 })))
                .xdsQueryDocumentsResult.documents;
            Assert.Equal(new[] { handle.uniqueId, second.uniqueId }, deprecated.Select(d => d.uniqueId));
            Assert.True(deprecated[0].relationsSummary.replaced);
            Assert.False(deprecated[1].relationsSummary.replaced);
        }

        [Fact]
        public void PatientConsentIsStoredAndRevoked()
        {
            var ih = LoggedIn();
            var pid = Guid.NewGuid().ToString("N");
            var consent = ih.storePatientConsent(Context(), Patient(pid), new documentSubmission
            {
                content = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("soglasje"))),
                metadata = new xdsDocumentMetadata { title = "Soglasje", mimetype = "text/plain" },
            });
            Ok(consent);

            // Unlike the stored consent, the revocation's content is passed as plain bytes rather
            // than base64 text. It gets a unique id of its own.
            var revocation = ih.revokePatientConsent(Context(), PatientId(pid), new documentSubmission
            {
                content = Encoding.UTF8.GetBytes("preklic"),
                metadata = new xdsDocumentMetadata { title = "Preklic soglasja", mimetype = "text/plain" },
            }, consent.xdsDocumentHandle, "pacient je preklical");
            Ok(revocation);
            Assert.NotEqual(consent.xdsDocumentHandle.uniqueId, revocation.xdsDocumentHandle.uniqueId);

            // After the revocation, the original consent can still be retrieved with its decoded
            // content.
            var read = ih.retrieveDocument(Context(), PatientId(pid), consent.xdsDocumentHandle);
            Assert.Equal(Encoding.UTF8.GetBytes("soglasje"), read.xdsDocumentContent.content);
        }

        [Fact]
        public void CatalogCodesComeFromTheService()
        {
            // The type-code catalog answers three entries, one of which matches the ConsultNote
            // code used by Signed.
            var codes = LoggedIn().getCatalogCodes(Context(), "typeCode");

            Ok(codes);
            Assert.Equal(3, codes.catalogCodes.Length);
            Assert.Contains(codes.catalogCodes, c => c.code == "11488-4" && c.codingScheme == "2.16.840.1.113883.6.1" && c.displayName == "Consult note");
        }

        [Fact]
        public void CallBeforeLoginAndContentThatIsNotBase64AreRefused()
        {
            var ih = new IH();
            Ok(ih.Konfiguriraj(StandIn.Konfiguracija()));

            // The logger-out IH refuses with code UserNotLoggedIn and a fixed message text.
            var odgovor = ih.QueryDocuments(Context(), PatientId("1"), new xdsDocumentMetadataFilter(), 5);
            Assert.Equal(S11StatusOperacije.Napaka, odgovor.Status);
            Assert.Equal("UserNotLoggedIn", odgovor.GetSporociloCode());
            Assert.Equal("Za izvedbo zahtevane operacije je potrebno izvesti prijavo.", odgovor.GetSporocilo());

            var document = Signed("x", "x");
            // Content that is not base64 makes storeSignedDocument throw FormatException instead
            // of answering Napaka. This IH is not logged in, so the content is decoded before any
            // login check answers.
            document.documentField.content = Encoding.UTF8.GetBytes("to ni base64!");
            Assert.Throws<FormatException>(() => ih.storeSignedDocument(Context(), Patient("1"), document));
        }

        [Fact]
        public void UserSignatureWithoutManifestVouchesForNoDocument()
        {
            // Builds a valid enveloping XML signature over an arbitrary object, referenced
            // directly and with no manifest. VerifyUserSignatureNoUuid must still reject it for
            // any text.
            var certificate = new X509Certificate2(CertificateTests.UserPfx(), "standin");
            var announcement = new XmlDocument();
            announcement.LoadXml("<announcement>obvestilo</announcement>");
            var signedXml = new SignedXml { SigningKey = certificate.GetRSAPrivateKey() };
            signedXml.AddObject(new DataObject { Data = announcement.ChildNodes, Id = "message" });
            signedXml.AddReference(new Reference("#message"));
            signedXml.ComputeSignature();

            Assert.False(DigSigHelper.VerifyUserSignatureNoUuid("poljubno besedilo", signedXml.GetXml().OuterXml, certificate));
        }
    }
}
