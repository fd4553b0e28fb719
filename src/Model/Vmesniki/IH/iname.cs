/*
 * Contract for a name split into two first-name and two last-name strings, each pair with its own
 * hyphen string.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{
    /// <remarks/>
    public interface iname
    {
        string firstName1 { get; set; }
        string firstName2 { get; set; }
        string firstNameHyphen { get; set; }
        string lastName1 { get; set; }
        string lastName2 { get; set; }
        string lastNameHyphen { get; set; }
    }
}
