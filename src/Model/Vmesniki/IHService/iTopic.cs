/*
 * Contract for a topic given by an id string and a label string.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService
{

    /// <remarks/>
    public interface iTopic
    {
        string idField { get; set; }
        string labelField { get; set; }
    }
}
