/*
 * One batch of documentNotification entries, together with a position string like the one in the
 * request and a hasMoreResults flag.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("d14eb9cc-8676-4ec9-bd6b-27de48022cd6")]
    public class documentNotificationResponse : iDocumentNotificationResponse
    {

        public documentNotification[] documentNotifications { get; set; }

        public string position { get; set; }

        public bool hasMoreResults { get; set; }
    }
}
