/*
 * Contract pairing an identifier string with a class code string.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface ipatientId
    {
        string classCode { get; set; }
        string id { get; set; }
    }
}
