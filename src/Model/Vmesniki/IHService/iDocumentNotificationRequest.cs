/*
 * Contract for a notification poll request: an organization filter and a position string of the
 * kind iDocumentNotificationResponse returns.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService
{

    /// <remarks/>
    public interface iDocumentNotificationRequest
    {
        Bravinex.eHealthPlatform.IK.Model.IH.organizationNotificationFilter organizationFilter { get; set; }
        string position { get; set; }
    }
}
