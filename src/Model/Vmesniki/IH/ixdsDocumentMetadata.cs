/*
 * Contract for a document's metadata: author strings, catalog-coded class, type, format,
 * confidentiality, facility and practice setting, creation and service times, identifiers, size,
 * status, access type and a relations summary. The four identifier strings that make up
 * ixdsDocumentHandle (homeCommunityId, id, repositoryUniqueId, uniqueId) are all present here, so
 * a handle can be filled from these fields.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface ixdsDocumentMetadata
    {
        string authorInstitution { get; set; }
        string authorPerson { get; set; }
        string authorRole { get; set; }
        string authorSpecialty { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode classCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode confidentialityCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime creationTime { get; set; }
        string description { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] eventCodeList { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode formatCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode healthcareFacilityTypeCode { get; set; }
        string homeCommunityId { get; set; }
        string id { get; set; }
        string languageCode { get; set; }
        string legalAuthenticator { get; set; }
        string mimetype { get; set; }
        /// <summary>
        /// Unlike the request contracts, which use a patientId object, both patientId and
        /// sourcePatientId here are plain strings.
        /// </summary>
        string patientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode practiceSettingCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentRelationsSummary relationsSummary { get; set; }
        string repositoryUniqueId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime serviceStartTime { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime serviceStopTime { get; set; }
        /// <summary>
        /// An int, so it can hold sizes only up to Int32.MaxValue, and no matching Specified flag
        /// is declared for it.
        /// </summary>
        int size { get; set; }
        string sourcePatientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsStatus status { get; set; }
        /// <summary>
        /// In the XmlSerializer convention, a bool named after a member plus Specified decides
        /// whether that member is written; status is the only member here with such a partner.
        /// </summary>
        bool statusSpecified { get; set; }
        string title { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode typeCode { get; set; }
        string uniqueId { get; set; }
        string version { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.accessType accessType { get; set; }
        string referralUniqueId { get; set; }
    }
}
