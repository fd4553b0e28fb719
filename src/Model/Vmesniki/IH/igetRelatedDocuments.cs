/*
 * Contract for a request that carries a request context, a patient id, one document handle and an
 * array of document relations.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface igetRelatedDocuments
    {
        Bravinex.eHealthPlatform.IK.Model.IH.requestContext requestContext { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.patientId patientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle documentHandle { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentRelation[] relations { get; set; }
    }
}
