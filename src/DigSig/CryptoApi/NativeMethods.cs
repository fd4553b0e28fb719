using System;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.DigSig.CryptoApi
{
    /// <summary>
    /// Windows API calls used by the certificate dialogs and, through CryptoAPI, by the smart card
    /// crypto provider that reads the professional card.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// Window handle of the active window of the calling thread's message queue, or zero when
        /// that thread has none.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern IntPtr GetActiveWindow();

        /// <summary>
        /// Opens a key container of a cryptographic service provider, or with CRYPT_VERIFYCONTEXT
        /// and no container, the provider itself (on a smart card provider: the card in the reader).
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "CryptAcquireContextW", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptAcquireContext(out IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

        /// <summary>
        /// Reads a provider parameter (PP_ENUMCONTAINERS: the next container name, ANSI). With a
        /// null buffer only the needed size is returned in pdwDataLen.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptGetProvParam(IntPtr hProv, uint dwParam, [Out] byte[] pbData, ref uint pdwDataLen, uint dwFlags);

        /// <summary>
        /// Opens the key pair of the container (AT_KEYEXCHANGE or AT_SIGNATURE).
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptGetUserKey(IntPtr hProv, uint dwKeySpec, out IntPtr phUserKey);

        /// <summary>
        /// Reads a key parameter (KP_CERTIFICATE: the DER certificate stored with the key). With a
        /// null buffer only the needed size is returned in pdwDataLen.
        /// </summary>
        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptGetKeyParam(IntPtr hKey, uint dwParam, [Out] byte[] pbData, ref uint pdwDataLen, uint dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptDestroyKey(IntPtr hKey);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);
    }
}
