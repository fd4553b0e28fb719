// Stands in, where the library is not built for Windows, for src/DigSig/CryptoApi/NativeMethods.cs
// (the csproj compiles this file in its place): user32's GetActiveWindow, and the CryptoAPI calls
// of the smart card crypto provider together with the device behind them, a card reader with a
// professional card in it.
// The card in the reader is the PFX file named by the environment variable STANDIN_CARD_PFX
// (password in STANDIN_CARD_PASSWORD), read anew at each call; with no such file the reader is
// empty. Each certificate of the PFX that has a key is one key container on the card, holding that
// key as its AT_KEYEXCHANGE key with the certificate stored beside it (KP_CERTIFICATE). A card's
// provider keeps a container's key under the container's name; here, when a container is opened,
// its key is put into Mono's key-container store under the name it was opened with, where
// RSACryptoServiceProvider with those CspParameters finds it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace Bravinex.eHealthPlatform.IK.DigSig.CryptoApi
{
    internal static class NativeMethods
    {
        private const string Reader = @"\\.\StandIn Card Reader 0\";
        private const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
        private const uint PP_ENUMCONTAINERS = 2;
        private const uint CRYPT_FIRST = 1;
        private const uint CRYPT_FQCN = 0x10;
        private const uint AT_KEYEXCHANGE = 1;
        private const uint KP_CERTIFICATE = 26;

        /// <summary>Open handles: a card being enumerated, an open container or a container's key.</summary>
        private static readonly Dictionary<IntPtr, object> Handles = new Dictionary<IntPtr, object>();
        private static int lastHandle;

        private class Card { public List<string> Containers; public int Next; }
        private class Container { public X509Certificate2 Certificate; }
        private class Key { public X509Certificate2 Certificate; }

        /// <summary>The calling thread's active form, as the window of its message queue.</summary>
        internal static IntPtr GetActiveWindow()
        {
            Form active = Form.ActiveForm;
            return active != null && !active.InvokeRequired ? active.Handle : IntPtr.Zero;
        }

        internal static bool CryptAcquireContext(out IntPtr hProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags)
        {
            hProv = IntPtr.Zero;
            X509Certificate2[] card = CardInReader();
            if (card == null)
                return false;   // SCARD_E_NO_SMARTCARD
            if (pszContainer == null && (dwFlags & CRYPT_VERIFYCONTEXT) != 0)
            {
                hProv = Open(new Card { Containers = Enumerable.Range(0, card.Length).Select(ContainerName).ToList() });
                return true;
            }

            int index = Enumerable.Range(0, card.Length).Where(i => pszContainer == ContainerName(i) || pszContainer == Reader + ContainerName(i)).DefaultIfEmpty(-1).First();
            if (index < 0)
                return false;   // NTE_BAD_KEYSET
            X509Certificate2 certificate = card[index];

            // The key under the container's name: first drop the one an earlier card left there.
            var parameters = new CspParameters((int)dwProvType, pszProvider, pszContainer) { KeyNumber = (int)AT_KEYEXCHANGE };
            using (var earlier = new RSACryptoServiceProvider(parameters))
                earlier.PersistKeyInCsp = false;
            using (var key = new RSACryptoServiceProvider(parameters))
            {
                key.ImportParameters(((RSA)certificate.PrivateKey).ExportParameters(true));
                key.PersistKeyInCsp = true;
            }

            hProv = Open(new Container { Certificate = certificate });
            return true;
        }

        internal static bool CryptGetProvParam(IntPtr hProv, uint dwParam, byte[] pbData, ref uint pdwDataLen, uint dwFlags)
        {
            Card card = Get(hProv) as Card;
            if (card == null || dwParam != PP_ENUMCONTAINERS || card.Containers.Count == 0)
                return false;
            string prefix = (dwFlags & CRYPT_FQCN) != 0 ? Reader : "";
            if (pbData == null)
            {
                pdwDataLen = (uint)card.Containers.Max(c => Encoding.Default.GetByteCount(prefix + c)) + 1;
                return true;
            }

            if ((dwFlags & CRYPT_FIRST) != 0)
                card.Next = 0;
            if (card.Next >= card.Containers.Count)
                return false;   // ERROR_NO_MORE_ITEMS
            return Copy(Encoding.Default.GetBytes(prefix + card.Containers[card.Next++] + "\0"), pbData, ref pdwDataLen);
        }

        internal static bool CryptGetUserKey(IntPtr hProv, uint dwKeySpec, out IntPtr phUserKey)
        {
            phUserKey = IntPtr.Zero;
            Container container = Get(hProv) as Container;
            if (container == null || dwKeySpec != AT_KEYEXCHANGE)
                return false;   // NTE_NO_KEY
            phUserKey = Open(new Key { Certificate = container.Certificate });
            return true;
        }

        internal static bool CryptGetKeyParam(IntPtr hKey, uint dwParam, byte[] pbData, ref uint pdwDataLen, uint dwFlags)
        {
            Key key = Get(hKey) as Key;
            if (key == null || dwParam != KP_CERTIFICATE)
                return false;
            if (pbData == null)
            {
                pdwDataLen = (uint)key.Certificate.RawData.Length;
                return true;
            }
            return Copy(key.Certificate.RawData, pbData, ref pdwDataLen);
        }

        internal static bool CryptDestroyKey(IntPtr hKey) => Close(hKey);

        internal static bool CryptReleaseContext(IntPtr hProv, uint dwFlags) => Close(hProv);

        /// <summary>The certificates with a key of the card in the reader; null when the reader is empty.</summary>
        private static X509Certificate2[] CardInReader()
        {
            string pfx = Environment.GetEnvironmentVariable("STANDIN_CARD_PFX");
            if (string.IsNullOrEmpty(pfx) || !File.Exists(pfx))
                return null;
            var certificates = new X509Certificate2Collection();
            certificates.Import(pfx, Environment.GetEnvironmentVariable("STANDIN_CARD_PASSWORD"), X509KeyStorageFlags.Exportable);
            return certificates.Cast<X509Certificate2>().Where(c => c.HasPrivateKey).ToArray();
        }

        private static string ContainerName(int index) => "StandIn-Container-" + index;

        private static bool Copy(byte[] data, byte[] pbData, ref uint pdwDataLen)
        {
            bool fits = data.Length <= pdwDataLen;   // else ERROR_MORE_DATA
            if (fits)
                Array.Copy(data, pbData, data.Length);
            pdwDataLen = (uint)data.Length;
            return fits;
        }

        private static IntPtr Open(object value)
        {
            lock (Handles)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                Handles[handle] = value;
                return handle;
            }
        }

        private static object Get(IntPtr handle)
        {
            lock (Handles)
                return Handles.TryGetValue(handle, out object value) ? value : null;
        }

        private static bool Close(IntPtr handle)
        {
            lock (Handles)
                return Handles.Remove(handle);
        }
    }
}
