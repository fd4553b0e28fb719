// Stands in for the Cassia terminal-services library (Cassia.dll), which is not served here.
// It has only what OperationsHelper uses: the current session and its remote client address.
// On this machine a remote session is a remote shell session, whose client address is the
// first field of the SSH_CLIENT environment variable; any other session counts as local.
using System;
using System.Net;

namespace Cassia
{
    public interface ITerminalServicesManager
    {
        /// <summary>
        /// The session this process runs in.
        /// </summary>
        ITerminalServicesSession CurrentSession { get; }
    }

    public interface ITerminalServicesSession
    {
        /// <summary>
        /// Address of the remote client the session is used from; null for a local session.
        /// </summary>
        IPAddress ClientIPAddress { get; }
    }

    public class TerminalServicesManager : ITerminalServicesManager
    {
        public ITerminalServicesSession CurrentSession
        {
            get { return new TerminalServicesSession(); }
        }
    }

    public class TerminalServicesSession : ITerminalServicesSession
    {
        public IPAddress ClientIPAddress
        {
            get
            {
                // SSH_CLIENT is "client-address client-port server-port".
                string sshClient = Environment.GetEnvironmentVariable("SSH_CLIENT");
                if (string.IsNullOrWhiteSpace(sshClient))
                {
                    return null;
                }

                string[] fields = sshClient.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                IPAddress address;
                return fields.Length > 0 && IPAddress.TryParse(fields[0], out address) ? address : null;
            }
        }
    }
}
