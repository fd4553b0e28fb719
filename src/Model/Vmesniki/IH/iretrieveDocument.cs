/*
 * Contract with the same context, patient and document handle as igetRelatedDocuments, but without
 * the relations array.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface iretrieveDocument
    {
        Bravinex.eHealthPlatform.IK.Model.IH.requestContext requestContext { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.patientId patientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle documentHandle { get; set; }
    }
}
