/*
 * COM-facing contract for the IH connection. It has the same configuration, login, logout,
 * certificate choice and status members as ICpacs, but no ZagotoviSamlZeton. Typed IH calls take
 * model objects and return Odgovor wrappers. String-in, string-out XML variants exist for queries,
 * login, logout, configuration and certificate choice. The IH alias points at Model.IH, so every
 * IH-prefixed parameter is a model type and not a type from the ihService namespace.
 */
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using System;
using System.Runtime.InteropServices;
using static Bravinex.eHealthPlatform.IK.VarnostnaShema.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.Vmesniki
{
    using IH = Bravinex.eHealthPlatform.IK.Model.IH;

    /// <summary>
    /// Razred, ki vzpostavi povezavo z IH
    /// </summary>
    [Guid("BB50B972-1FD2-4035-8746-40DCD1609A0F")]
    public interface iIH
    {
        // Konfiguracija DLLja
        Odgovor KonfigurirajOkolje(String okolje);
        Odgovor Konfiguriraj(String konfiguracija);

        // Interne metode, ki uporabljajo obstojeco avtentikacijo in ne vsiljujejo nove
        Odgovor Login(String b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);
        Odgovor Logout();
        IzbiraCertifikataOdgovor IzbiraCertifikata();

        // Pridobivanje statusa
        VrniStatusPrijaveOdgovor VrniStatusPrijave();


        // Klici iH metod
        xdsQueryDocumentsResultOdgovor QueryDocuments(IH.requestContext requestContext, IH.patientId patientId, IH.xdsDocumentMetadataFilter filter, Int32 pageSize);
        /// <summary>
        /// Takes only a context and a query id, matching iqueryDocumentsNextPage, and returns the
        /// same wrapper type as QueryDocuments.
        /// </summary>
        xdsQueryDocumentsResultOdgovor QueryDocumentsNextPage(IH.requestContext requestContext, String queryId);
        catalogCodesOdgovor getCatalogCodes(IH.requestContext requestContext, String codeType);
        /// <summary>
        /// Returns a plain Odgovor rather than a typed wrapper; this matches
        /// revokeDocumentCompletedEventHandler, which receives plain AsyncCompletedEventArgs with
        /// no result.
        /// </summary>
        Odgovor revokeDocument(IH.requestContext requestContext, IH.patientId patientId, IH.xdsDocumentHandle documentHandle, String reason);
        /// <summary>
        /// The only IH call without a request context: four Int32 corners give a rectangle from
        /// bottom-left to top-right, and the PDF travels as a base64 string.
        /// </summary>
        signPdfOdgovor signPdfDocument(Int32 bottomLeftX, Int32 bottomLeftY, Int32 topRightX, Int32 topRightY, String signLocation, String signReason, String base64Pdf, String imageName);
        xdsDocumentContentOdgovor retrieveDocument(IH.requestContext requestContext, IH.patientId patientId, IH.xdsDocumentHandle documentHandle);
        /// <summary>
        /// The store calls take a full patient object, while calls on existing documents take only
        /// a patientId.
        /// </summary>
        xdsDocumentHandleOdgovor storePatientConsent(IH.requestContext requestContext, IH.patient patient, IH.documentSubmission document);
        xdsDocumentHandleOdgovor revokePatientConsent(IH.requestContext requestContext, IH.patientId patientId, IH.documentSubmission revocationDocument, IH.xdsDocumentHandle revokedConsentHandle, String reason);
        xdsStoreSignedDocumentOdgovor storeSignedDocument(IH.requestContext requestContext, IH.patient patient, IH.signedDocumentSubmission document);
        /// <summary>
        /// Replace needs the handle of the existing document and a reason; append below takes a
        /// parent handle and no reason.
        /// </summary>
        xdsReplaceWithSignedDocumentOdgovor replaceWithSignedDocument(IH.requestContext requestContext, IH.patientId patientId, IH.signedDocumentSubmission document, IH.xdsDocumentHandle documentHandle, String reason);
        xdsAppendWithSignedDocumentOdgovor appendWithSignedDocument(IH.requestContext requestContext, IH.patientId patientId, IH.signedDocumentSubmission signedDocument, IH.xdsDocumentHandle parentDocumentHandle);


        // Klici spletnih storitev za pomoč polnanju formov
        String QueryDocumentsXML(String queryDocumentsXML);
        /// <summary>
        /// The XML variants pass whole payloads as strings in both directions, so they work without
        /// the model types.
        /// </summary>
        String QueryDocumentsNextPageXML(String queryDocumentsNextPageXML);
        /// <summary>
        /// Takes certificate source and institution as strings, whereas Login takes
        /// S35VirCertifikata and Institucija objects.
        /// </summary>
        String LoginXML(String b64EncodedCertPublicKey, String virCertifikata, String institucija);
        String LogoutXML();
        String KonfigurirajOkoljeXML(String okolje);
        String KonfigurirajXML(String konfiguracija);
        String IzbiraCertifikataXML();
    }

}
