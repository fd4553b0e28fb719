/*
 * Contract for a document query request that carries the request context, the patient, a metadata
 * filter and a page size given as an int.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface iqueryDocuments
    {
        Bravinex.eHealthPlatform.IK.Model.IH.requestContext requestContext { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.patientId patientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentMetadataFilter filter { get; set; }
        int pageSize { get; set; }
    }

}
