using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    /// <summary>
    /// Cpacs.Login first shows the user's announcements (stubs/data/announcements.xml: one to read,
    /// one to sign); these tests answer the dialogs as a user would (run them under Xvfb). The
    /// stand-in keeps what a certificate has signed while it runs, so the steps are one test, in
    /// order, and need freshly started stand-ins.
    /// </summary>
    public class CpacsTests
    {
        /// <summary>
        /// Logs in while a "user" presses Nadaljuj on each announcement and the given button
        /// (buttonSign or buttonCancel) on each signature dialog; returns the answer and the dialogs shown.
        /// </summary>
        static (Odgovor odgovor, List<string> shown) Login(Cpacs cpacs, string signatureButton)
        {
            var shown = new List<string>();
            bool done = false;
            var user = new Thread(() =>
            {
                var answered = new HashSet<Form>();
                while (!Volatile.Read(ref done))
                {
                    foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToArray().Where(f => f.Visible && answered.Add(f)))
                    {
                        shown.Add(form.GetType().Name);
                        var button = (Button)form.Controls.Find(form is DigSig.SignatureForm ? signatureButton : "buttonConfirm", true).Single();
                        form.BeginInvoke((Action)button.PerformClick);
                    }
                    Thread.Sleep(100);
                }
            }) { IsBackground = true };
            user.Start();
            try
            {
                return (cpacs.Login(StandIn.UserCertificate, S35VirCertifikata.WindowsStore, StandIn.Institution), shown);
            }
            finally
            {
                Volatile.Write(ref done, true);
                user.Join();
            }
        }

        [Fact]
        public void LoginShowsTheAnnouncementsAndGoesOnOnlyWhenTheSignatureIsGiven()
        {
            var cpacs = new Cpacs();
            cpacs.Konfiguriraj(StandIn.Konfiguracija());

            var refused = Login(cpacs, "buttonCancel");
            Assert.Equal(S11StatusOperacije.Napaka, refused.odgovor.Status);
            Assert.Equal("UserMessagesNotHandled", refused.odgovor.GetSporociloCode());
            Assert.Equal(new[] { "UserMessageForm", "SignatureForm" }, refused.shown);
            Assert.False(cpacs.VrniStatusPrijave().JePrijavljen);

            var signed = Login(cpacs, "buttonSign");
            Assert.Equal(S11StatusOperacije.OK, signed.odgovor.Status);
            Assert.Equal(new[] { "UserMessageForm", "SignatureForm" }, signed.shown);

            // The token while signed in; after Logout there is no session.
            var zeton = cpacs.ZagotoviSamlZeton(60);
            Assert.Equal(S11StatusOperacije.OK, zeton.Status);
            Assert.Contains("Assertion", zeton.SamlZeton);
            Assert.InRange(zeton.SamlZetonVeljavnost.Vrednost, DateTime.Now.AddMinutes(59), DateTime.Now.AddMinutes(61));
            cpacs.Logout();
            Assert.Equal(S11StatusOperacije.SejaNiVzpostavljena, cpacs.ZagotoviSamlZeton(60).Status);

            // The stand-in has recorded the signature: only the announcement to read is left.
            var again = Login(cpacs, "buttonCancel");
            Assert.Equal(S11StatusOperacije.OK, again.odgovor.Status);
            Assert.Equal(new[] { "UserMessageForm" }, again.shown);
            cpacs.Logout();
        }

        [Fact]
        public void UnknownCertificateAnswersNapakaBeforeAnyAnnouncement()
        {
            var cpacs = new Cpacs();
            cpacs.Konfiguriraj(StandIn.Konfiguracija());

            var odgovor = cpacs.Login(StandIn.OtherCertificate, S35VirCertifikata.WindowsStore, StandIn.Institution);

            Assert.Equal(S11StatusOperacije.Napaka, odgovor.Status);
            Assert.Contains("Uporabnik s tem certifikatom ne obstaja", odgovor.GetSporocilo());
        }
    }
}
