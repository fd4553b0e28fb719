/*
 * Contract for one notification event: id, event time, patient, sender and recipient (organization
 * as a string, user as an externalIdentifier), action and topic, plus a document handle and full
 * document metadata.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService
{

    /// <remarks/>
    public interface iDocumentNotification
    {
        string id { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime eventTimestamp { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.patientId patientId { get; set; }
        string recipientOrganization { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.externalIdentifier recipientUser { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.action action { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.topic topic { get; set; }
        string senderOrganization { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.externalIdentifier senderUser { get; set; }
        /// <summary>
        /// Held separately from the metadata in document, which has identifier fields of its own.
        /// </summary>
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentHandle originalHandle { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.xdsDocumentMetadata document { get; set; }
    }

}
