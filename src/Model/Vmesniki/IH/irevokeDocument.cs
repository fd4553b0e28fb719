/*
 * Contract with the same context, patient and document handle members as iretrieveDocument, plus a
 * free-text reason string.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface irevokeDocument
    {
        Bravinex.eHealthPlatform.IK.Model.IH.requestContext requestContext { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.patientId patientId { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle documentHandle { get; set; }
        string reason { get; set; }
    }
}
