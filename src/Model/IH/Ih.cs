/*
 * Declares the shapes used in the IH document exchange: a query result page, an address, an
 * external identifier, plain and signed document submissions, and the request-context parts. It
 * also declares four serializable enums for document relation, action, status and access type.
 */
namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    public interface ixdsQueryDocumentsResult
    {
        xdsDocumentMetadata[] documents { get; set; }
        string queryId { get; set; }
        int totalCount { get; set; }
    }

    public interface iaddress
    {
        string countryCode { get; set; }
        string countryName { get; set; }
        string foreignPostOffice { get; set; }
        string municipalityCode { get; set; }
        string municipalityName { get; set; }
        string postOfficeCode { get; set; }
        string postOfficeName { get; set; }
        string street { get; set; }
        string type { get; set; }
    }

    public interface iexternalIdentifier
    {
        string classCode { get; set; }
        string id { get; set; }
    }

    /// <summary>
    /// Serializable enums take their values by position, here addendum = 0, signature = 1 and
    /// replacement = 2. Reordering members changes the number that any binary-serialized or cast
    /// value maps to, while XML serialization uses the names.
    /// </summary>
    [System.Serializable]
    public enum xdsDocumentRelation
    {
        addendum,
        signature,
        replacement
    }

    [System.Serializable]
    public enum action
    {
        store,
        replace,
        revoke
    }

    [System.Serializable]
    public enum xdsStatus
    {
        approved,
        deprecated,
        submitted
    }

    [System.Serializable]
    public enum accessType
    {
        normal,
        restricted,
        forbidden
    }

    public interface idocumentSubmission
    {
        byte[] content { get; set; }
        catalogCode contentTypeCode { get; set; }
        xdsDocumentMetadata metadata { get; set; }
    }

    public interface isignedDocumentSubmission
    {
        /// <summary>
        /// A signed submission wraps a whole documentSubmission, so the signed content and its
        /// metadata sit in documentField and the signature bytes sit beside it.
        /// </summary>
        byte[] digitalSignatureField { get; set; }
        documentSubmission documentField { get; set; }
        catalogCode signaturePurposeField { get; set; }
    }

    // Request context
    #region Request context
    public interface irequestContextOrganization
    {
        string healthCareProviderIndex { get; set; }
    }

    public interface irequestContextApplication
    {
        string apiKey { get; set; }
        string hostname { get; set; }
        string systemName { get; set; }
        string vendor { get; set; }
    }
    #endregion
}
