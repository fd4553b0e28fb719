/*
 * Checks that the services' configuration calls all change one static configuration,
 * IKConfig.Konfiguracija. Presets pick the security token service, partial XML keeps what it
 * omits, bad XML answers Napaka, and the log goes to the configured folder at the configured
 * level. Every service class writes this same state, and the certificate tests also share
 * environment variables and open forms, so the assembly attribute turns off parallel runs for all
 * test classes.
 */
using System.IO;
using System.Linq;
using Bravinex.eHealthPlatform.IK;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Bravinex.eHealthPlatform.IK.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void PresetsSelectTheirSecurityTokenService()
        {
            var ih = new IH();

            // Presets set through IH and through Cpacs land in the same IKConfig, which is read
            // back here.
            Assert.Equal(S11StatusOperacije.OK, ih.KonfigurirajOkolje("Produkcija").Status);
            Assert.Contains("euez.ezdrav.si", IKConfig.Konfiguracija.UrlVarnostnaShema);
            Assert.Equal(S11StatusOperacije.OK, new Cpacs().KonfigurirajOkolje("Pilot").Status);
            Assert.Contains("euez-test.ezdrav.si", IKConfig.Konfiguracija.UrlVarnostnaShema);

            // Lower-case "test" is refused, while "Test" below is accepted through the XML
            // variant, which answers with the result as XML.
            var unknown = new IHServices().KonfigurirajOkolje("test");
            Assert.Equal(S11StatusOperacije.Napaka, unknown.Status);
            Assert.Contains("Unknown environment", unknown.GetSporocilo());
            Assert.Contains("<Status>OK</Status>", ih.KonfigurirajOkoljeXML("Test"));
        }

        [Fact]
        public void KonfigurirajChangesServiceUrlsAndKeepsWhatItOmits()
        {
            new IH().KonfigurirajOkolje("Test");
            // The token service URL after the preset, kept to check that the partial XML leaves it
            // unchanged.
            string sts = IKConfig.Konfiguracija.UrlVarnostnaShema;

            var odgovor = new IPPO_Delavnice().Konfiguriraj(
                "<Konfiguracija><KonfiguracijaIH><UrlPoizvedbe>http://127.0.0.1:9/ih</UrlPoizvedbe></KonfiguracijaIH>" +
                "<KonfiguracijaIPPO_Delavnice><UrlPoizvedbe>http://127.0.0.1:9/ippo</UrlPoizvedbe></KonfiguracijaIPPO_Delavnice></Konfiguracija>");

            Assert.Equal(S11StatusOperacije.OK, odgovor.Status);
            Assert.Equal("http://127.0.0.1:9/ih", IKConfig.Konfiguracija.KonfiguracijaIH.UrlPoizvedbe);
            Assert.Equal("http://127.0.0.1:9/ippo", IKConfig.Konfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe);
            Assert.Equal(sts, IKConfig.Konfiguracija.UrlVarnostnaShema);
        }

        [Fact]
        public void BrokenConfigurationXmlAnswersNapaka()
        {
            // An unclosed root and text that is not XML both answer Napaka rather than throwing.
            Assert.Equal(S11StatusOperacije.Napaka, new IH().Konfiguriraj("<Konfiguracija>").Status);
            Assert.Contains("<Status>Napaka</Status>", new IH().KonfigurirajXML("no xml"));
        }

        [Fact]
        public void LogFileIsWrittenWhereConfiguredAtTheConfiguredLevel()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ik-log-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var ih = new IH();

            Assert.Equal(S11StatusOperacije.OK, ih.Konfiguriraj(
                "<Konfiguracija><NivoLogiranja>4</NivoLogiranja><ImenikLogiranja>" + folder + "</ImenikLogiranja></Konfiguracija>").Status);
            // An unknown environment writes its error to the log set up at level 4.
            ih.KonfigurirajOkolje("nobena");
            // Only the level changes; the folder set above stays, since omitted settings are kept.
            ih.Konfiguriraj("<Konfiguracija><NivoLogiranja>2</NivoLogiranja></Konfiguracija>");
            ih.KonfigurirajOkolje("Test");

            // Single requires that every entry went to one file in the folder.
            string log = File.ReadAllText(Directory.GetFiles(folder).Single());
            Assert.Contains("Unknown environment specification 'nobena'", log);
            // Up to the nobena entry, written at level 4, there is no INFO line, while the Test
            // line written after the switch to 2 is present.
            Assert.DoesNotContain("INFO", log.Substring(0, log.IndexOf("nobena")));
            Assert.Contains("Receiving configuration environment data: Test", log);
        }
    }
}
