using System;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.DigSig.CryptoApi
{
    /// <summary>
    /// Windows API calls used by the certificate dialogs.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Window handle of the active window of the calling thread's message queue, or zero when
        /// that thread has none.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetActiveWindow();
    }
}
