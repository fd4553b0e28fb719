/*
 * Contract for one batch of notifications, with a position string and a hasMoreResults flag beside
 * the array.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService
{

    /// <remarks/>
    public interface iDocumentNotificationResponse
    {
        Bravinex.eHealthPlatform.IK.Model.IH.documentNotification[] documentNotifications { get; set; }
        string position { get; set; }
        bool hasMoreResults { get; set; }
    }
}
