using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Bravinex.eHealthPlatform.IK.Model;
using System.Windows.Forms;

namespace Bravinex.eHealthPlatform.IK.Helpers
{
    /// <summary>
    /// Helper methods for working with digital certificates.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DigSigHelper
    {
        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Prefix text kept with the signature helpers. Nothing in this class reads it.
        /// </summary>
        public static readonly string uuidSignatureReferencePrefix = "uuid:";          

        /// <summary>
        /// Display select certificate GUI. Certificate is selected from the valid certificates in user store.
        /// </summary>
        /// <returns>Selected X509 certificate or null</returns>
        public static X509Certificate2 SelectCertificateGUI()
        {
            // With no argument, the dialog title names the ERecepti application, which falls
            // through to "eZdravje" below.
            return SelectCertificateGUI(Model.Application.ERecepti);
        }

        /// <summary>
        /// Display select certificate GUI with a title specific for the selected application.
        /// </summary>
        /// <param name="application">Application name for the sign-in title.</param>
        /// <returns>Selected X509 certificate or null</returns>
        public static X509Certificate2 SelectCertificateGUI(Model.Application application)
        {
            string appName = "eZdravje";
            // Any application not listed here is shown as "eZdravje".
            if (application == Model.Application.IH)
                appName = "IH";
            else if (application == Model.Application.IPPO_Delavnice)
                appName = "IPPO (Delavnice)";
            else if (application == Model.Application.IhServices)
                appName = "IH Services";
            else if (application == Model.Application.Cpacs)
                appName = "CPACS";

            string subTitle = "Izberite digitalno potrdilo za prijavo v sistem " + appName + ".";
            // Passing null as the title makes the overload below use its default title.
            return SelectCertificateGUI(null, subTitle);
        }
        
        // Source: http://msdn.microsoft.com/en-us/library/ms146615(v=vs.80).aspx (old)  VS2005
        // Source: http://msdn.microsoft.com/en-us/library/ms146615(v=vs.110).aspx (new)  VS2012         
        /// <summary>
        /// Display select certificate GUI.
        /// </summary>
        /// <param name="title">Title for the select certificate dialog.</param>
        /// <param name="subTitle">SubTitle for the select certificate dialog.</param>
        /// <returns>Selected X509 certificate or null</returns>
        public static X509Certificate2 SelectCertificateGUI(string title, string subTitle)
        {
            // Open the MY store, which is where Internet Explorer by default
            // stores its certificates for the current user
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.OpenExistingOnly);

            try
            {
                // Place all certificates in an X509Certificate2Collection object.
                X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByTimeValid, 
                    DateTime.Now, /*validOnly:*/false);

                // mark certificates qhich have no private key for removal
                List<X509Certificate2> removeCerts = new List<X509Certificate2>();
                foreach (X509Certificate2 cert in collection)
                {
                    // Passing false suppresses logging, because certificates whose key cannot be
                    // opened are normal here and are quietly left out of the list.
                    if (!HasPrivateKey(cert, false))
                    {
                        removeCerts.Add(cert);
                    }
                }

                // remove certificates which don't have private key
                collection.RemoveRange(removeCerts.ToArray());

                // An empty list throws instead of returning null. Null is reserved for the case
                // where the user cancels the dialog.
                if (collection.Count < 1)
                    throw new Exception("Ni ustreznih digitalnih potrdil za izbiro.");

                // set default title and subtitle if not set
                if (string.IsNullOrWhiteSpace(title))
                    title = "Izbira digitalnega potrdila";
                if (string.IsNullOrWhiteSpace(subTitle))
                    subTitle = "Izberite digitalno potrdilo.";

                // for SelectFromCollectionm needs to be a valid window handle, not Handle pointer (in Windows APIs)
                IntPtr windowHandle = Bravinex.eHealthPlatform.IK.DigSig.CryptoApi.NativeMethods.GetActiveWindow();
                Log.Debug("Active Window Handle: " + windowHandle.ToString());
                // The active window becomes the dialog's owner so the dialog stays modal to the
                // application. GetActiveWindow can return zero when the calling thread has no
                // active window.
                X509Certificate2Collection selectedCerts = X509Certificate2UI.SelectFromCollection(collection, title,
                    subTitle, X509SelectionFlag.SingleSelection,windowHandle);

                // An empty selection means the dialog was cancelled.
                if (selectedCerts.Count == 0)
                    return null;

                if (selectedCerts.Count != 1)
                    throw new Exception("Izbrati morate eno samo digitalno potrdilo.");

                return selectedCerts[0];
            }
            finally
            {
                // The store is closed in every case, including the no-certificates exception. The
                // returned certificate stays usable after Close.
                store.Close();
            }
        }

        /// <summary>
        /// Check if PFX certificate has a private key window. If key exists it can be used for document signature.
        /// </summary>
        /// <param name="cert">PFX x509 certificate to be checked.</param>
        /// <param name="logError">Log errors occured while checking private key status of the certificate.</param>
        /// <returns>True if a certificate has a private key. False otherwise.</returns>
        public static bool HasPrivateKey(X509Certificate2 cert, bool logError = true)
        {
            if (cert == null)
                return false;

            if (!cert.HasPrivateKey)
            {
                //not intereating certificates if they don't have private key 
                //cannot test for certificates belonging to legacy or proprietary smart card certificates since private key must be valid            
                return false;
            }

            // try accessing private key and test if exceptions are occured
            try
            {
                // Reading PrivateKey is what actually opens the key. It can throw for broken
                // containers or smart card keys even when HasPrivateKey is true. The value itself
                // is discarded.
                var pk = cert.PrivateKey;
            }
            catch (Exception ex)
            {
                if (logError)
                    Log.Error("Error reading private key for certificate " + cert.Subject + ".", ex);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Find certificate in the user certificate store.
        /// </summary>
        /// <param name="b64EncodedCertPublicKey">Base64 encoded public part of the certificate.</param>
        /// <returns>X509 certificate or null if not found.</returns>
        public static X509Certificate2 FindCertificate(string b64EncodedCertPublicKey)
        {
            X509Certificate2 searchCert = null;
            if (!string.IsNullOrWhiteSpace(b64EncodedCertPublicKey))
                searchCert = new X509Certificate2(Convert.FromBase64String(b64EncodedCertPublicKey));

            if (searchCert != null && !string.IsNullOrWhiteSpace(searchCert.SerialNumber))
            {
                // Searching by serial number is preferred. Any certificate in the My store with
                // the same serial number can be returned, even one from a different issuer.
                return FindCertificateBySerialNumber(searchCert.SerialNumber);
            }
            else if (searchCert != null && !string.IsNullOrWhiteSpace(searchCert.Thumbprint))
            {
                return FindCertificateByThumbprint(searchCert.Thumbprint);
            }

            return null;
        }

        /// <summary>
        /// Find certificate in the user certificate store based on the serial number.
        /// </summary>
        /// <param name="certSerialNumber">Certificate serial number.</param>
        /// <returns>X509 certificate or null if not found.</returns>
        public static X509Certificate2 FindCertificateBySerialNumber(string certSerialNumber)
        {
            if (string.IsNullOrWhiteSpace(certSerialNumber))
                return null;

            X509Store certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            certStore.Open(OpenFlags.OpenExistingOnly);

            try
            {
                X509Certificate2Collection certsFound = certStore.Certificates.Find(
                    X509FindType.FindBySerialNumber, certSerialNumber, false);

                // When there are several matches, the first one found is returned. With validOnly
                // false, expired or untrusted certificates can be returned as well.
                return certsFound.Count > 0 ? certsFound[0] : null;
            }
            finally
            {
                certStore.Close();
            }
        }

        /// <summary>
        /// Find certificate in the user certificate store based on the thumbprint.
        /// </summary>
        /// <param name="certThumbprint">Certificate thumbprint.</param>
        /// <returns>X509 certificate or null if not found.</returns>
        public static X509Certificate2 FindCertificateByThumbprint(string certThumbprint)
        {
            if (string.IsNullOrWhiteSpace(certThumbprint))
                return null;

            X509Store certStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            certStore.Open(OpenFlags.OpenExistingOnly);

            try
            {
                X509Certificate2Collection certsFound = certStore.Certificates.Find(
                    X509FindType.FindByThumbprint, certThumbprint, false);

                return certsFound.Count > 0 ? certsFound[0] : null;
            }
            finally
            {
                certStore.Close();
            }
        }

        /// <summary>
        /// Searches for the certificate based on the provided data.
        /// </summary>
        /// <param name="b64EncodedCertPublicKey">Base64 encoded public part of the user certificate</param>
        /// <param name="certificateSource">Certificate storage.</param>        
        /// <returns>Certificate from user credentials or the first available certificate in PK or null if certificate is not found</returns>
        /// <remarks>Finds the certificate information either on the PK or in the user store.</remarks>
        public static X509Certificate2 LoadCertificate(string b64EncodedCertPublicKey, Model.Enum.S35VirCertifikata certificateSource)
        {
            X509Certificate2 certificate = null;

            // When this check is true, the smart card path is taken and the Base64 argument is
            // ignored completely.
            if (DigSig.PinCaching.PinCachingUtils.GetCertificateFromPK(certificateSource))
            {
                //check PK
                certificate = DigSig.CryptoApi.BaseSmartCardCryptoProvider.GetCertificate(certificateSource);

            }
            else if (!string.IsNullOrWhiteSpace(b64EncodedCertPublicKey))
            {
                //find in the store
                certificate = FindCertificate(b64EncodedCertPublicKey);
            }

            return certificate;
        }

        public static void DisposeCertificate(X509Certificate2 cert)
        {
            // clear and dispose private key in case it is used
            cert?.PrivateKey?.Clear();
            cert?.PrivateKey?.Dispose();

            // Reset releases the certificate's handle, so the object must not be used afterwards.
            cert?.Reset();
        }

        /// <summary>
        /// Get a copy of x509 certificate with no private key. Usually used for storing signature certificates that don't need private key.
        /// </summary>
        /// <param name="cert">X509 certificate object</param>
        /// <returns>A copy of x509 certificate with no private key</returns>
        /// <remarks>Disposes of the returned certificate needs to be handled by the caller.</remarks>
        public static X509Certificate2 GetSignatureCert(X509Certificate2 cert)
        {
            // The second comparison is the same as the first, because the default value of a
            // reference type is null.
            if (cert == null || cert == default(X509Certificate2))
                throw new ArgumentNullException("cert");

            // Copies the certificate with its constructor. The caller owns the copy and must
            // dispose it separately from the original.
            return new X509Certificate2(cert);
        }

        /// <summary>
        /// User signature verification
        /// </summary>
        /// <param name="document">Unescaped XML document as sinhere string value</param>
        /// <param name="signature">Unescaped XML string value containing the signature.</param>
        /// <param name="certificate">User certificate used to verify the signature</param>
        public static bool VerifyUserSignatureNoUuid(string document, string signature, X509Certificate2 certificate)
        {
            // Logs at most the first 256 characters. A null document logs only the prefix, because
            // of the null-conditional operator.
            Log.Info("Verifying user signature for document " + document?.Substring(0, Math.Min(256, document.Length)) + "...");

            // load xml signature obejct
            System.Xml.XmlDocument sigDoc = new System.Xml.XmlDocument();
            // Malformed signature XML throws XmlException. Null or empty input also throws.
            sigDoc.LoadXml(signature);

            // The document string is passed to the verifier together with a null argument,
            // presumably for the content the signature refers to. Here the certificate supplied by
            // the caller is used, not the one embedded in the signature.
            return VarnostnaShema.SignatureVerification.VerifyXmlSignature(sigDoc.DocumentElement,
                certificate, null, document);
        }

        /// <summary>
        /// Extract certificate from a signature 
        /// </summary>        
        /// <param name="signature">Signature with a certificate</param>
        internal static X509Certificate2 GetCertificateFromSignature(string signature)
        {
            System.Xml.XmlDocument sigDoc = new System.Xml.XmlDocument();
            sigDoc.LoadXml(signature);

            // get a namespace manager
            System.Xml.XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(sigDoc.NameTable);
            nsmgr.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");

            // locate the certificate node in the signature
            System.Xml.XmlNode sigCertB64Node = sigDoc.SelectSingleNode("ds:Signature/ds:KeyInfo/ds:X509Data/ds:X509Certificate", nsmgr);

            // Returns null when the element is missing. Whitespace inside the Base64 text is
            // accepted by FromBase64String, but invalid content throws.
            if (sigCertB64Node != null)
                return new X509Certificate2(Convert.FromBase64String(sigCertB64Node.InnerText));

            return null;
        }

        /// <summary>
        /// Get certificate chain for the certificate.
        /// </summary>
        /// <param name="certificate">Certificate for the calling chain.</param>
        /// <returns>Certificate chain (default if no chain available)</returns>
        internal static X509Chain GetCertificateChain(X509Certificate2 certificate)
        {
            // Returns null instead of an empty chain. GetRootCertificate treats null as having no
            // root.
            if (certificate == null)
                return null;

            // create a chain of certificates along the path from the root to the certificate being used to sign                     
            X509Chain chain = new X509Chain();
            chain.ChainPolicy.RevocationFlag = X509RevocationFlag.EntireChain;
            chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
            chain.ChainPolicy.UrlRetrievalTimeout = new TimeSpan(0, 0, 30);
            // AllFlags tells Build to ignore every verification error. The chain is still
            // assembled and each element still reports its status, which is what
            // GetRootCertificate and NeedsRootCertificate read. Because revocation is never
            // checked, the 30-second URL retrieval timeout only limits fetching of missing
            // issuers.
            chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllFlags;
            // The boolean result of Build is ignored. Callers have to inspect ChainElements and
            // their statuses instead.
            chain.Build(certificate);

            return chain;
        }

        /// <summary>
        /// Check if the certificate chain has its root certificate and return it.
        /// </summary>
        /// <param name="certificate">Certificate for the certificate chain.</param>
        /// <returns>Root certificate or null if not defined.</returns>
        public static X509Certificate2 GetRootCertificate(X509Certificate2 certificate)
        {            
            return GetRootCertificate(GetCertificateChain(certificate));
        }

        /// <summary>
        /// Gets the root certificate from the certificate chain.
        /// </summary>
        /// <param name="chain">Certificate chain to query for root certificate.</param>
        /// <returns>Root certificate or null if not defined.</returns>
        public static X509Certificate2 GetRootCertificate(X509Chain chain)
        {
            // validate the certificate chain
            if (chain == null || chain.ChainElements.Count < 1)
                return null;

            // get root certificate            
            X509ChainElement rootElement = chain.ChainElements[chain.ChainElements.Count - 1];

            // if chain status is PartialChain it doesn't have the root and we can't get parent certificates
            if (rootElement.ChainElementStatus != null && rootElement.ChainElementStatus.Length > 0)
            {
                foreach (X509ChainStatus chainStatus in rootElement.ChainElementStatus)
                {
                    // A PartialChain flag on the top element means no root was reached, so there
                    // is no root to return.
                    if (chainStatus.Status == X509ChainStatusFlags.PartialChain)
                    {
                        return null;
                    }
                }
            }
            
            // A self-signed certificate can be returned here even when its status is
            // UntrustedRoot. Only PartialChain leads to null.
            return rootElement.Certificate;
        }


        /// <summary>
        /// Check if target root certificate is available in the certificate chain. In none root certificate is available return false.
        /// </summary>
        /// <param name="pkCertificate">Child certificate.</param>
        /// <param name="rootSubjectStartsWith">At least one element from the list must match root certificate subject starting string.</param>
        /// <param name="rootSubjectContains">All elements from the list must be available in the root certificate subject.</param>
        /// <param name="rootSubjectNotContains">None of the element from the lists must be available in the root certificate subject.</param>
        /// <returns>True if the root certificate matches the given criteria. False otherwise.</returns>
        internal static bool NeedsRootCertificate(X509Certificate2 pkCertificate, string[] rootSubjectStartsWith, 
            string[] rootSubjectContains, string[] rootSubjectNotContains)
        {
            // no pk cert no possibilities for checking
            if (pkCertificate == null)
                return false; 
            
            // validate starting string
            bool validateStarting = true;
            // A list that is null, empty, or made only of blank strings counts as "no criterion".
            // This keeps StartsWith("") and Contains(""), which are always true, from matching
            // every subject.
            if (rootSubjectStartsWith == null || rootSubjectStartsWith.Length < 1 ||
                rootSubjectStartsWith.All(s => string.IsNullOrWhiteSpace(s)))
            {
                validateStarting = false;
            }

            // validate in contained
            bool validateContained = true;
            if (rootSubjectContains == null || rootSubjectContains.Length < 1 ||
                rootSubjectContains.All(s => string.IsNullOrWhiteSpace(s)))
            {
                validateContained = false;
            }

            // nothing to verify leave
            if (!(validateContained || validateStarting))
                return false;

            // validate not contained
            bool validateNotContained = true;
            if (rootSubjectNotContains == null || rootSubjectNotContains.Length < 1 ||
                rootSubjectNotContains.All(s => string.IsNullOrWhiteSpace(s)))
            {
                validateNotContained = false;
            }

            // get root certificate how its being recognized and checked by the system, not trying to custom resolve it on my own
            X509Chain chain = GetCertificateChain(pkCertificate);
            X509Certificate2 rootCert = GetRootCertificate(chain);

            // if root is not defined its not found in the local store
            if (rootCert == null)
                return false;
                            
            // parent certificate subject starts with - needs certificate
            if ((!validateStarting || rootSubjectStartsWith.Any(s => rootCert.Subject.StartsWith(s))) &&
                (!validateContained || rootSubjectContains.All(s => rootCert.Subject.Contains(s))) &&
                (!validateNotContained || rootSubjectNotContains.All(s => !rootCert.Subject.Contains(s))))
            {
                // This flag only stops the logging loop at the first UntrustedRoot status. The
                // result is true whenever the subject criteria match, whether or not the root is
                // trusted.
                bool isUntrustedRoot = false;
                // log chain status, stop at an untrusted root
                if (chain != null && (chain.ChainElements != null))
                {
                    foreach (X509ChainElement chainElement in chain.ChainElements)
                    {
                        Log.Debug("Chain element: " + chainElement.Certificate.Subject);
                        if (chainElement.ChainElementStatus != null)
                        {
                            foreach (X509ChainStatus status in chainElement.ChainElementStatus)
                            {
                                Log.Debug("Chain element status: " + status.StatusInformation + "(" + status.Status.ToString() + ")");                                
                                if (status.Status == X509ChainStatusFlags.UntrustedRoot)
                                {
                                    isUntrustedRoot = true;
                                    break;
                                }
                            }

                            if(isUntrustedRoot)break;
                        }
                    }
                }
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Check if any of ZZZS-CA certificates are available on the computer. Check both at local and user level.
        /// </summary>
        /// <param name="pkCertificate">End certificate for installation check.</param>
        /// <returns>True if the certificate chains to a ZZZS-CA root.</returns>
        internal static bool NeedsZZZSCARootCertificates(X509Certificate2 pkCertificate)
        {
            Log.Debug("Checking ZZZS-CA root...");
            // Matches a root whose subject contains "ZZZS-CA" and does not contain the uppercase
            // "TEST".
            return NeedsRootCertificate(pkCertificate, null, new string[] { "ZZZS-CA" }, new string[] { "TEST" });
        }

        internal static bool InstallZZZSCARootCertificates(bool silentInstall)
        {
            bool auxSilentInstall = silentInstall;
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);              
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check ZZZS-CA
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.ZZZS_CA);
                // A serial-number search with validOnly true counts only certificates that are
                // currently valid. An expired copy already in the store therefore does not count
                // as installed, and an install is attempted. Adding a root to the CurrentUser Root
                // store normally makes Windows ask the user to confirm, which the message box text
                // refers to.
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    // The explanatory message is shown at most once per call. After the first one
                    // the flag becomes true, so later certificates are installed without another
                    // notice. The returned flag lets the caller pass this state on to the next
                    // Install method.
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (ZZZS-CA) ni nameščen. Nameščam...");
                    // The store is already open ReadWrite from before the try block. This repeated
                    // Open is made on the same open store.
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                // This is logged even when store.Add was not reached, and it does not confirm that
                // the user accepted the system prompt.
                Log.Info("Korenski certifikat (ZZZS-CA) je nameščen.");

                // check ZZZS-CA-G2
                caCertificate = new X509Certificate2(IK.Properties.Resources.ZZZS_CA_G2);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (ZZZS-CA G2) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (ZZZS-CA G2) je nameščen.");
            }
            finally
            {
                store.Close();
            }

            return auxSilentInstall;                
        }


        /// <summary>
        /// Check if any of POSTArCA certificates are available on the computer. Check both at local and user level.
        /// </summary>
        /// <param name="pkCertificate">End certificate for installation check.</param>
        /// <returns>True if the certificate chains to a POSTArCA root.</returns>
        internal static bool NeedsPOSTArCARootCertificates(X509Certificate2 pkCertificate)
        {
            Log.Debug("Checking POSTArCA root...");
            return NeedsRootCertificate(pkCertificate, null, new string[] { "POSTArCA" }, null);
        }

        internal static bool InstallPOSTArCARootCertificates(bool silentInstall)
        {
            bool auxSilentInstall = silentInstall;
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);              
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check POSTArCA Root
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.POSTArCA_Root);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (POSTArCA Root) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (POSTArCA Root) je nameščen.");
            }
            finally
            {
                store.Close();
            }

            // WE NEED THIS STORE FOR INTERMEDIATE CHAIN ISSUERS LIKE "CN=POSTArCA for private subjects G2,OU=POST of Slovenia,O=POSTA SLOVENIJE d.o.o.,C=SI"
            store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check POSTArCA-G2
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.POSTArCA_G2);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        // This flag is shared with the Root block above. If a message was already
                        // shown there, none is shown here.
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (POSTArCA G2) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (POSTArCA G2) je nameščen.");
            }
            finally
            {
                store.Close();
            }       
         

            return auxSilentInstall;
        }

        /// <summary>
        /// Check if any of Rekono QC certificates are available on the computer. Check both at local and user level.
        /// </summary>
        /// <param name="pkCertificate">End certificate for installation check.</param>
        /// <returns>True if the certificate chains to a Rekono QC root.</returns>
        internal static bool NeedsRekonoQCCCRRootCertificates(X509Certificate2 pkCertificate)
        {
            Log.Debug("Checking Rekono RSA QC root...");
            // Either family of root names matches, but all three substrings must be present. For
            // example, "QC" has to appear alongside "CA". Both "TEST" and "Test" are excluded
            // because the contains checks are case-sensitive.
            return NeedsRootCertificate(pkCertificate, null, new string[] { "Rekono RSA Root", "CA", "QC" }, new string[] { "TEST", "Test" }) ||
                NeedsRootCertificate(pkCertificate, null, new string[] { "RekonoSign RSA", "CA", "QC" }, new string[] { "TEST", "Test" });
        }

        internal static bool InstallRekonoQCCCRootCertificates(bool silentInstall)
        {
            bool auxSilentInstall = silentInstall; 
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);              
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check Rekono_RSA_RootCA_QC.cer
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.Rekono_RSA_RootCA_QC);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (Rekono RSA RootCA-QC) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (Rekono RSA RootCA-QC) je nameščen.");
            }
            finally
            {
                store.Close();
            }

            // WE NEED THIS STORE FOR INTERMEDIATE CHAIN ISSUERS LIKE "CN=RekonoSign RSA CA1_QC,O=Halcom d.d.,C=SI" so useally we can find these tow in the same store
            store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {  // check RekonoSign_RSA_QC_CA1.cer
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.RekonoSign_RSA_QC_CA1);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (RekonoSign RSA QC CA1) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (RekonoSign RSA QC CA1) je nameščen.");


                // check RekonoSign_RSA_QC_CA2
                caCertificate = new X509Certificate2(IK.Properties.Resources.RekonoSign_RSA_QC_CA2);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (RekonoSign RSA QC CA2) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (RekonoSign RSA QC CA2) je nameščen.");

                // check RekonoSign_RSA_QC_CA3
                caCertificate = new X509Certificate2(IK.Properties.Resources.RekonoSign_RSA_QC_CA3);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (RekonoSign RSA QC CA3) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                // The log text says "CA23", but the certificate checked is the CA3 resource.
                Log.Info("Korenski certifikat (RekonoSign RSA QC CA23) je nameščen.");
            }
            finally
            {
                store.Close();
            }       
            
            return auxSilentInstall;           
        }

        /// <summary>
        /// Check if any of RekonoCA certificates are available on the computer. Check both at local and user level.
        /// </summary>
        /// <param name="pkCertificate">End certificate for installation check.</param>
        /// <returns>True if the certificate chains to a Rekono root.</returns>
        internal static bool NeedsRekonoCARootCertificates(X509Certificate2 pkCertificate)
        {
            Log.Debug("Checking Rekono RSA root...");
            // Excludes "QC" so that qualified roots go to NeedsRekonoQCCCRRootCertificates instead
            // of this check. Each alternative builds its own chain.
            return NeedsRootCertificate(pkCertificate, null, new string[] { "Rekono RSA Root CA" }, new string[] { "TEST", "Test", "QC" }) ||
                NeedsRootCertificate(pkCertificate, null, new string[] { "RekonoSign RSA", "CA" }, new string[] { "TEST", "Test", "QC" });
        }

        internal static bool InstallRekonoCARootCertificates(bool silentInstall)
        {
            bool auxSilentInstall = silentInstall;
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);              
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check Rekono RSA Root CA.cer
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.Rekono_RSA_Root_CA);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (Rekono RSA Root CA) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (Rekono RSA Root CA) je nameščen.");
            }
            finally
            {
                store.Close();
            }

            // WE NEED THIS STORE FOR INTERMEDIATE CHAIN ISSUERS LIKE "CN=RekonoSign RSA CA1,O=Halcom d.d.,C=SI" so useally we can find these tow in the same store
            store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check RekonoSign_RSA_CA1.cer
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.RekonoSign_RSA_CA1);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (RekonoSign RSA CA1) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (RekonoSign RSA CA1) je nameščen.");


                // check RekonoSign_RSA_CA2.cer
                caCertificate = new X509Certificate2(IK.Properties.Resources.RekonoSign_RSA_CA2);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (RekonoSign RSA CA2) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (RekonoSign RSA CA2) je nameščen.");

                // check RekonoSign_RSA_CA3.cer
                caCertificate = new X509Certificate2(IK.Properties.Resources.RekonoSign_RSA_CA3);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (RekonoSign RSA CA3) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (RekonoSign RSA CA3) je nameščen.");
            }
            finally
            {
                store.Close();
            }

            return auxSilentInstall;
        }

        // adding GoDaddyRootG2 since its issueing IntermediateG2 root for Rekono RSA Root CA (also ZZZS is probably using it)
        internal static bool InstallGoDaddyG2RootCertificates(bool silentInstall)
        {
            bool auxSilentInstall = silentInstall; 
            X509Store store = new X509Store(StoreName.Root, StoreLocation.CurrentUser);              
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check GoDaddyRootG2.cer
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.GoDaddyRootG2);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (GoDaddyRootG2 Root) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (GoDaddyRootG2 Root) je nameščen.");
            }
            finally
            {
                store.Close();
            }

            // WE NEED THIS STORE FOR INTERMEDIATE CHAIN ISSUERS LIKE "CN=Go Daddy Secure Certificate Authority - G2,OU=http://certs.godaddy.com/repository/,O="The Go Daddy Group, Inc.",L=Scottsdale,S=Arizona,C=US"
            // it is used both for (Rekono RSA Root CA and ZZZS-CA)
            store = new X509Store(StoreName.CertificateAuthority, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                  // check GoDaddyG2.cer
                X509Certificate2 caCertificate = new X509Certificate2(IK.Properties.Resources.GoDaddyG2);
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, caCertificate.SerialNumber, true).Count == 0)
                {
                    if (!auxSilentInstall)
                    {
                        MessageBox.Show("Za delo s sistemi eZdravja je potrebna namestitev korenskega digitalnega potrdila.\n\n" + caCertificate.Subject +
                        "\n\nČe ga želite namestiti sedaj, v naslednjem pogovornem oknu potrdite začetek postopka namestitve.",
                        "Namestitev korenskega digitalnega potrdila", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                        auxSilentInstall = true;
                    }

                    Log.Warn("Korenski certifikat (GoDaddyG2 G2) ni nameščen. Nameščam...");
                    store.Open(OpenFlags.ReadWrite);
                    store.Add(caCertificate);
                }
                Log.Info("Korenski certifikat (GoDaddyG2 G2) je nameščen.");
            }
            finally
            {
                store.Close();
            }  

            return auxSilentInstall;
        }

        internal static void InstallCertificate(X509Certificate2 certificate)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);              
            store.Open(OpenFlags.ReadWrite);
            try
            {
                // check the certificate is in the store - install it if not
                if (store.Certificates.Find(X509FindType.FindBySerialNumber, certificate.SerialNumber, true).Count == 0)
                {
                    Log.Info("Installing certificate " + certificate.Subject + " to user certificate store.");
                    store.Add(certificate);
                }
            }
            finally
            {
                store.Close();
            }
        }

        internal static string PerformEnvelopingSignature(X509Certificate2 certificate, string document)
        {
            // fix if framework is set to 4.8 and security settings for signatures are not set correctly
            Type utilType = typeof(System.Security.Cryptography.Xml.Reference).Assembly.GetType("System.Security.Cryptography.Xml.Utils");
            if (null != utilType)
            {
                var detachedSignatureField = utilType.GetField("s_allowDetachedSignature", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
                if (null != detachedSignatureField)
                {
                    // Turns on detached-signature support inside System.Security.Cryptography.Xml
                    // through a private static field. Without it, an enveloping signature whose
                    // reference points at the "#message" object may be refused on .NET Framework
                    // 4.8. If the type or field name does not exist, both null checks skip the
                    // step silently and signing goes ahead with the library defaults. The setting
                    // is static, so it stays in effect for the whole process once set.
                    detachedSignatureField.SetValue(null, true);
                }
            }

            // create SignedXML object with our signature         
            System.Security.Cryptography.Xml.SignedXml signedXml = new System.Security.Cryptography.Xml.SignedXml();

            // signing key
            // get the RSA private key for PK signing (a CryptoAPI or a CNG key)
            signedXml.SigningKey = certificate.GetRSAPrivateKey();

            // read signed document
            System.Xml.XmlDocument documentXml = new System.Xml.XmlDocument();
            documentXml.LoadXml(document);


            // data object - object holding the content
            // we're using "message" as data field ID so that signature can be verified
            System.Security.Cryptography.Xml.DataObject dataObject = new System.Security.Cryptography.Xml.DataObject();
            // The loaded document's child nodes become the content of the ds:Object element. The
            // signature therefore carries the document inside it, and the document is not signed
            // in place.
            dataObject.Data = documentXml.ChildNodes;
            // The reference URI is built from this Id, giving "#message". Any code that verifies
            // the signature has to resolve the same Id, so this value and the reference must be
            // changed together.
            dataObject.Id = "message";
            signedXml.AddObject(dataObject);

            // binding to the content - attach an assertion that the data in this reference will be signed
            System.Security.Cryptography.Xml.Reference reference = new System.Security.Cryptography.Xml.Reference();
            reference.Uri = "#" + dataObject.Id;
            signedXml.AddReference(reference);

            // add public key so signature can be verified at remote endpoint
            // https://msdn.microsoft.com/en-us/library/system.security.cryptography.xml.keyinfo(v=vs.110).aspx
            System.Security.Cryptography.Xml.KeyInfo keyInfo = new System.Security.Cryptography.Xml.KeyInfo();
            // Embeds the certificate in KeyInfo/X509Data. GetCertificateFromSignature reads it
            // back from ds:Signature/ds:KeyInfo/ds:X509Data/ds:X509Certificate, so the two methods
            // rely on this layout.
            keyInfo.AddClause(new System.Security.Cryptography.Xml.KeyInfoX509Data(certificate));
            signedXml.KeyInfo = keyInfo;

            // Request the signature object to be created    
            signedXml.TryComputeSignature();

            // return signature
            return signedXml.GetXml().OuterXml;
        }

        /// <summary>
        /// Numeric CryptoAPI provider types, compared with CspKeyContainerInfo.ProviderType.
        /// </summary>
        public static int[] LegacyCryptoProviderTypes = new int[] { 1, 3, 12, 13 }; // RSA, DSS, RSA_SCHANNEL, DSS_DH
        public static string[] LegacyCryptoProviderNames = new string[] { "Microsoft Base DSS Cryptographic Provider", "Microsoft Base DSS and Diffie-Hellman Cryptographic Provider", "Microsoft Base Cryptographic Provider v1.0", "Microsoft Enhanced Cryptographic Provider v1.0" };
        
        public static bool IsLegacyCryptoProvider(X509Certificate2 cert)
        {
            //Normally, the certificate private key should be set after loading certificate
            if (!cert.HasPrivateKey)
                throw new InvalidOperationException("Napaka pri dostopu do privatnega ključa izbranega digitalnega potrdila.");

            // check if we did not step into some legacy crypto provider certificate
            var provider = cert.PrivateKey as RSACryptoServiceProvider;
            // Only RSA keys from the CryptoAPI provider are examined. CNG keys and non-RSA keys
            // are reported as not legacy.
            if (null != provider)
            {
                int providerType = provider.CspKeyContainerInfo.ProviderType;
                // The provider type is checked first. A type outside the list can still count as
                // legacy when its provider name matches, and the name comparison ignores case.
                if (Array.Exists(LegacyCryptoProviderTypes, type => type == providerType))
                {
                    return true;
                }
                else
                {
                    string providerName = provider.CspKeyContainerInfo.ProviderName;
                    return Array.Exists(LegacyCryptoProviderNames, name => name.Equals(providerName, StringComparison.OrdinalIgnoreCase));
                }                                    
            }
            
            // no provider or its not using legacy providers
            return false;
        }

    }
}
