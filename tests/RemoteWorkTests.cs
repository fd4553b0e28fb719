using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    /// <summary>
    /// Remote work between two host processes (RemoteHost) that share one folder: the user's
    /// computer (a local session) has it as LokalnaMapa, the remote session (SSH_CLIENT set) as
    /// OddaljenaMapa.
    /// </summary>
    public class RemoteWorkTests
    {
        [Fact]
        public void TheRemoteSessionTakesTheSignInFromTheUsersComputerThroughTheSharedFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ik-remote-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Process user = Host(null, "user", Konfiguracija("LokalnaMapa", folder), StandIn.UserCertificate);
                try
                {
                    Assert.Equal("OK", user.StandardOutput.ReadLine());

                    var status = Remote(folder);
                    Assert.Equal(S11StatusOperacije.OK, status.Status);
                    Assert.True(status.JePrijavljen);
                    Assert.Equal("Testni Uporabnik", status.Name);
                    Assert.Equal("7000001", status.Id);
                    Assert.Equal("99000001", status.IdBPI);
                    Assert.Equal(StandIn.UserCertificate, status.B64EncodedClientCert);
                    Assert.Empty(Directory.GetFiles(folder));
                }
                finally
                {
                    user.Kill();
                    user.WaitForExit();
                }

                // The user's computer has gone: the remote session waits CakajNaOdgovor, then answers Napaka.
                var clock = Stopwatch.StartNew();
                var alone = Remote(folder);
                Assert.Equal(S11StatusOperacije.Napaka, alone.Status);
                Assert.False(alone.JePrijavljen);
                Assert.InRange(clock.ElapsedMilliseconds, 2000, 15000);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        static VrniStatusPrijaveOdgovor Remote(string folder)
        {
            using (Process remote = Host("127.0.0.1 50022 22", "remote", Konfiguracija("OddaljenaMapa", folder)))
            {
                var status = new StringBuilder();
                string line;
                do
                {
                    line = remote.StandardOutput.ReadLine();
                    status.AppendLine(line);
                }
                while (line != null && line != "</VrniStatusPrijaveOdgovor>");
                remote.Kill();
                return SerializationHelper.Deserialize<VrniStatusPrijaveOdgovor>(status.ToString());
            }
        }

        /// <summary>Remote work on, answers awaited for 2 s, the given folder.</summary>
        static string Konfiguracija(string folderElement, string folder) =>
            StandIn.Konfiguracija().Replace("</Konfiguracija>",
                $"<CakajNaOdgovor>2000</CakajNaOdgovor><{folderElement}>{folder}</{folderElement}><OmogociOddaljenoDelo>true</OmogociOddaljenoDelo></Konfiguracija>");

        /// <summary>
        /// Starts RemoteHost under Mono with SSH_CLIENT set as given (null clears it). The test ends
        /// it once it has answered: Mono's shutdown after the library has run is slow (README).
        /// </summary>
        static Process Host(string sshClient, params string[] arguments)
        {
            var start = new ProcessStartInfo("mono", $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RemoteHost.exe")}\" \"{string.Join("\" \"", arguments)}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables.Remove("SSH_CLIENT");
            if (sshClient != null)
            {
                start.EnvironmentVariables["SSH_CLIENT"] = sshClient;
            }
            return Process.Start(start);
        }
    }
}
