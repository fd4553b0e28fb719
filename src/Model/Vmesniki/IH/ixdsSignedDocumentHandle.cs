/*
 * Contract pairing two xdsDocumentHandle values, one for the document and one for its signature.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface ixdsSignedDocumentHandle
    {
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle documentField { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle signatureField { get; set; }
    }
}
