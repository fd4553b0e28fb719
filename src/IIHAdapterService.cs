/*
 * Declares the IH adapter calls, on top of the inherited security header contract. They cover
 * paged metadata queries, catalog codes, and retrieving, storing, replacing, appending and
 * revoking documents, plus storing and revoking patient consent. Every call takes the request
 * context first. Documents already stored are addressed by a patient id together with a document
 * handle.
 */
using Bravinex.eHealthPlatform.IK.Services;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// The IH adapter service calls that OperationsIH makes; implemented by IHAdapterService.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IIHAdapterService : ISecurityHeader<SecurityToken>
    {
        /// <summary>
        /// Returns the first page of at most pageSize entries.
        /// </summary>
        Model.IH.xdsQueryDocumentsResult queryDocuments(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentMetadataFilter filter, int pageSize);

        /// <summary>
        /// Continues an earlier query by its id instead of sending the filter again.
        /// </summary>
        Model.IH.xdsQueryDocumentsResult queryDocumentsNextPage(Model.IH.requestContext requestContext, string queryId);

        Model.IH.catalogCode[] getCatalogCodes(Model.IH.requestContext requestContext, string codeType);

        void revokeDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle, string reason);

        Model.IH.xdsDocumentContent retrieveDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle);

        Model.IH.xdsDocumentHandle storePatientConsent(Model.IH.requestContext requestContext, Model.IH.patient patient, Model.IH.documentSubmission document);

        /// <summary>
        /// Takes both the new revocation document and the handle of the consent it revokes, and
        /// returns the handle of the stored revocation.
        /// </summary>
        Model.IH.xdsDocumentHandle revokePatientConsent(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.documentSubmission revocationDocument, Model.IH.xdsDocumentHandle revokedConsentHandle, string reason);

        /// <summary>
        /// Takes the full patient, while replace and append take only a patient id and the handle
        /// of the existing document.
        /// </summary>
        Model.IH.xdsSignedDocumentHandle storeSignedDocument(Model.IH.requestContext requestContext, Model.IH.patient patient, Model.IH.signedDocumentSubmission documentSubmission);

        Model.IH.xdsSignedDocumentHandle replaceWithSignedDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.signedDocumentSubmission documentSubmission, Model.IH.xdsDocumentHandle xdsDocumentHandle, string reason);

        Model.IH.xdsSignedDocumentHandle appendWithSignedDocument(Model.IH.requestContext requestContext, Model.IH.patientId patientId, Model.IH.signedDocumentSubmission signedDocument, Model.IH.xdsDocumentHandle parentDocumentHandle);
    }
}
