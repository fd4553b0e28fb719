/*
 * Tests document-notification polling on IHServices. Two documents are first stored through a
 * logged-in IH under a fresh organisation index. A separately configured and logged-in IHServices
 * then polls them, filtered by that organisation. The first poll must return both documents in
 * store order with their metadata, and passing back its position must return nothing while keeping
 * the same position. A second test checks that polling without Login answers Napaka with the
 * UserNotLoggedIn code.
 */
using System;
using System.Linq;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    /// <summary>Document notifications against the IH stand-ins (stubs/StandIns/IhServices.cs).</summary>
    public class IHServicesTests
    {
        [Fact]
        public void PollReturnsTheOrganisationsNewDocumentsInOrderThenNothingMore()
        {
            // A random organisation index and patient id keep these documents apart from those
            // stored by other tests, so the organisation filter below matches only the two stored
            // here.
            string organization = "T" + Guid.NewGuid().ToString("N"), pid = Guid.NewGuid().ToString("N");
            var ih = IHTests.LoggedIn();
            var first = ih.storeSignedDocument(IHTests.Context(organization), IHTests.Patient(pid), IHTests.Signed("prvi", "Izvid 1"));
            var second = ih.storeSignedDocument(IHTests.Context(organization), IHTests.Patient(pid), IHTests.Signed("drugi", "Izvid 2"));
            var services = new IHServices();
            // This instance gets its own Konfiguriraj and Login before it polls; the second test
            // shows that polling without Login is refused.
            Assert.Equal(S11StatusOperacije.OK, services.Konfiguriraj(StandIn.Konfiguracija()).Status);
            Assert.Equal(S11StatusOperacije.OK, services.Login(StandIn.UserCertificate, S35VirCertifikata.WindowsStore, StandIn.Institution).Status);
            var request = new documentNotificationRequest { organizationFilter = new organizationNotificationFilter { healthCareProviderIndexField = organization } };

            // The request context keeps the default organisation; it is the request's
            // organizationFilter that selects the test organisation's documents.
            var poll = services.pollDocumentNotifications(IHTests.Context(), request);

            Assert.True(poll.Status == S11StatusOperacije.OK, poll.GetSporocilo());
            var response = poll.documentNotificationResponse;
            Assert.False(response.hasMoreResults);
            // Order matters: the notifications come back in the order the documents were stored.
            Assert.Equal(new[] { first.xdsSignedDocumentHandle.documentField.uniqueId, second.xdsSignedDocumentHandle.documentField.uniqueId },
                         response.documentNotifications.Select(n => n.document.uniqueId));
            var notification = response.documentNotifications[0];
            Assert.Equal(first.xdsSignedDocumentHandle.documentField.id, notification.document.id);
            Assert.Equal("Izvid 1", notification.document.title);
            Assert.Equal(action.store, notification.action);
            Assert.Equal(pid, notification.patientId.id);
            Assert.Equal(organization, notification.senderOrganization);
            // 7000001 is the user id that IHTests.Context puts into the storing request, so the
            // sender user comes from the context used at store time.
            Assert.Equal("7000001", notification.senderUser.id);
            Assert.Equal(IHTests.ConsultNote.code, notification.topic.idField);
            Assert.Equal(DateTime.Now.Year, notification.eventTimestamp.year);

            // Passing back the returned position resumes after the last notification. With nothing
            // new stored, the list is null rather than empty, and the position stays the same.
            request.position = response.position;
            var again = services.pollDocumentNotifications(IHTests.Context(), request).documentNotificationResponse;
            Assert.Null(again.documentNotifications);
            Assert.False(again.hasMoreResults);
            Assert.Equal(response.position, again.position);
        }

        [Fact]
        public void PollBeforeLoginAnswersNapaka()
        {
            var services = new IHServices();
            Assert.Equal(S11StatusOperacije.OK, services.Konfiguriraj(StandIn.Konfiguracija()).Status);

            // The request is empty, yet the expected answer is the login error rather than any
            // complaint about the request.
            var poll = services.pollDocumentNotifications(IHTests.Context(), new documentNotificationRequest());

            Assert.Equal(S11StatusOperacije.Napaka, poll.Status);
            Assert.Equal("UserNotLoggedIn", poll.GetSporociloCode());
        }
    }
}
