using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Bravinex.eHealthPlatform.IK.DigSig.PinCaching;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Org.BouncyCastle.Asn1;
using CertificatePolicies = Org.BouncyCastle.Asn1.X509.CertificatePolicies;

namespace Bravinex.eHealthPlatform.IK.DigSig.CryptoApi
{
    /// <summary>
    /// Reads the certificates of the professional smart card through the smart card crypto
    /// provider (CryptoAPI): each key container on the card holds a key pair with its certificate.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class BaseSmartCardCryptoProvider
    {
        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The Windows smart card provider; it reaches every card that has a minidriver.
        /// </summary>
        private const string ProviderName = "Microsoft Base Smart Card Crypto Provider";

        private const uint PROV_RSA_FULL = 1;
        private const uint CRYPT_VERIFYCONTEXT = 0xF0000000;
        private const uint CRYPT_SILENT = 0x40;
        private const uint PP_ENUMCONTAINERS = 2;
        private const uint CRYPT_FIRST = 1;
        private const uint CRYPT_NEXT = 2;
        private const uint CRYPT_FQCN = 0x10;
        private const uint AT_KEYEXCHANGE = 1;
        private const uint AT_SIGNATURE = 2;
        private const uint KP_CERTIFICATE = 26;

        /// <summary>
        /// qcStatements certificate extension (RFC 3739), carried by qualified certificates.
        /// </summary>
        private const string QcStatementsOid = "1.3.6.1.5.5.7.1.3";

        private const string CertificatePoliciesOid = "2.5.29.32";

        /// <summary>
        /// ETSI policies for qualified certificates: QCP+ and QCP (TS 101 456), qcp-natural and
        /// qcp-natural-qscd (EN 319 411-2).
        /// </summary>
        private static readonly string[] QualifiedPolicyOids = { "0.4.0.1456.1.1", "0.4.0.1456.1.2", "0.4.0.194112.1.0", "0.4.0.194112.1.2" };

        /// <summary>
        /// Returns the valid card certificate of the requested kind, qualified for KDP and
        /// non-qualified for NDP, with its private key on the card. Null when no such certificate
        /// is found (no card, no reader, or a source that is not on the card).
        /// </summary>
        public static X509Certificate2 GetCertificate(S35VirCertifikata certificateSource)
        {
            if (!PinCachingUtils.GetCertificateFromPK(certificateSource))
            {
                return null;
            }

            bool qualified = certificateSource == S35VirCertifikata.KDP;

            foreach (string container in GetContainers())
            {
                foreach (uint keySpec in new[] { AT_KEYEXCHANGE, AT_SIGNATURE })
                {
                    X509Certificate2 cert = ReadCertificate(container, keySpec);
                    if (cert != null && cert.NotBefore <= DateTime.Now && DateTime.Now <= cert.NotAfter && IsQualified(cert) == qualified)
                    {
                        // The key stays on the card; the provider asks for the PIN when it is used.
                        RSACryptoServiceProvider key = new RSACryptoServiceProvider(new CspParameters((int)PROV_RSA_FULL, ProviderName, container)
                        {
                            KeyNumber = (int)keySpec,
                            Flags = CspProviderFlags.UseExistingKey
                        });
                        Log.Debug("Smart card certificate found: " + cert.Subject);
                        return cert.CopyWithPrivateKey(key);
                    }
                }
            }

            Log.Debug("No " + certificateSource + " certificate found on a smart card.");
            return null;
        }

        /// <summary>
        /// Fully qualified names (\\.\reader\container) of the key containers on the cards in the
        /// readers; none when there is no reader or card.
        /// </summary>
        private static List<string> GetContainers()
        {
            List<string> containers = new List<string>();

            IntPtr hProv;
            if (!NativeMethods.CryptAcquireContext(out hProv, null, ProviderName, PROV_RSA_FULL, CRYPT_VERIFYCONTEXT | CRYPT_SILENT))
            {
                Log.Debug("No smart card found (0x" + Marshal.GetLastWin32Error().ToString("X8") + ").");
                return containers;
            }

            try
            {
                uint size = 0;
                if (!NativeMethods.CryptGetProvParam(hProv, PP_ENUMCONTAINERS, null, ref size, CRYPT_FIRST | CRYPT_FQCN))
                {
                    return containers;
                }

                byte[] name = new byte[size];
                uint flags = CRYPT_FIRST | CRYPT_FQCN;
                uint length = size;
                while (NativeMethods.CryptGetProvParam(hProv, PP_ENUMCONTAINERS, name, ref length, flags))
                {
                    int end = Array.IndexOf(name, (byte)0);
                    containers.Add(Encoding.Default.GetString(name, 0, end < 0 ? (int)length : end));
                    flags = CRYPT_NEXT | CRYPT_FQCN;
                    length = size;
                }
            }
            finally
            {
                NativeMethods.CryptReleaseContext(hProv, 0);
            }

            return containers;
        }

        /// <summary>
        /// The certificate stored with the container's key of the given kind; null when the
        /// container has no such key or certificate.
        /// </summary>
        private static X509Certificate2 ReadCertificate(string container, uint keySpec)
        {
            IntPtr hProv;
            if (!NativeMethods.CryptAcquireContext(out hProv, container, ProviderName, PROV_RSA_FULL, CRYPT_SILENT))
            {
                return null;
            }

            try
            {
                IntPtr hKey;
                if (!NativeMethods.CryptGetUserKey(hProv, keySpec, out hKey))
                {
                    return null;
                }

                try
                {
                    uint size = 0;
                    if (!NativeMethods.CryptGetKeyParam(hKey, KP_CERTIFICATE, null, ref size, 0))
                    {
                        return null;
                    }

                    byte[] certificate = new byte[size];
                    if (!NativeMethods.CryptGetKeyParam(hKey, KP_CERTIFICATE, certificate, ref size, 0))
                    {
                        return null;
                    }

                    return new X509Certificate2(certificate);
                }
                finally
                {
                    NativeMethods.CryptDestroyKey(hKey);
                }
            }
            finally
            {
                NativeMethods.CryptReleaseContext(hProv, 0);
            }
        }

        /// <summary>
        /// A qualified certificate carries qcStatements or a qualified-certificate policy.
        /// </summary>
        private static bool IsQualified(X509Certificate2 cert)
        {
            if (cert.Extensions[QcStatementsOid] != null)
            {
                return true;
            }

            X509Extension policies = cert.Extensions[CertificatePoliciesOid];
            if (policies == null)
            {
                return false;
            }

            try
            {
                CertificatePolicies certificatePolicies = CertificatePolicies.GetInstance(Asn1Object.FromByteArray(policies.RawData));

                return certificatePolicies.GetPolicyInformation()
                    .Select(policy => policy.PolicyIdentifier.Id)
                    .Any(id => QualifiedPolicyOids.Contains(id));
            }
            catch (Exception)
            {
                // An unreadable policies extension names no qualified policy.
                return false;
            }
        }
    }
}
