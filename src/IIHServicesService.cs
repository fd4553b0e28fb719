using Bravinex.eHealthPlatform.IK.Services;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// The IH personal services calls that OperationsIHServices makes; implemented by
    /// IHServicesService.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IIHServicesService : ISecurityHeader<SecurityToken>
    {
        Model.IH.documentNotificationResponse pollDocumentNotifications(Model.IH.requestContext requestContext, Model.IH.documentNotificationRequest request);
    }
}
