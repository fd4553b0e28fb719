/*
 * Tests sign-in across IH, IHServices and IPPO_Delavnice: login, status and logout through one
 * table of factories, plus the XML forms, refusals, STS faults, token renewal and VarnostnaShema
 * used directly. Configuration is shared. A Konfiguriraj call on a throwaway IH changes what a
 * separately created VarnostnaShema uses. So tests that configure with a query string restore the
 * default afterwards, inside a finally block wherever an assertion could throw first.
 */
using System;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    public class SignInTests
    {
        const S35VirCertifikata Store = S35VirCertifikata.WindowsStore;

        [Fact]
        public void LoginStatusAndLogoutOnEveryClass()
        {
            // Each factory returns the login result and the status and logout methods of one
            // instance. Only the IH factory calls Konfiguriraj; the other two run on the
            // configuration already in effect.
            var classes = new Func<Institucija, (Odgovor login, Func<VrniStatusPrijaveOdgovor> status, Func<Odgovor> logout)>[]
            {
                i => { var c = new IH(); c.Konfiguriraj(StandIn.Konfiguracija()); return (c.Login(StandIn.UserCertificate, Store, i), c.VrniStatusPrijave, c.Logout); },
                i => { var c = new IHServices(); return (c.Login(StandIn.UserCertificate, Store, i), c.VrniStatusPrijave, c.Logout); },
                i => { var c = new IPPO_Delavnice(); return (c.Login(StandIn.UserCertificate, Store, i), c.VrniStatusPrijave, c.Logout); },
            };
            foreach (var create in classes)
            {
                var (login, status, logout) = create(StandIn.Institution);
                Assert.Equal(S11StatusOperacije.OK, login.Status);

                var prijava = status();
                Assert.Equal(S11StatusOperacije.OK, prijava.Status);
                Assert.True(prijava.JePrijavljen);
                Assert.Equal("7000001", prijava.Id);
                Assert.Equal("Testni Uporabnik", prijava.Name);
                Assert.Equal("99000001", prijava.IdBPI);
                Assert.Equal(StandIn.UserCertificate, prijava.B64EncodedClientCert);
                Assert.Contains("Assertion", prijava.SamlToken);
                // The token is assertion text, and it must not contain the literal text
                // @SignatureValue.
                Assert.DoesNotContain("@SignatureValue", prijava.SamlToken);
                // With the default lifetime, a second status call returns the same token; compare
                // the renewal test below.
                Assert.Equal(prijava.SamlToken, status().SamlToken);

                Assert.Equal(S11StatusOperacije.OK, logout().Status);
                var odjava = status();
                Assert.Equal(S11StatusOperacije.OK, odjava.Status);
                Assert.False(odjava.JePrijavljen);
            }
        }

        [Fact]
        public void LoginXmlAndLogoutXml()
        {
            var ih = new IH();
            ih.Konfiguriraj(StandIn.Konfiguracija());
            // LoginXML takes the certificate store name as text and the institution as XML, and
            // answers serialised XML.
            Assert.Contains("<Status>OK</Status>", ih.LoginXML(StandIn.UserCertificate, "WindowsStore",
                "<Institucija><IdBPI>10001</IdBPI></Institucija>"));
            Assert.True(ih.VrniStatusPrijave().JePrijavljen);
            Assert.Contains("<Status>OK</Status>", ih.LogoutXML());
            Assert.False(ih.VrniStatusPrijave().JePrijavljen);
        }

        [Fact]
        public void LoginIsRefusedForInstitutionWithoutRoleAndForWrongCertificate()
        {
            var ih = new IH();
            ih.Konfiguriraj(StandIn.Konfiguracija());

            // Institution 10003 is refused for this user, and the message names the institution.
            var noRole = ih.Login(StandIn.UserCertificate, Store, new Institucija { IdBPI = "10003" });
            Assert.Equal(S11StatusOperacije.Napaka, noRole.Status);
            Assert.Contains("10003", noRole.GetSporocilo());

            // A different certificate and an empty one are both refused, here on the other two
            // classes.
            Assert.Equal(S11StatusOperacije.Napaka, new IPPO_Delavnice().Login(StandIn.OtherCertificate, Store, StandIn.Institution).Status);
            Assert.Equal(S11StatusOperacije.Napaka, new IHServices().Login("", Store, StandIn.Institution).Status);
        }

        [Fact]
        public void StsFaultAnswersNapakaOfLogin()
        {
            var ih = new IH();
            // This query makes the STS fault the login. The default configuration is restored
            // right away, before any assertion can fail.
            ih.Konfiguriraj(StandIn.Konfiguracija("?cert=CN%3Dnobody"));
            var odgovor = ih.Login(StandIn.UserCertificate, Store, StandIn.Institution);
            ih.Konfiguriraj(StandIn.Konfiguracija());

            Assert.Equal(S11StatusOperacije.Napaka, odgovor.Status);
            Assert.Contains("Napaka ob prijavi", odgovor.GetSporocilo());
        }

        [Fact]
        public void ExpiringTokenIsRenewedBeforeUse()
        {
            var ih = new IH();
            // With a 30-second lifetime, a status call renews the token. The two calls return
            // different tokens while the session stays logged in.
            ih.Konfiguriraj(StandIn.Konfiguracija("?lifetime=30"));
            Assert.Equal(S11StatusOperacije.OK, ih.Login(StandIn.UserCertificate, Store, StandIn.Institution).Status);

            var first = ih.VrniStatusPrijave();
            var second = ih.VrniStatusPrijave();
            ih.Logout();
            ih.Konfiguriraj(StandIn.Konfiguracija());

            Assert.True(second.JePrijavljen);
            Assert.NotEqual(first.SamlToken, second.SamlToken);
        }

        [Fact]
        public void TokenOfFormat30AuthorizesItsInstitutionsUntilLogout()
        {
            // Configures through a throwaway IH with another certificate subject; the
            // VarnostnaShema created next picks up this configuration.
            new IH().Konfiguriraj(StandIn.Konfiguracija("?cert=" + Uri.EscapeDataString("CN=Uporabnik Zakon43, O=StandIns, C=SI")));
            var vs = new VarnostnaShema.VarnostnaShema(Application.IH);
            try
            {
                // There is no valid token before Authenticate. After it, the token is valid and
                // institution 10001 is authorised, and Logout clears both.
                Assert.False(vs.IsSamlTokenValid());
                Assert.True(vs.Authenticate(StandIn.UserCertificate, null, Store, StandIn.Institution, Application.IH, 1));
                Assert.True(vs.IsSamlTokenValid());
                Assert.True(vs.HasInstitutionAuthorization("10001"));

                vs.Logout();
                Assert.False(vs.IsSamlTokenValid());
                Assert.False(vs.HasInstitutionAuthorization("10001"));
            }
            finally
            {
                new IH().Konfiguriraj(StandIn.Konfiguracija());
            }
        }

        [Fact]
        public void PingAnswersWhetherTheStsIsThere()
        {
            new IH().Konfiguriraj(StandIn.Konfiguracija());
            Assert.True(new VarnostnaShema.VarnostnaShema(Application.IH).Ping());

            // Port 9 on the local host gives an STS address that does not answer; Ping then throws
            // rather than returning false.
            new IH().Konfiguriraj("<Konfiguracija><UrlVarnostnaShema>https://127.0.0.1:9/VS.wsAuthToken/services/PicketLinkSTS12</UrlVarnostnaShema></Konfiguracija>");
            try
            {
                Assert.ThrowsAny<Exception>(() => new VarnostnaShema.VarnostnaShema(Application.IH).Ping());
            }
            finally
            {
                new IH().Konfiguriraj(StandIn.Konfiguracija());
            }
        }
    }
}
