/*
 * Query for document notifications: organizationFilter narrows the request, and position is a
 * string that documentNotificationResponse also carries.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("b5a4a213-87dd-491d-b161-0fe072e818f8")]
    public class documentNotificationRequest : iDocumentNotificationRequest
    {

        public organizationNotificationFilter organizationFilter { get; set; }

        public string position { get; set; }
    }
}
