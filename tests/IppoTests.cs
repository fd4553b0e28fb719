/*
 * Tests the workshop lookup of IPPO_Delavnice. A helper configures and logs in for a chosen
 * institution, optionally passing a query string to StandIn.Konfiguracija, and each test logs out
 * after its calls. The tests cover results filtered by provider, location and date range, the mock
 * answer, refusal for an institution without the role, and refusal of an expired token.
 */
using System;
using System.Linq;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    public class IppoTests
    {
        /// <summary>
        /// stsQuery is passed on to StandIn.Konfiguracija; one test uses it to get tokens that have
        /// already expired.
        /// </summary>
        static IPPO_Delavnice LoggedIn(string idBPI = "10001", string stsQuery = "")
        {
            var ippo = new IPPO_Delavnice();
            ippo.Konfiguriraj(StandIn.Konfiguracija(stsQuery));
            Assert.Equal(S11StatusOperacije.OK, ippo.Login(StandIn.UserCertificate, S35VirCertifikata.WindowsStore, new Institucija { IdBPI = idBPI }).Status);
            return ippo;
        }

        [Fact]
        public void GetDelavniceReturnsTheWorkshopsOfProviderAndLocationInTheRange()
        {
            var ippo = LoggedIn();
            // Three ranges: spring 2024 (ending 18:00 on its last day) holds workshops 2001 and
            // 2005, the 2023 range holds none, and autumn 2024 holds one workshop with no
            // participants.
            var odgovor = ippo.GetDelavnice("IZV1", "LOK1", new DateTime(2024, 3, 1), new DateTime(2024, 5, 31, 18, 0, 0));
            var prazen = ippo.GetDelavnice("IZV1", "LOK1", new DateTime(2023, 3, 1), new DateTime(2023, 5, 31));
            var brezUdelezencev = ippo.GetDelavnice("IZV1", "LOK1", new DateTime(2024, 9, 1), new DateTime(2024, 10, 31));
            ippo.Logout();

            Assert.Equal(S11StatusOperacije.OK, odgovor.Status);
            Assert.Equal(new long[] { 2001, 2005 }, odgovor.SeznamDelavnic.Select(d => d.Id));
            var delavnica = odgovor.SeznamDelavnic[0];
            Assert.Equal("Zdravo hujšanje", delavnica.Naziv);
            Assert.Equal(new DateTime(2024, 4, 29), delavnica.DatumZakljucka);
            // Each date comes with a flag: true here for DatumZakljucka, and false for the second
            // participant's DatumRojstva below.
            Assert.True(delavnica.DatumZakljuckaDolocen);
            Assert.Equal(new[] { "Janez Kranjc", "Maja Zupan" }, delavnica.SeznamUdelezencev.Select(u => u.Ime + " " + u.Priimek));
            var (janez, maja) = (delavnica.SeznamUdelezencev[0], delavnica.SeznamUdelezencev[1]);
            Assert.Equal((new DateTime(1970, 5, 12), true, "1205970500001", "000000001"), (janez.DatumRojstva, janez.DatumRojstvaDolocen, janez.Emso, janez.Kzz));
            Assert.False(maja.DatumRojstvaDolocen);
            Assert.Equal(1, maja.PonovljenoSrecanje);

            Assert.Equal(S11StatusOperacije.OK, prazen.Status);
            // A range with no workshops answers OK with an empty list, not null and not Napaka.
            Assert.Empty(prazen.SeznamDelavnic);

            // A workshop that lists no participants yet.
            Assert.True(brezUdelezencev.Status == S11StatusOperacije.OK, brezUdelezencev.GetSporocilo());
            Assert.Empty(brezUdelezencev.SeznamDelavnic.Single().SeznamUdelezencev);
        }

        [Fact]
        public void GetDelavniceMockAnswersTheSampleWorkshops()
        {
            var ippo = LoggedIn();
            // For the same arguments, the mock answers workshops 1001 and 1002 with two and one
            // participants, not the 2001 and 2005 that GetDelavnice returns.
            var odgovor = ippo.GetDelavnice_MOCK("IZV1", "LOK1", new DateTime(2024, 3, 1), new DateTime(2024, 5, 31));
            ippo.Logout();

            Assert.Equal(S11StatusOperacije.OK, odgovor.Status);
            Assert.Equal(new long[] { 1001, 1002 }, odgovor.SeznamDelavnic.Select(d => d.Id));
            Assert.Equal(new[] { 2, 1 }, odgovor.SeznamDelavnic.Select(d => d.SeznamUdelezencev.Length));
        }

        [Fact]
        public void GetDelavniceWithoutTheRoleAnswersNapaka()
        {
            // Institution 10002 logs in, but the workshop call then answers Napaka with a rights
            // message and leaves the list null.
            var ippo = LoggedIn("10002");
            var odgovor = ippo.GetDelavnice("IZV1", "LOK1", new DateTime(2024, 3, 1), new DateTime(2024, 5, 31));
            ippo.Logout();

            Assert.Equal(S11StatusOperacije.Napaka, odgovor.Status);
            Assert.Contains("Nimate pravic", odgovor.GetSporocilo());
            Assert.Null(odgovor.SeznamDelavnic);
        }

        [Fact]
        public void RefusedTokenAnswersNapakaWithTheServiceMessage()
        {
            // The stand-in STS issues tokens that have already expired; the service refuses them.
            var ippo = LoggedIn(stsQuery: "?lifetime=-10");
            var odgovor = ippo.GetDelavnice("IZV1", "LOK1", new DateTime(2024, 3, 1), new DateTime(2024, 5, 31));
            ippo.Logout();
            // Restores the default configuration, which later tests depend on.
            ippo.Konfiguriraj(StandIn.Konfiguracija());

            Assert.Equal(S11StatusOperacije.Napaka, odgovor.Status);
            Assert.Contains("Žeton je potekel", odgovor.GetSporocilo());
        }
    }
}
