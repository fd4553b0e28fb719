using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Bravinex.eHealthPlatform.IK.DigSig.PinCaching;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Org.BouncyCastle.Asn1;
using CertificatePolicies = Org.BouncyCastle.Asn1.X509.CertificatePolicies;

namespace Bravinex.eHealthPlatform.IK.DigSig.CryptoApi
{
    /// <summary>
    /// Reads the certificates of the professional smart card. The card's certificates reach the
    /// user's personal store through the card's CryptoAPI provider, so a card certificate is one
    /// whose private key lives in a hardware or removable key container.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class BaseSmartCardCryptoProvider
    {
        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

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
        /// Returns the valid card certificate with a private key of the requested kind: qualified
        /// for KDP, non-qualified for NDP. Null when no such certificate is found (no card, no
        /// reader, or a source that is not on the card).
        /// </summary>
        public static X509Certificate2 GetCertificate(S35VirCertifikata certificateSource)
        {
            if (!PinCachingUtils.GetCertificateFromPK(certificateSource))
            {
                return null;
            }

            bool qualified = certificateSource == S35VirCertifikata.KDP;

            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);

            try
            {
                X509Certificate2Collection valid = store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false);

                foreach (X509Certificate2 cert in valid)
                {
                    if (IsOnSmartCard(cert) && IsQualified(cert) == qualified)
                    {
                        Log.Debug("Smart card certificate found: " + cert.Subject);
                        return cert;
                    }
                }
            }
            finally
            {
                store.Close();
            }

            Log.Debug("No " + certificateSource + " certificate found on a smart card.");
            return null;
        }

        /// <summary>
        /// True when the certificate's private key is held by a hardware or removable key
        /// container, as the keys of a smart card are.
        /// </summary>
        private static bool IsOnSmartCard(X509Certificate2 cert)
        {
            try
            {
                if (!cert.HasPrivateKey)
                {
                    return false;
                }

                ICspAsymmetricAlgorithm key = cert.PrivateKey as ICspAsymmetricAlgorithm;

                return key != null && (key.CspKeyContainerInfo.HardwareDevice || key.CspKeyContainerInfo.Removable);
            }
            catch (CryptographicException)
            {
                // The key container cannot be opened (card removed, unsupported provider).
                return false;
            }
            catch (NotSupportedException)
            {
                // A key algorithm that PrivateKey does not expose (not a card RSA key).
                return false;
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
