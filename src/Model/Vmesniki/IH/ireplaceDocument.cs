/*
 * Contract for a replacement request: request context, patient, the new document submission, the
 * handle of the document being replaced, and a free-text reason.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface ireplaceDocument 
    {
        Bravinex.eHealthPlatform.IK.Model.IH.requestContext requestContext { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.patientId patientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.documentSubmission document { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle replacedDocumentHandle { get; set; }
        string reason { get; set; }
    }

}
