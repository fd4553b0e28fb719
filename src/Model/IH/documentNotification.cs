/*
 * One entry of documentNotificationResponse.documentNotifications. It links a patient, the sending
 * and receiving organization and user, a topic and an action, and the document's metadata and
 * original handle.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("909541d3-a3cd-4ada-a59a-1abe954a305a")]
    public class documentNotification : iDocumentNotification
    {
        public string id { get; set; }

        public dateTime eventTimestamp { get; set; }

        public patientId patientId { get; set; }

        /// <summary>
        /// Organizations are plain strings, while users are externalIdentifier objects, and sender
        /// and recipient use the same type.
        /// </summary>
        public string recipientOrganization { get; set; }

        public externalIdentifier recipientUser { get; set; }

        public action action { get; set; }

        public topic topic { get; set; }

        public string senderOrganization { get; set; }

        public externalIdentifier senderUser { get; set; }

        public xdsDocumentHandle originalHandle { get; set; }

        public xdsDocumentMetadata document { get; set; }

    }
}
