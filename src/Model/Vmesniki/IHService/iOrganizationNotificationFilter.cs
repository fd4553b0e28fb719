/*
 * Contract holding one string field for the health care provider index.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService
{
    /// <remarks/>
    public interface iOrganizationNotificationFilter
    {
        string healthCareProviderIndexField { get; set; }
    }
}
