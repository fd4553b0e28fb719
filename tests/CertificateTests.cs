using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    /// <summary>
    /// Certificate choice (the dialog, run under Xvfb) and sign-in with the professional card (the
    /// stand-in card of stubs/Windows: the PFX named by STANDIN_CARD_PFX).
    /// </summary>
    public class CertificateTests
    {
        [Fact]
        public async Task IzbiraCertifikataAnswersTheCertificateChosenInTheDialog()
        {
            var ih = new IH();

            // Answer is started first because IzbiraCertifikata blocks in the modal dialog until a
            // button is pressed. Awaiting the task afterwards rethrows any exception it hit.
            Task answer = Answer("Testni Uporabnik");
            var chosen = ih.IzbiraCertifikata();
            await answer;
            Assert.Equal(S11StatusOperacije.OK, chosen.Status);
            Assert.Equal(StandIn.UserCertificate, chosen.Base64RawData);

            // With a null name no row stays selected and Cancel is pressed, so the dialog answers
            // an empty collection.
            answer = Answer(null);
            var cancelled = ih.IzbiraCertifikata();
            await answer;
            Assert.Equal(S11StatusOperacije.Napaka, cancelled.Status);
            Assert.Equal("Digitalno potrdilo ni izbrano.", cancelled.GetSporocilo());
        }

        [Fact]
        public void LoginWithKdpSignsInWithTheQualifiedCertificateOfTheCardAndRegistersIt()
        {
            // A self-signed certificate carrying the qualified policy. The next test shows a card
            // without that policy refused for KDP.
            string card = QualifiedCard();
            var cardCertificate = new X509Certificate2(card, "card");
            var ih = new IH();
            try
            {
                InsertCard(card, "card");
                // RegistrirajPKPotrdilo set to true is the setting under which the card
                // certificate is expected in CurrentUser\My at the end.
                ih.Konfiguriraj(Konfiguracija(registerCardCertificate: true));

                // No certificate is passed, so with source KDP the certificate comes from the card
                // in the reader.
                Assert.Equal(S11StatusOperacije.OK, ih.Login(null, S35VirCertifikata.KDP, StandIn.Institution).Status);

                var status = ih.VrniStatusPrijave();
                Assert.True(status.JePrijavljen);
                Assert.Equal(Convert.ToBase64String(cardCertificate.RawData), status.B64EncodedClientCert);
                Assert.Equal(S35VirCertifikata.KDP, status.VirCertifikata);
                Assert.True(InStore(StoreName.My, cardCertificate));
            }
            finally
            {
                ih.Logout();
                InsertCard(null, null);
                // The configuration is static and keeps settings that a later Konfiguriraj omits,
                // so the flag has to be set back to false explicitly.
                ih.Konfiguriraj(Konfiguracija(registerCardCertificate: false));
                Change(StoreName.My, store => store.Remove(cardCertificate));
                // The card is card.pfx inside the folder that CardFolder made, so its parent is
                // the whole temp folder.
                Directory.Delete(Path.GetDirectoryName(card), true);
            }
        }

        [Fact]
        public void LoginWithACardSourceNeedsACardCertificateOfThatKind()
        {
            var ih = new IH();
            ih.Konfiguriraj(StandIn.Konfiguracija());

            var noCard = ih.Login(null, S35VirCertifikata.KDP, StandIn.Institution);
            Assert.Equal(S11StatusOperacije.Napaka, noCard.Status);
            // No card: the caller's (here no) certificate goes to the security scheme.
            Assert.StartsWith("Notranja napaka IK (Value cannot be null.", noCard.GetSporocilo());

            try
            {
                // The stand-in user's certificate is not a qualified one: no KDP, but NDP.
                InsertCard(UserPfx(), "standin");
                // The user PFX lacks the qualified policy, so KDP is refused while NDP accepts
                // this certificate.
                Assert.Equal(S11StatusOperacije.Napaka, ih.Login(null, S35VirCertifikata.KDP, StandIn.Institution).Status);
                Assert.Equal(S11StatusOperacije.OK, ih.Login(null, S35VirCertifikata.NDP, StandIn.Institution).Status);
                Assert.Equal(StandIn.UserCertificate, ih.VrniStatusPrijave().B64EncodedClientCert);
            }
            finally
            {
                ih.Logout();
                InsertCard(null, null);
            }
        }

        [Fact]
        public async Task LoginWithACardOfAZzzsCaInstallsTheZzzsRootsOnceTheUserConfirmsTheNotice()
        {
            // A card issued by a CA named ZZZS-CA, which the chain builder finds in CurrentUser\CA.
            string dir = CardFolder();
            // CA:TRUE marks the certificate as a CA, so it can stand as the issuer when the card's
            // chain is built.
            OpenSsl($"req -x509 -newkey rsa:2048 -nodes -sha256 -days 30 -subj \"/C=SI/O=StandIns/CN=ZZZS-CA\" " +
                    $"-addext basicConstraints=critical,CA:TRUE -keyout {dir}/ca.key -out {dir}/ca.crt");
            OpenSsl($"req -newkey rsa:2048 -nodes -subj \"/C=SI/O=StandIns/CN=Testni Zdravnik\" -keyout {dir}/card.key -out {dir}/card.csr");
            // -CAcreateserial writes a serial file into the same folder, which is deleted with it.
            OpenSsl($"x509 -req -in {dir}/card.csr -CA {dir}/ca.crt -CAkey {dir}/ca.key -CAcreateserial -days 30 -sha256 -out {dir}/card.crt");
            var ca = new X509Certificate2($"{dir}/ca.crt");
            // The root certificates from the source tree's resources, which Login is expected to
            // install into CurrentUser\Root.
            var roots = new[] { "ZZZS_CA", "ZZZS_CA_G2" }.Select(name => new X509Certificate2(Resource(name + ".cer"))).ToArray();
            var ih = new IH();
            try
            {
                Change(StoreName.CertificateAuthority, store => store.Add(ca));
                InsertCard(CardPfx(dir), "card");
                ih.Konfiguriraj(StandIn.Konfiguracija());

                // Confirm starts before Login because Login blocks on the notice box until it is
                // pressed. The box's title is awaited after Login returns.
                Task<string> notice = Confirm();
                var login = ih.Login(null, S35VirCertifikata.NDP, StandIn.Institution);
                Assert.Equal("Namestitev korenskega digitalnega potrdila", await notice);
                Assert.Equal(S11StatusOperacije.OK, login.Status);
                Assert.All(roots, root => Assert.True(InStore(StoreName.Root, root)));
            }
            finally
            {
                ih.Logout();
                InsertCard(null, null);
                Change(StoreName.CertificateAuthority, store => store.Remove(ca));
                Change(StoreName.Root, store => Array.ForEach(roots, store.Remove));
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Presses OK in the message box that opens next; answers its title.</summary>
        static Task<string> Confirm() => Task.Run(() =>
        {
            Form box = NextDialog();
            // Single fails unless the box has exactly one button. The click runs on the box's own
            // UI thread through Invoke.
            box.Invoke((Action)box.Controls.OfType<Button>().Single().PerformClick);
            return box.Text;
        });

        /// <summary>
        /// CallerFilePath supplies this source file's compile-time path, so the file is looked up
        /// in the source tree beside tests, not next to the built assembly.
        /// </summary>
        static string Resource(string file, [CallerFilePath] string source = null) =>
            Path.Combine(Path.GetDirectoryName(source), "..", "src", "Properties", "Resources", file);

        static void Change(StoreName name, Action<X509Store> change)
        {
            using (var store = new X509Store(name, StoreLocation.CurrentUser))
            {
                // ReadWrite is needed for the Add and Remove that callers pass in.
                store.Open(OpenFlags.ReadWrite);
                change(store);
            }
        }

        static bool InStore(StoreName name, X509Certificate2 certificate)
        {
            using (var store = new X509Store(name, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                // Matching by thumbprint with validOnly false counts the certificate whatever its
                // validity. Count == 1 also fails when it is there twice.
                return store.Certificates.Find(X509FindType.FindByThumbprint, certificate.Thumbprint, false).Count == 1;
            }
        }

        /// <summary>
        /// In the dialog that opens next, selects the certificate issued to the given name and
        /// presses OK, or presses Cancel when the name is null.
        /// </summary>
        static Task Answer(string issuedTo) => Task.Run(() =>
        {
            Form dialog = NextDialog();
            // The controls belong to the dialog's UI thread, so this worker task changes them only
            // through Invoke.
            dialog.Invoke((Action)(() =>
            {
                var list = dialog.Controls.OfType<ListView>().Single();
                foreach (ListViewItem item in list.Items)
                {
                    item.Selected = item.Text == issuedTo;
                }
                var press = issuedTo != null ? DialogResult.OK : DialogResult.Cancel;
                // The buttons sit inside a panel, so the search goes one level down into the child
                // controls. Single needs exactly one button with that result.
                dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<Button>()).Single(b => b.DialogResult == press).PerformClick();
            }));
        });

        /// <summary>The dialog that opens next (waits up to 30 s).</summary>
        static Form NextDialog()
        {
            Form dialog = null;
            // 300 tries of 100 ms give the 30 s. The first visible form with a handle is taken, so
            // any other open form would be picked instead. After the last try dialog is null, and
            // the caller's Invoke then throws.
            for (int i = 0; i < 300 && (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.IsHandleCreated)) == null; i++)
            {
                Thread.Sleep(100);
            }
            return dialog;
        }

        /// <summary>stubs/out/user.pfx: the stand-in user's certificate and key (stubs/setup.sh).</summary>
        internal static string UserPfx([CallerFilePath] string source = null) => Path.Combine(Path.GetDirectoryName(source), "..", "stubs", "out", "user.pfx");

        static void InsertCard(string pfx, string password)
        {
            Environment.SetEnvironmentVariable("STANDIN_CARD_PFX", pfx);
            Environment.SetEnvironmentVariable("STANDIN_CARD_PASSWORD", password);
        }

        /// <summary>
        /// bool.ToString gives True or False, lowered here to true or false. The element goes just
        /// before the root's closing tag, and Replace leaves the text unchanged when that tag is
        /// missing.
        /// </summary>
        static string Konfiguracija(bool registerCardCertificate) =>
            StandIn.Konfiguracija().Replace("</Konfiguracija>",
                $"<RegistrirajPKPotrdilo>{registerCardCertificate.ToString().ToLower()}</RegistrirajPKPotrdilo></Konfiguracija>");

        /// <summary>A PFX (password "card") with a qualified certificate (qcp-natural-qscd policy) and its key.</summary>
        static string QualifiedCard()
        {
            string dir = CardFolder();
            // -nodes leaves the key unencrypted, so the pkcs12 step can read it without a
            // passphrase.
            OpenSsl($"req -x509 -newkey rsa:2048 -nodes -sha256 -days 30 -subj \"/C=SI/O=StandIns/CN=Testni Zdravnik\" " +
                    $"-addext certificatePolicies=0.4.0.194112.1.2 -keyout {dir}/card.key -out {dir}/card.crt");
            return CardPfx(dir);
        }

        /// <summary>
        /// A GUID in N format (32 hex digits, no hyphens) keeps each test's folder apart.
        /// </summary>
        static string CardFolder() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ik-card-" + Guid.NewGuid().ToString("N"))).FullName;

        /// <summary>card.pfx (password "card") of the folder's card.crt and card.key.</summary>
        static string CardPfx(string dir)
        {
            // The key and certificate encryption and the MAC are set explicitly to SHA1 and 3DES,
            // so the file does not depend on the installed openssl's defaults.
            OpenSsl($"pkcs12 -export -in {dir}/card.crt -inkey {dir}/card.key -out {dir}/card.pfx -passout pass:card " +
                    "-keypbe PBE-SHA1-3DES -certpbe PBE-SHA1-3DES -macalg sha1");
            return Path.Combine(dir, "card.pfx");
        }

        static void OpenSsl(string arguments)
        {
            using (var openssl = Process.Start(new ProcessStartInfo("openssl", arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                // Standard error is read to its end before WaitForExit, so a full pipe cannot
                // stall openssl while the test waits. On a nonzero exit code that text becomes the
                // assertion message.
                string error = openssl.StandardError.ReadToEnd();
                openssl.WaitForExit();
                Assert.True(openssl.ExitCode == 0, error);
            }
        }
    }
}
