/*
 * Contract for query filter criteria. Most members are arrays of catalog codes; author is a string
 * array and status an array of xdsStatus values.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface ixdsDocumentMetadataFilter
    {
        string[] author { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] classCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] confidentialityCode { get; set; }
        /// <summary>
        /// Creation time is the only range in the filter, bounded by From and To; every other
        /// member is an array.
        /// </summary>
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime creationTimeFrom { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime creationTimeTo { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] formatCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] healthcareFacilityTypeCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] practiceSettingCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsStatus[] status { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.catalogCode[] typeCode { get; set; }
    }

}
