using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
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

                    var status = Remote<VrniStatusPrijaveOdgovor>(folder, "remote");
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

                // The user's computer has gone: the remote session waits CakajNaOdgovor, then answers Napaka and why.
                var clock = Stopwatch.StartNew();
                var alone = Remote<xdsQueryDocumentsResultOdgovor>(folder, "query");
                Assert.Equal(S11StatusOperacije.Napaka, alone.Status);
                Assert.Equal((ErrorCodes.RemoteFileTimeout, "Računalnik uporabnika ni odgovoril v 2000 ms."), (alone.GetSporociloCode(), alone.GetSporocilo()));
                Assert.InRange(clock.ElapsedMilliseconds, 2000, 15000);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>The answer of RemoteHost's call ("remote" or "query") in a remote session.</summary>
        static T Remote<T>(string folder, string call) where T : class
        {
            using (Process remote = Host("127.0.0.1 50022 22", call, Konfiguracija("OddaljenaMapa", folder)))
            {
                var status = new StringBuilder();
                string line;
                do
                {
                    line = remote.StandardOutput.ReadLine();
                    status.AppendLine(line);
                }
                while (line != null && line != $"</{typeof(T).Name}>");
                remote.Kill();
                return SerializationHelper.Deserialize<T>(status.ToString());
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
