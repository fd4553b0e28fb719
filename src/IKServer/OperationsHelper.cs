/*
 * Works out once, when the type is first used, whether the process runs in a remote desktop
 * session and from which client address, then exposes both read-only. OperationsFactory calls
 * RunningRemote to choose between a folder proxy and a local Operations instance.
 */
using Cassia;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using log4net;
using System.IO;
using System.Reflection;

namespace Bravinex.eHealthPlatform.IK.IKServer {
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class OperationsHelper {
        private static readonly ILog Log;
        private static ITerminalServicesManager terminalServicesManager;
        private static readonly bool runningRemote;
        private static readonly string clientAddress;
        static OperationsHelper() {
            Log = Logger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
            terminalServicesManager = new TerminalServicesManager();
            // Cassia's current session supplies the client IP. If the session or its address is
            // null, the address stays null and runningRemote stays false.
            clientAddress = terminalServicesManager.CurrentSession != null && terminalServicesManager.CurrentSession.ClientIPAddress != null ? terminalServicesManager.CurrentSession.ClientIPAddress.ToString() : null;
            runningRemote = !string.IsNullOrWhiteSpace(clientAddress);

            //Check if a marker file next to the assembly forces a remote session
            try {
                FileInfo fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);
                // A file named IKLib.TS next to the executing assembly forces remote mode and puts
                // the marker name where an IP would be. Any error during this check is swallowed,
                // so the session-based result stands.
                if (File.Exists(Path.Combine(fileInfo.DirectoryName, "IKLib.TS"))) {
                    runningRemote = true;
                    clientAddress = "IKLib.TS";
                }
            }
            catch {
            }

            Log.Debug($"Remote session: {runningRemote}");
            Log.Debug($"Client IP: {clientAddress}");
        }

        public static bool RunningRemote() {
            return runningRemote;
        }

        public static string GetClientAddress() {
            return clientAddress;
        }
    }
}
