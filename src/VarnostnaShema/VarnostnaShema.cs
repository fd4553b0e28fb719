/*
 * Obtains and holds a signed SAML token from a WS-Trust security token service for one user
 * session. Authenticate posts a RequestSecurityToken envelope over client-certificate TLS, checks
 * the reply for a SOAP fault, verifies the token signature against bundled STS certificates, reads
 * user, roles and institutions from the assertion and raises OnAuthenticated. The STS URL, the
 * signing certificates and the announcements proxy are static, so every instance shares them, and
 * a configuration change resets them. The accessors return cached session values and, under remote
 * work, fetch a missing value through an operations proxy. Logout clears the session, closes its
 * connection group and raises the event with nulls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Net;
using log4net;
using Bravinex.eHealthPlatform.IK.Model;
using System.IO;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.Helpers;
using System.Reflection;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using System.ServiceModel;
using System.Net.Security;
using Bravinex.eHealthPlatform.IK.IKServer;
using VSMessage = Bravinex.eHealthPlatform.IK.Model.VSMessage;
using System.ServiceModel.Channels;
using System.Text.RegularExpressions;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using System.Text;
using System.Web.Services.Protocols;

namespace Bravinex.eHealthPlatform.IK.VarnostnaShema
{
    /// <summary>
    /// ClassInterfaceType.None with a fixed Guid means COM clients reach this class only through
    /// IVarnostnaShema. The Guid is the identity COM clients register against, so changing it
    /// breaks existing registrations.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("F5603C9A-37BF-4021-A53C-E2C79C901073")]
    public class VarnostnaShema : IVarnostnaShema
    {
        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Arguments of OnAuthenticated. After a successful Authenticate they carry the token
        /// signature as a SecureString, the token XML with its signature value replaced by a
        /// placeholder, two identifiers, the institution name and the connection group. When Logout
        /// raises it, every argument after application is null, which handlers can read as the end
        /// of the session.
        /// </summary>
        public delegate void Authenticated(Bravinex.eHealthPlatform.IK.Model.Application application, System.Security.SecureString samlTokenSignature,
                                           string samlTokenWOSignature, string idBPI, string idBPIOrganization, string organizationName,
                                           string connectionGroupName);

        /// <summary>
        /// Raised synchronously inside Authenticate once the token is verified and stored, and
        /// inside Logout. Logout also runs from the finalizer and from Authenticate's failure
        /// cleanup. If a handler throws during Authenticate, the outer catch logs the session out,
        /// so handlers see the null call right after the one that failed.
        /// </summary>
        public event Authenticated OnAuthenticated;

        /// <summary>
        /// Signing certificates used in turn to verify the token signature. They are static and
        /// shared by all instances, stay null until the configuration event picks a set by host,
        /// and a null entry is skipped during verification.
        /// </summary>
        private static X509Certificate2 vsSTSCert = null;
        private static X509Certificate2 vsSTSCert2020 = null;
        private static X509Certificate2 vsSTSCert2024 = null;
        /// <summary>
        /// One announcements proxy shared by all instances. Its Url is rewritten whenever the STS
        /// URL changes, and its connection group keeps announcement traffic apart from each user's
        /// STS connections.
        /// </summary>
        private static MessagesService.AnnouncementServiceService announcementServiceProxy;
        private const string AnnouncementServiceConnectionGroupName = "conn_Announcements";

        /// <summary>
        /// Host fragments compared case-insensitively, by substring, against the STS URL. The match
        /// chooses the signing certificates, the service-provider environment and the announcements
        /// URL. The first entry of each list also decides IsNewEuezVs, so reordering the entries
        /// changes which URLs count as the new service.
        /// </summary>
        public static readonly string[] ProductionUrls = { "euez.ezdrav.si", "storitve.ezdrav.si" };
        public static readonly string[] TestUrls = { "euez-test.ezdrav.si", "storitve-test.ezdrav.si" };
        /// <summary>
        /// Holds the same entries as TestUrls. Every check below tests TestUrls before this list.
        /// </summary>
        public static readonly string[] DevelopmentUrls = { "euez-test.ezdrav.si", "storitve-test.ezdrav.si" };

        /// <summary>
        /// Null until Authenticate succeeds and again after Logout; it lists every institution found
        /// in the token's role values.
        /// </summary>
        public List<string> IDsBPI { get; private set; }
        /// <summary>
        /// Set by Authenticate to "conn_" plus the certificate serial number, so each certificate
        /// gets its own pooled connections. Logout closes that group by this name and then sets it
        /// to null.
        /// </summary>
        public string ConnectionGroupName { get; private set; }
        /// <summary>
        /// Replaced with a new container by each Authenticate and each Ping, and set to null by
        /// Logout. GetCookieContainer returns the current one.
        /// </summary>
        public CookieContainer CookieContainer { get; private set; }

        /// <summary>
        /// STS endpoint shared by all instances. It is read from settings in the static constructor
        /// and replaced only by a non-empty URL from a configuration change. IsNewEuezVs and
        /// IsSoap12Endpoint read it on every call, so the envelope, headers and namespace prefixes
        /// all follow its current value.
        /// </summary>
        private static string vsSTSUrl;
        /// <summary>
        /// Session values filled from the assertion by Authenticate and cleared by Logout. A null
        /// or unset value is also what makes the remote accessors ask the operations proxy for it.
        /// </summary>
        private List<string> userRoles;
        private string userIdBPI;
        private string userId;
        private string userName;
        private X509Certificate2 clientCertificate;
        private Institucija institucija;
        /// <summary>
        /// DateTime.MinValue means no token. Logout restores it, and both GetTokenExpirationDate
        /// and IsSamlTokenValid use it as the trigger for a remote fetch.
        /// </summary>
        private DateTime tokenExpirationDate;
        private Bravinex.eHealthPlatform.IK.Model.Application application;
        private int applicationVersion;
        /// <summary>
        /// Each role flag has a companion Set flag. False alone cannot tell "not a pharmacist" from
        /// "not yet known", and the remote accessors fetch only while the Set flag is false.
        /// </summary>
        private bool farmacevt;
        private bool farmacevtSet = false;
        private bool sestraAdministrator;
        private bool sestraAdministratorSet = false;
        /// <summary>
        /// Null before any login. Logout stores WindowsStore rather than null, so once Logout has
        /// run VrniVirCertifikata no longer takes its remote branch.
        /// </summary>
        private S35VirCertifikata? virCertifikata;

        /// <summary>
        /// The setter also marks the value as known. Code that must forget the value, as Logout and
        /// the role parser do, assigns false through the property and then clears farmacevtSet
        /// after it.
        /// </summary>
        private bool Farmacevt 
        {
            get 
            {
                return farmacevt;
            }
            set
            {
                farmacevt = value;
                farmacevtSet = true;
            }
        }
        
        /// <summary>
        /// Same pattern as Farmacevt, with sestraAdministratorSet as the known flag. The flag must
        /// be reset after the property assignment, because the setter turns it back on.
        /// </summary>
        private bool SestraAdministrator 
        {
            get 
            {
                return sestraAdministrator;
            }
            set
            {
                sestraAdministrator = value;
                sestraAdministratorSet = true;
            }
        }

        /// <summary>
        /// Stores the base64 value that was passed to Authenticate, even when a card certificate
        /// was supplied instead. GetClientCertificate treats null or empty as not logged in, unless
        /// remote work can fetch it.
        /// </summary>
        public string B64EncodedClientCert { get; private set; }

        /// <summary>
        /// Uses application version 1 when none is given.
        /// </summary>
        public VarnostnaShema(Bravinex.eHealthPlatform.IK.Model.Application application)
            : this(application, 1)
        {
        }

        /// <summary>
        /// Only records the application and version used by the remote accessors. No request is
        /// sent until Authenticate or Ping.
        /// </summary>
        public VarnostnaShema(Bravinex.eHealthPlatform.IK.Model.Application application, int applicationVersion)
        {
            this.application = application;
            this.applicationVersion = applicationVersion;
        }

        /// <summary>
        /// The finalizer runs Logout, and through it the OnAuthenticated handlers, on the finalizer
        /// thread when an instance is collected. An exception that left a finalizer would end the
        /// process, so a failed Logout is only logged.
        /// </summary>
        ~VarnostnaShema()
        {
            try
            {
                Logout();
            }
            catch (Exception e)
            {
                Log.Error("Logout in the finalizer failed.", e);
            }
        }

        /// <summary>
        /// Runs once per process before first use. The ServicePointManager settings it changes are
        /// process-wide, so they also affect every other HttpWebRequest in the host. It subscribes
        /// to configuration changes but does not call the handler, so the signing certificates stay
        /// null until that event fires.
        /// </summary>
        static VarnostnaShema()
        {
            // nastavi čas nedejavnosti povezav
            ServicePointManager.MaxServicePointIdleTime = 4 * 60 * 60 * 1000; // 4 ure

            // TCP keep alive at 3 minutes.
            ServicePointManager.SetTcpKeepAlive(true, 180 * 1000, 180 * 1000);

            // The OR keeps whatever protocols were already enabled and adds TLS 1.1 and 1.2.
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Added with += to the process-wide callback, so it also judges server certificates
            // for unrelated requests in the same process. It logs every chain element and status,
            // then accepts the server only when nothing counts as critical.
            ServicePointManager.ServerCertificateValidationCallback += delegate (object s, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
            {
                Log.Info("Validating server certificate: " + certificate.Subject);
                // The G2 flag only triggers the optional root install below. Acceptance depends on
                // the critical flag alone.
                bool hasGoDaddyG2ChainProblem = false;
                bool hasOtherCriticalChainProblem = false;
                var enumCertificates = chain.ChainElements.GetEnumerator();
                while (enumCertificates.MoveNext())
                {
                    var element = enumCertificates.Current;
                    Log.Info("Chain element: " + element.Certificate.Subject);
                    if (element.ChainElementStatus != null)
                    {
                        foreach (var status in element.ChainElementStatus)
                        {
                            Log.Info("Chain element status: " + status.StatusInformation + "(" + status.Status.ToString() + ")");

                            // An untrusted-root status on a chain element whose subject contains
                            // both the vendor name and "G2" is not counted as critical. Every
                            // other status except NoError is counted.
                            if (status.Status == X509ChainStatusFlags.UntrustedRoot && 
                                element.Certificate.Subject.Contains("Go Daddy") && 
                                element.Certificate.Subject.Contains("G2"))
                            {
                                hasGoDaddyG2ChainProblem = true;
                            }
                            else if (status.Status != X509ChainStatusFlags.NoError)
                            {
                                hasOtherCriticalChainProblem = true;
                            }
                        }
                    }
                }

                // Any SslPolicyErrors value other than None counts as critical, whatever the chain
                // statuses said.
                if (sslPolicyErrors != SslPolicyErrors.None)
                {
                    Log.Warn("SSL policy errors: " + sslPolicyErrors.ToString());
                    hasOtherCriticalChainProblem = true;
                }

                // Installs the missing root only when configuration allows it. A failed install is
                // logged and does not change the value returned for this connection.
                if (hasGoDaddyG2ChainProblem && IKConfig.Konfiguracija.NamestiVTKorenskaPotrdila)
                {
                    // The Go Daddy G2 root certificate is not trusted on this system - install it.
                    try
                    {
                        DigSigHelper.InstallGoDaddyG2RootCertificates(false);
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Unable to install load balancer entry point server root certificates: " + ex.Message);
                    }
                }

                // True accepts the server certificate, false makes the request fail with a
                // WebException.
                return !hasOtherCriticalChainProblem;
            };

            // The proxy starts with the URL from its own setting. SetupAnnouncementServiceUrl
            // replaces it once a configuration with an STS URL arrives.
            announcementServiceProxy = new MessagesService.AnnouncementServiceService();
            announcementServiceProxy.ConnectionGroupName = AnnouncementServiceConnectionGroupName;

            IKConfig.OnConfigurationChanged += IKConfig_OnConfigurationChanged;
            // Default STS URL until a configuration event supplies a non-empty one.
            vsSTSUrl = Bravinex.eHealthPlatform.IK.Properties.Settings.Default.IKLIB_EueZVSSTSUrl;
        }

        /// <summary>
        /// Metoda avtentikacije.
        /// </summary>
        /// <param name="b64EncodedClientCert">Javni ključ clienta v base64.</param>
        /// <param name="pkCertificate">Potrdilo s profesionalne kartice</param>
        /// <param name="virCertifikata">Vir, v katerem se nahaja certifikat</param>
        /// <param name="institucija">Login institution</param>
        /// <returns></returns>
        public bool Authenticate(string b64EncodedClientCert, X509Certificate2 pkCertificate, S35VirCertifikata virCertifikata,
                                 Bravinex.eHealthPlatform.IK.Model.EHealthBase.Institucija institucija,
                                 Bravinex.eHealthPlatform.IK.Model.Application application, int applicationVersion)
        {
            try
            {
                // institucija must not be null: it is dereferenced here, and the outer catch would
                // then log out and rethrow. ParseUserRolesFromSamlAssertion later also requires a
                // non-empty IdBPI.
                Log.Info(string.Format("Sending authentication request for organization {0} to VS {1}", institucija.IdBPI, vsSTSUrl));

                // Install ZZZS PKI root certificates that are commonly missing
                if (pkCertificate != null && IKConfig.Konfiguracija.NamestiPKKorenskaPotrdila)
                {
                    Log.Debug("Checking ZZZS professional card root certificate");
                    // Root installation is only a best effort. Any failure here is logged and the
                    // login goes on with the chain as it is.
                    try
                    {
                        bool pkCertsChainRebuildNeeded = false;

                        if (DigSigHelper.NeedsZZZSCARootCertificates(pkCertificate))
                        {
                            pkCertsChainRebuildNeeded = DigSigHelper.InstallZZZSCARootCertificates(pkCertsChainRebuildNeeded);
                        }

                        if (DigSigHelper.NeedsPOSTArCARootCertificates(pkCertificate))
                        {
                            pkCertsChainRebuildNeeded = DigSigHelper.InstallPOSTArCARootCertificates(pkCertsChainRebuildNeeded);
                        }

                        if (DigSigHelper.NeedsRekonoQCCCRRootCertificates(pkCertificate))
                        {
                            pkCertsChainRebuildNeeded = DigSigHelper.InstallRekonoQCCCRootCertificates(pkCertsChainRebuildNeeded);
                        }

                        if (DigSigHelper.NeedsRekonoCARootCertificates(pkCertificate))
                        {
                            pkCertsChainRebuildNeeded = DigSigHelper.InstallRekonoCARootCertificates(pkCertsChainRebuildNeeded);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Unable to install ZZZS professional card root certificates: " + ex.Message);
                    }
                }

                X509Certificate2 clientCert;

                // A card certificate takes precedence. Otherwise the base64 value is decoded into
                // a certificate, which is then used only for TLS client authentication.
                if (pkCertificate != null)
                    clientCert = pkCertificate;
                else
                    clientCert = new X509Certificate2(Convert.FromBase64String(b64EncodedClientCert));

                var req = CreateAuthenticationRequest(vsSTSUrl, clientCert, application, applicationVersion, institucija);

                // One connection group per certificate serial number. For example, serial "0A1B"
                // gives "conn_0A1B", which Logout later closes by the same name.
                ConnectionGroupName = "conn_" + clientCert.SerialNumber;
                CookieContainer = new CookieContainer();
                req.ConnectionGroupName = ConnectionGroupName;
                req.CookieContainer = CookieContainer;

                // Only the idle time (4 hours = 14,400,000 ms), KeepAlive and the 180-second TCP
                // keep-alive are changed here. The other values are logged for diagnosis.
                if (req.ServicePoint != null)
                {
                    Uri vsSTSUri = new Uri(VarnostnaShema.vsSTSUrl);
                    Log.Debug("URI = " + vsSTSUri.AbsoluteUri);
                    ServicePoint existingServicePoint = ServicePointManager.FindServicePoint(vsSTSUri);
                    if (existingServicePoint != null)
                        Log.Debug("SP1.HC = " + existingServicePoint.GetHashCode());
                    Log.Debug("SP1.HC = " + req.ServicePoint.GetHashCode());
                    Log.Debug("SPM.MSPIT = " + ServicePointManager.MaxServicePointIdleTime);
                    Log.Debug("SP.MIT = " + req.ServicePoint.MaxIdleTime);
                    Log.Debug("SP.CLT = " + req.ServicePoint.ConnectionLeaseTimeout);
                    Log.Debug("REQ.KA = " + req.KeepAlive);
                    Log.Debug("SP.E1C = " + req.ServicePoint.Expect100Continue);
                    req.ServicePoint.MaxIdleTime = 4 * 60 * 60 * 1000; // 4 ure
                    req.KeepAlive = true;
                    req.ServicePoint.SetTcpKeepAlive(true, 180 * 1000, 180 * 1000);
                }

                // The envelope has to be written before GetResponse. Disposing the request stream
                // finishes the request body.
                XmlDocument xEnvelope = CreateSoapEnvelope(application, applicationVersion);
                using (Stream stream = req.GetRequestStream())
                {
                    xEnvelope.Save(stream);
                }

                XmlDocument samlToken = new XmlDocument();
                // A non-success HTTP status throws a WebException here, which the WebException
                // handler below parses for a SOAP fault.
                using (WebResponse serviceRes = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(serviceRes.GetResponseStream()))
                    {
                        samlToken.LoadXml(rd.ReadToEnd());
                    }
                }


                Log.Info("Received response from VS, verifying digital signature... ");

                // Parse response
                XmlNamespaceManager xmlNamespaceManager = PrepareNamespaceManager(samlToken);

                // A fault in a successful HTTP reply becomes a plain Exception carrying the fault
                // text. The outer catch then logs out and rethrows it.
                string fault = HandleFault(samlToken, xmlNamespaceManager);
                if (!string.IsNullOrEmpty(fault))
                {
                    throw new Exception(fault);
                }

                bool valid = false;

                XmlDocument samlTokenCopy = new XmlDocument();

                XmlNode samlTokenNode;
                // IH and IhServices sign and forward the RequestedSecurityToken element. Every
                // other application uses the whole RequestSecurityTokenResponseCollection. The
                // choice also decides which XPaths the signature helpers use later.
                switch (application)
                {
                    case Bravinex.eHealthPlatform.IK.Model.Application.IH:
                    case Bravinex.eHealthPlatform.IK.Model.Application.IhServices:
                        samlTokenNode = GetSamlTokenForIH(samlToken);
                        break;
                    default:
                        samlTokenNode = GetSamlToken(samlToken);
                        break;
                }

                // Verification works on an isolated copy loaded before the signature value in the
                // live node is overwritten further down. The copy also keeps verification
                // independent of the rest of the envelope.
                samlTokenCopy.LoadXml(samlTokenNode.OuterXml);

                // Preveri s potrdilom VS STS 2024.
                if (!valid && vsSTSCert2024 != null)
                {
                    // Certificates are tried newest first, 2024 then 2020 then the oldest, each
                    // only while nothing has verified yet and only when loaded. For production the
                    // 2024 slot is null, so the first attempt uses the 2020 certificate.
                    valid = SignatureVerification.VerifyXmlSignature(samlTokenCopy, vsSTSCert2024, xmlNamespaceManager);
                    Log.Debug(string.Format("Preverjanje SAML žetona s STS potrdilom ({0}) je {1}.", vsSTSCert2024.Subject, valid ? "uspelo" : "spodletelo"));
                }

                // Preveri s potrdilom VS STS 2020.
                if (!valid && vsSTSCert2020 != null)
                {
                    valid = SignatureVerification.VerifyXmlSignature(samlTokenCopy, vsSTSCert2020, xmlNamespaceManager);
                    Log.Debug(string.Format("Preverjanje SAML žetona s STS potrdilom ({0}) je {1}.", vsSTSCert2020.Subject, valid ? "uspelo" : "spodletelo"));
                }

                // Preveri s starim VS STS potrdilom.
                if (!valid && vsSTSCert != null)
                {
                    valid = SignatureVerification.VerifyXmlSignature(samlTokenCopy, vsSTSCert, xmlNamespaceManager);
                    Log.Debug(string.Format("Preverjanje SAML žetona s STS potrdilom ({0}) je {1}.", vsSTSCert.Subject, valid ? "uspelo" : "spodletelo"));
                }

                // Preveri še s potrdilom strežnika.
                if (!valid && req.ServicePoint != null)
                {
                    // As a last attempt the signature is checked against the TLS certificate the
                    // service point received from the server, when there is one.
                    X509Certificate serverCert = req.ServicePoint.Certificate;
                    if (serverCert != null)
                    {
                        valid = SignatureVerification.VerifyXmlSignature(samlTokenCopy, new X509Certificate2(serverCert), xmlNamespaceManager);
                        Log.Debug(string.Format("Preverjanje SAML žetona s strežniškim potrdilom ({0}) je {1}.", serverCert.Subject, valid ? "uspelo" : "spodletelo"));
                    }
                }

                Log.Info(string.Format("SAML token digital signature is {0}.", valid ? "valid" : "NOT valid"));

                // No candidate verified the signature. The outer catch logs the session out and
                // rethrows this exception.
                if (!valid)
                {
                    Log.Error("SAML token digital signature could not be verified.");
                    throw new SplosnaIzjema("Notranja napaka pri preverjanju podpisa varnostnega žetona.");
                }

                // Set authentication context properties
                B64EncodedClientCert = b64EncodedClientCert;
                // The session context is stored only after the signature is verified.
                // clientCertificate takes the card certificate, or null, in which case
                // GetClientCertificate later looks it up from the base64 value.
                this.institucija = institucija;
                this.clientCertificate = pkCertificate;
                this.application = application;
                this.applicationVersion = applicationVersion;
                this.virCertifikata = virCertifikata;

                // Extract information from SAML token
                XmlDocument samlAssertion = ExtractSamlAssertionNode(samlToken, xmlNamespaceManager);
                // The order matters. ParseUserRolesFromSamlAssertion throws on an unknown
                // attribute version or when the login institution has no roles, before IDsBPI and
                // the expiry are set, and the outer catch then clears the partial state through
                // Logout.
                userIdBPI = ParseUserBPIFromSamlAssertion(samlAssertion, xmlNamespaceManager);
                userId = ParseUserIDFromSamlAssertion(samlAssertion, xmlNamespaceManager);
                userName = ParseUserNameFromSamlAssertion(samlAssertion, xmlNamespaceManager);
                userRoles = ParseUserRolesFromSamlAssertion(samlAssertion, xmlNamespaceManager, institucija);
                IDsBPI = ParseUserInstitutionsIdBPISamlAssertion(samlAssertion, xmlNamespaceManager);
                // Read from the full response, not from the extracted assertion, because its XPath
                // starts at the SOAP envelope.
                tokenExpirationDate = ParseExpirationDateFromSamlToken(samlToken, xmlNamespaceManager);

                // Without subscribers the signature helpers are not called, so the token node is
                // left unchanged.
                if (OnAuthenticated != null)
                {
                    if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH || application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                    {
                        // The signature value must be read before RemoveSignatureValueIH, which
                        // overwrites it with the "@SignatureValue" placeholder. The log line then
                        // strips that placeholder.
                        System.Security.SecureString signatureValue = SecureStringHelper.ToSecureString(GetSignatureValueFromSamlTokenIH(samlTokenNode, xmlNamespaceManager));
                        string samlTokenWOSig = RemoveSignatureValueIH(samlTokenNode, xmlNamespaceManager);
                        Log.Debug(string.Format("SAML token: {0}", samlTokenWOSig.Replace("@SignatureValue", "")));
                        // For IH applications the fourth and fifth arguments are the user Id and
                        // the user IdBPI taken from the token.
                        OnAuthenticated(this.application, signatureValue, samlTokenWOSig, userId, userIdBPI, this.institucija.Naziv, ConnectionGroupName);
                    }
                    else
                    {
                        System.Security.SecureString signatureValue = SecureStringHelper.ToSecureString(GetSignatureValueFromSamlToken(samlTokenNode, xmlNamespaceManager));
                        string samlTokenWOSig = RemoveSignatureValue(samlTokenNode, xmlNamespaceManager);
                        Log.Debug(string.Format("SAML token (without signature): {0}", samlTokenWOSig.Replace("@SignatureValue", "")));
                        // For other applications the fourth and fifth arguments are the user IdBPI
                        // and the login institution's IdBPI.
                        OnAuthenticated(this.application, signatureValue, samlTokenWOSig, userIdBPI, this.institucija.IdBPI, this.institucija.Naziv,
                                ConnectionGroupName);
                    }
                }

                // Preverimo še uporabniške vloge in vrnemo True/False
                bool rolesValid = userRoles != null && userRoles.Count > 0;

                // On an empty role list the session is cleared and false is returned instead of
                // throwing. A failure during that cleanup is only logged.
                if (!rolesValid)
                {
                    try
                    {
                        // Počistimo!
                        B64EncodedClientCert = null;
                        clientCertificate = null;
                        Logout();
                    }
                    catch (Exception logoutEx)
                    {
                        Log.Warn("Napaka!", logoutEx);

                    }
                }

                return rolesValid;
            }
            catch (WebException ex)
            {
                // Reads the error body of a failed HTTP call. A SOAP fault in it becomes a
                // SplosnaIzjema coded "VS_AuthenticateError" that wraps the WebException. Without
                // a fault, the bare throw rethrows the WebException.
                try
                {
                    // Get error response from VS
                    ex.LogExceptionDetails(Log);
                    // Response is null when no HTTP reply arrived, for example on a connection
                    // failure. Then the WebException is rethrown unchanged.
                    using (WebResponse serviceRes = ex.Response)
                    {
                        if (serviceRes != null)
                        {
                            using (Stream errStream = serviceRes.GetResponseStream())
                            {
                                using (StreamReader rd = new StreamReader(errStream))
                                {
                                    var doc = rd.ReadToEnd();
                                    XmlDocument xResult = new XmlDocument();
                                    xResult.LoadXml(doc);

                                    XmlNamespaceManager xmlNamespaceManager = PrepareNamespaceManager(xResult);

                                    string fault = HandleFault(xResult, xmlNamespaceManager);
                                    if (!string.IsNullOrEmpty(fault))
                                    {
                                        // Thrown inside the try, so the catch below still clears
                                        // the session before it passes this exception on.
                                        throw new SplosnaIzjema("Napaka ob prijavi: " + fault, ex, "VS_AuthenticateError");
                                    }
                                }
                            }
                        }

                    }

                    // Nadaljuj z izvornim error flow-om
                    throw;
                }
                catch (Exception)
                {
                    // Every exception from the WebException handling clears the certificate values
                    // and logs out, then rethrows. A body that is not XML therefore surfaces as
                    // the parser's exception.
                    try
                    {
                        // Počistimo!
                        B64EncodedClientCert = null;
                        clientCertificate = null;
                        Logout();
                    }
                    catch (Exception logoutEx)
                    {
                        Log.Warn("Napaka!", logoutEx);

                    }
                    throw;
                }
            }
            catch (Exception ex)
            {
                // Any other failure, including a missing fault-free token, a bad signature, role
                // errors or a throwing OnAuthenticated handler, clears the session the same way
                // and rethrows the original exception.
                ex.LogExceptionDetails();

                try
                {
                    // Počistimo!
                    B64EncodedClientCert = null;
                    clientCertificate = null;
                    Logout();
                }
                catch (Exception logoutEx)
                {
                    Log.Warn("Napaka!", logoutEx);

                }
                throw;
            }
        }

        public bool Ping()
        {
            try
            {
                // The 1.2 suffix is replaced first. Replacing the shorter segment first would turn
                // ".../PicketLinkSTS12" into ".../vsAdmin12". Both replacements ignore case.
                var pingUrl = vsSTSUrl;
                pingUrl = Regex.Replace(pingUrl, @"/PicketLinkSTS12", "/vsAdmin", RegexOptions.IgnoreCase);
                pingUrl = Regex.Replace(pingUrl, @"/PicketLinkSTS", "/vsAdmin", RegexOptions.IgnoreCase);

                Log.Info(string.Format("Sending ping request to VS {0}", pingUrl));

                // With no certificate, application or institution, the request carries no client
                // certificate, AuthTokenVersion header or organization header.
                var req = CreateAuthenticationRequest(pingUrl, null, null, 0, null);

                // KeepAlive is off so the ping does not leave a pooled connection behind. A new
                // cookie container replaces the one from Authenticate.
                req.KeepAlive = false;
                CookieContainer = new CookieContainer();
                req.CookieContainer = CookieContainer;

                XmlDocument xEnvelope = CreatePingSoapEnvelope();
                using (Stream stream = req.GetRequestStream())
                {
                    xEnvelope.Save(stream);
                }

                XmlDocument pingResponse = new XmlDocument();
                using (WebResponse serviceRes = req.GetResponse())
                {
                    using (StreamReader rd = new StreamReader(serviceRes.GetResponseStream()))
                    {
                        pingResponse.LoadXml(rd.ReadToEnd());
                    }
                }


                Log.Info("Received response from VS... ");

                // Parse response
                XmlNamespaceManager xmlNamespaceManager = PrepareNamespaceManager(pingResponse);

                string fault = HandleFault(pingResponse, xmlNamespaceManager);
                if (!string.IsNullOrEmpty(fault))
                {
                    throw new Exception(fault);
                }

                // Test if there's a result
                var resultNodes = pingResponse.SelectNodes("//ns2:pingResponse/return", xmlNamespaceManager);
                // Exactly one return element is required. Zero or several is reported as a parse
                // error, not as false.
                if (resultNodes.Count > 0 && resultNodes.Count < 2)
                {
                    // The ping succeeds only when the single return element's text equals the
                    // fixed expected value. Any other text returns false without throwing.
                    return ((XmlElement)resultNodes[0]).InnerText == "2";
                }
                else
                {
                    throw new Exception("Ping failed: response parse error");
                }
            }
            catch (Exception e)
            {
                // Logs only the message and rethrows the original exception, so callers see faults
                // and WebExceptions as they were raised.
                Log.Error(e.Message);
                throw;
            }
        }

        private string RemoveSignatureValue(XmlNode samlTokenNode, XmlNamespaceManager xmlNamespaceManager)
        {
            // The XPath is relative to the RequestSecurityTokenResponseCollection node returned by
            // GetSamlToken, so it only works for that node.
            XmlNode signatureValueNode = samlTokenNode.SelectSingleNode("wst:RequestSecurityTokenResponse/wst:RequestedSecurityToken/saml:Assertion/dsig:Signature/dsig:SignatureValue",
                xmlNamespaceManager);

            if (signatureValueNode == null)
            {
                Log.Error("Could not find SAML token signature.");
                throw new SplosnaIzjema("Notranja napaka pri preverjanju podpisa varnostnega žetona.");
            }

            // This changes the live node inside the response document. Any later read of the
            // signature from this node returns the placeholder, so GetSignatureValueFromSamlToken
            // has to run first.
            signatureValueNode.InnerText = "@SignatureValue";

            return samlTokenNode.OuterXml;
        }

        /// <summary>
        /// Unlike the IH variant, this one also rejects a signature value that is empty or only
        /// whitespace.
        /// </summary>
        private string GetSignatureValueFromSamlToken(XmlNode samlTokenNode, XmlNamespaceManager xmlNamespaceManager)
        {
            XmlNode signatureValueNode = samlTokenNode.SelectSingleNode("wst:RequestSecurityTokenResponse/wst:RequestedSecurityToken/saml:Assertion/dsig:Signature/dsig:SignatureValue",
                xmlNamespaceManager);

            if (signatureValueNode == null || String.IsNullOrWhiteSpace(signatureValueNode.InnerText))
            {
                Log.Error("Could not find SAML token signature.");
                throw new SplosnaIzjema("Notranja napaka pri preverjanju podpisa varnostnega žetona.");
            }

            return signatureValueNode.InnerText;
        }

        /// <summary>
        /// Extracts SAML token expiration date from EUEZ VS SAML token.
        /// </summary>
        /// <param name="samlToken"></param>
        /// <param name="xmlNamespaceManager"></param>
        /// <returns></returns>
        private DateTime ParseExpirationDateFromSamlToken(XmlDocument samlToken, XmlNamespaceManager xmlNamespaceManager)
        {
            // Reads the NotOnOrAfter attribute of the assertion's Conditions. A missing attribute
            // or an unparsable value throws, and Authenticate turns that into a logout.
            XmlNode notOnOrAfterNode = samlToken.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/wst:RequestSecurityTokenResponseCollection/wst:RequestSecurityTokenResponse/wst:RequestedSecurityToken/saml:Assertion/saml:Conditions/@NotOnOrAfter",
                xmlNamespaceManager);

            if (notOnOrAfterNode == null)
            {
                throw new Exception("Cannot find expiration node in the SAML token.");
            }

            DateTime expirationDate;
            // TryParse uses the current culture and converts a value marked as UTC to local time.
            // That matches the DateTime.Now comparison in IsSamlTokenValid.
            if (!DateTime.TryParse(notOnOrAfterNode.InnerText, out expirationDate))
            {
                throw new Exception("Unable to parse expiration date in the SAML token.");
            }

            Log.Info(string.Format("Expiration date in SAML assertion: {0}", expirationDate));
            return expirationDate;
        }

        /// <summary>
        /// Resolves the certificate in two cached steps. First the base64 value, fetched remotely
        /// when it is missing and remote work is on. Then the certificate object, built from that
        /// value or found in the local store. A failure at the first step throws "UserNotLoggedIn".
        /// </summary>
        public X509Certificate2 GetClientCertificate()
        {
            if (String.IsNullOrEmpty(B64EncodedClientCert))
            {
                // Only IH, IPPO_Delavnice and IhServices have a remote proxy. CPACS throws
                // NotImplementedException, and any other application falls through to the
                // not-logged-in check.
                if (IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
                {
                    if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                    {
                        IIHAdapterService ihService = null;
                        IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                        B64EncodedClientCert = operationsProxy.GetClientCertificatePublicKey();
                    }
                    else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                    {
                        IIPPO_DelavniceService ippodService = null;
                        IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                        B64EncodedClientCert = operationsProxy.GetClientCertificatePublicKey();
                    }
                    else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                    {
                        IIHServicesService ihsService = null;
                        IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                        B64EncodedClientCert = operationsProxy.GetClientCertificatePublicKey();
                    }
                    else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                    {
                        throw new NotImplementedException("Not implemented for CPACS application.");
                    }
                }

                if (String.IsNullOrEmpty(B64EncodedClientCert))
                {
                    throw new SplosnaIzjema("Za izvedbo zahtevane operacije je potrebno izvesti prijavo.", "UserNotLoggedIn",String.Empty);
                }
            }

            // The remote branch builds the certificate straight from the base64 value and never
            // looks in the local store. The local branch requires an installed certificate with a
            // private key, through FindCert.
            if (clientCertificate == null)
            {
                if (IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
                {
                    // Pri oddaljenem delu ne uporabljamo potrdil, nameščenih v lokalni shrambi potrdil.
                    clientCertificate = new X509Certificate2(Convert.FromBase64String(B64EncodedClientCert));
                }
                else
                {
                    clientCertificate = FindCert(B64EncodedClientCert);
                }
            }

            return clientCertificate;
        }

        public CookieContainer GetCookieContainer()
        {
            return CookieContainer;
        }

        /// <summary>
        /// Returns the institution stored at login. When it is null and the code runs remotely with
        /// remote work enabled, it asks the application's operations proxy once and caches a
        /// non-null answer.
        /// </summary>
        public Bravinex.eHealthPlatform.IK.Model.EHealthBase.Institucija VrniInstitucijo()
        {
            if (institucija == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    // The null local only supplies the service type that picks which operations
                    // proxy GetOperationsProxy returns. The other remote accessors follow the same
                    // pattern.
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    institucija = operationsProxy.VrniInstitucijo();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    institucija = operationsProxy.VrniInstitucijo();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    institucija = operationsProxy.VrniInstitucijo();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }
            return institucija;
        }

        /// <summary>
        /// Same lazy remote fetch as VrniInstitucijo. An empty string from parsing counts as known,
        /// so only null triggers the remote call.
        /// </summary>
        public string VrniIdBPI()
        {
            if (userIdBPI == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    userIdBPI = operationsProxy.VrniIdBPI();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    userIdBPI = operationsProxy.VrniIdBPI();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    userIdBPI = operationsProxy.VrniIdBPI();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }
            return userIdBPI;
        }

        /// <summary>
        /// Same lazy remote fetch, keyed on userId being null. Logout sets it back to null.
        /// </summary>
        public string VrniId()
        {
            if (userId == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    userId = operationsProxy.VrniId();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    userId = operationsProxy.VrniId();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    userId = operationsProxy.VrniId();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }
            return userId;
        }

        /// <summary>
        /// Prefers the BPI identifier and falls back to the user Id when it is null or empty. For
        /// example, IdBPI "" with Id "U1" returns "U1".
        /// </summary>
        public string VrniVSId()
        {
            String vsId = VrniIdBPI();
            if (String.IsNullOrEmpty(vsId))
            {
                vsId = VrniId();
            }
            return vsId;
        }

        /// <summary>
        /// Same lazy remote fetch, keyed on userName being null.
        /// </summary>
        public string VrniNaziv()
        {
            if (userName == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    userName = operationsProxy.VrniNaziv();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    userName = operationsProxy.VrniNaziv();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    userName = operationsProxy.VrniNaziv();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }
            return userName;
        }

        /// <summary>
        /// Uses farmacevtSet rather than the value, so a known false is not fetched again. Logout
        /// and every role parse clear the flag.
        /// </summary>
        public bool IsFarmacevt()
        {
            if (!farmacevtSet && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    Farmacevt = operationsProxy.IsFarmacevt();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    Farmacevt = operationsProxy.IsFarmacevt();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    Farmacevt = operationsProxy.IsFarmacevt();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }

            return Farmacevt;
        }

        /// <summary>
        /// Same as IsFarmacevt, keyed on sestraAdministratorSet.
        /// </summary>
        public bool IsSestraAdministrator()
        {
            if (!sestraAdministratorSet && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    SestraAdministrator = operationsProxy.IsSestraAdministrator();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    SestraAdministrator = operationsProxy.IsSestraAdministrator();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    SestraAdministrator = operationsProxy.IsSestraAdministrator();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }
            return SestraAdministrator;
        }

        /// <summary>
        /// Returns the roles for the login institution only. The list is shared, not copied, and
        /// Logout clears and drops it.
        /// </summary>
        public List<string> GetUserRoles()
        {
            if (userRoles == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    userRoles = operationsProxy.VrniVloge();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    userRoles = operationsProxy.VrniVloge();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    userRoles = operationsProxy.VrniVloge();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }

            return userRoles;
        }

        /// <summary>
        /// The stored value is cast back from nullable. When it is still null after the optional
        /// remote fetch, WindowsStore is returned.
        /// </summary>
        public S35VirCertifikata VrniVirCertifikata()
        {
            if (virCertifikata == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    virCertifikata = operationsProxy.VrniVirCertifikata();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    virCertifikata = operationsProxy.VrniVirCertifikata();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    virCertifikata = operationsProxy.VrniVirCertifikata();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }

            return virCertifikata ?? S35VirCertifikata.WindowsStore;
        }

        /// <summary>
        /// Returns DateTime.MinValue when there is no token and no remote value could be fetched.
        /// </summary>
        public DateTime GetTokenExpirationDate()
        {
            if (tokenExpirationDate == DateTime.MinValue && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    tokenExpirationDate = operationsProxy.GetTokenExpirationDate();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    tokenExpirationDate = operationsProxy.GetTokenExpirationDate();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    tokenExpirationDate = operationsProxy.GetTokenExpirationDate();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }
            }

            return tokenExpirationDate;
        }

        /// <summary>
        /// odjava uporabnika
        /// </summary>
        public bool Logout()
        {
            // Clears every session field and the role flags, closes this session's connection
            // group and raises OnAuthenticated with nulls. It always returns true. It also runs
            // during failed logins and from the finalizer, so it has to cope with a session that
            // was never completed.
            B64EncodedClientCert = null;
            // clientCertificate may be the card certificate passed into Authenticate, so that same
            // object is handed to DisposeCertificate here.
            DigSigHelper.DisposeCertificate(clientCertificate);
            this.clientCertificate = null;
            this.institucija = null;
            // WindowsStore, not null, is stored, so VrniVirCertifikata no longer fetches remotely
            // after a logout.
            virCertifikata = S35VirCertifikata.WindowsStore;

            // Clear empties the list object, so a caller still holding the list from GetUserRoles
            // sees it become empty.
            if (userRoles != null)
            {
                userRoles.Clear();
                userRoles = null;
            }
            userIdBPI = null;
            userId = null;
            userName = null;
            IDsBPI = null;
            tokenExpirationDate = DateTime.MinValue;

            // Looks up the service point for the current static STS URL. If configuration changed
            // the URL since login, this may be a different service point from the one used for the
            // request.
            ServicePoint servicePoint = ServicePointManager.FindServicePoint(new Uri(vsSTSUrl));
            if (servicePoint != null)
            {
                servicePoint.CloseConnectionGroup(ConnectionGroupName);
                // ReleaseAllConnectionGroups is not public, so it is called through reflection. If
                // it cannot be found or fails, the error is logged and logout goes on.
                try 
                {
                    (servicePoint.GetType().GetMethod("ReleaseAllConnectionGroups", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)).Invoke(servicePoint, null);
                }
                catch (Exception e)
                {
                    Log.Error("Service point ReleaseAllConnectionGroups() call failed!", e);
                }
            }

            // The group name is cleared only after CloseConnectionGroup has used it.
            ConnectionGroupName = null;
            CookieContainer = null;
            // Each property assignment sets its Set flag, so the flag is cleared on the next line.
            // Without that, a later remote lookup would be skipped and return false.
            Farmacevt = false;
            farmacevtSet = false;
            SestraAdministrator = false;
            sestraAdministratorSet = false;

            // Handlers receive the application with every other argument null.
            if (OnAuthenticated != null)
            {
                OnAuthenticated(application, null, null, null, null, null, null);
            }

            return true;
        }


        /// <summary>
        /// metoda ki preveri, če je trenutni uporabnik avtoriziran za podano operacijo
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public bool IsAuthorized(string permission)
        {
            // Exact, case-sensitive match against the login institution's roles. No roles, or not
            // logged in, gives false.
            var roles = GetUserRoles();
            if (roles == null) return false;
            return roles.Contains(permission);
        }

        /// <summary>
        /// metoda ki preveri, če je uporabnik avtoriziran za podano institucijo
        /// </summary>
        /// <param name="idBPI"></param>
        /// <returns></returns>
        public bool HasInstitutionAuthorization(string idBPI)
        {
            // Under remote work the known applications always ask the proxy and cache nothing.
            // CPACS throws, and other applications fall back to the local list.
            if (IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    return operationsProxy.HasInstitutionAuthorization(idBPI);
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    return operationsProxy.HasInstitutionAuthorization(idBPI);
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    return operationsProxy.HasInstitutionAuthorization(idBPI);
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }

            }
            // Checks the institutions collected from every role value in the token, not only the
            // login institution. A null list gives false.
            return IDsBPI != null && IDsBPI.Contains(idBPI);
        }

        public bool IsSamlTokenValid(int bufferSeconds = 60)
        {
            // The same cached remote fetch as GetTokenExpirationDate, done here so the check works
            // in a remote session that never ran Authenticate.
            if (tokenExpirationDate == DateTime.MinValue && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote())
            {
                if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
                {
                    IIHAdapterService ihService = null;
                    IOperationsIH operationsProxy = OperationsFactory.GetOperationsProxy(this, ihService);
                    tokenExpirationDate = operationsProxy.GetTokenExpirationDate();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
                {
                    IIPPO_DelavniceService ippodService = null;
                    IOperationsIPPO_Delavnice operationsProxy = OperationsFactory.GetOperationsProxy(this, ippodService);
                    tokenExpirationDate = operationsProxy.GetTokenExpirationDate();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
                {
                    IIHServicesService ihsService = null;
                    IOperationsIHServices operationsProxy = OperationsFactory.GetOperationsProxy(this, ihsService);
                    tokenExpirationDate = operationsProxy.GetTokenExpirationDate();
                }
                else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
                {
                    throw new NotImplementedException("Not implemented for CPACS application.");
                }

            }

            // The token counts as valid while now plus the buffer is no later than expiry. For
            // example, expiry 12:00:00 with the default 60 gives true up to 11:59:00 inclusive.
            // With no token (DateTime.MinValue) it is false.
            return DateTime.Now.AddSeconds(bufferSeconds) <= tokenExpirationDate;
        }

        #region Announcements service

        /// <summary>
        /// Vrne seznam vseh sporočil za trenutnega uporabnika VS.
        /// </summary>
        /// <param name="b64EncodedCertPublicKey"></param>
        /// <returns></returns>
        public List<VSMessage> GetUserMessages(string b64EncodedCertPublicKey, Bravinex.eHealthPlatform.IK.Model.Application application, 
            int applicationVersion)
        {
            // Ta metoda ne deluje za nov euEZ VS.
            if (IsNewEuezVs())
            {
                // Returns null instead of an empty list, so callers must handle null.
                return null;
            }
            
            try 
            {
                // The announcements service identifies the user by the certificate bytes and is
                // scoped to the service-provider address of this application and environment. When
                // the URL matches no list, that address is empty.
                var messages = announcementServiceProxy.GetAnnouncements(Convert.FromBase64String(b64EncodedCertPublicKey),
                    GetServiceProviderAddress(application, applicationVersion));

                // A null reply from the service is passed on as null. Each announcement is mapped
                // to a VSMessage, and its body bytes are decoded to HTML.
                if (messages != null)
                    return 
                        messages.Select(message => new VSMessage
                            { 
                                Id = message.announcementId,
                                RequireSignature = message.sigRequired,
                                ValidFrom = message.validFrom,
                                ValidFromSpecified = message.validFromSpecified,
                                ValidTo = message.validTo,
                                ValidToSpecified = message.validToSpecified,
                                HTML = GetHTML(message.announcement1)
                            }).ToList();
                else 
                    return null;
            }
            catch (SoapException se)
            {
                Log.Error("Error retrieving list of announcements for user: " + se.Message);
                // Two known fault messages are matched exactly, case included, and turned into
                // specific SplosnaIzjema texts. Any other SOAP fault gets the generic text.
                if (se.Message == "User does not exist")
                {
                    throw new SplosnaIzjema("Napaka ob pridobivanju novih sporočil za uporabnika. Uporabnik s tem certifikatom ne obstaja.");
                }
                else if (se.Message == "User certificate unknown CA")
				{
                    throw new SplosnaIzjema("Napaka ob pridobivanju novih sporočil za uporabnika. Neznan izdajatelj certifikata.");
				}
                else
                {
                    throw new SplosnaIzjema("Napaka ob pridobivanju novih sporočil za uporabnika.");
                }

            }
            catch (Exception e)
            {
                // Non-SOAP failures are logged and rethrown unchanged. The SplosnaIzjema thrown
                // from the SoapException handler above does not pass through here.
                Log.Error("Error retrieving list of announcements for user: " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Vrne HTML vsebino sporočila.
        /// </summary>
        /// <param name="announcement"></param>
        /// <returns></returns>
        private string GetHTML(byte[] announcement) 
        {
            // Decodes the bytes as UTF-8. Encoding.GetString throws ArgumentNullException when the
            // announcement body is null.
            return Encoding.UTF8.GetString(announcement);
        }

        /// <summary>
        /// Odda podpisano sporočilo v arhiv.
        /// </summary>
        /// <param name="b64EncodedCertPublicKey"></param>
        /// <param name="message"></param>
        public void SubmitSignedMessage(string b64EncodedCertPublicKey, VSMessage message) 
        {
            try
            {
                // A missing signature ends the call without sending anything only when
                // RequiredSpecified is true and Required is false. With RequiredSpecified false it
                // throws even if Required is false.
                if (String.IsNullOrEmpty(message.Signature))
                {
                    // Brez podpisa je dovoljeno nadaljevati le, če je sporočilo izrecno označeno kot neobvezno.
                    if (!message.RequiredSpecified || message.Required)
                    {
                        Log.Error("Empty signature supplied to user message submit method.");
                        throw new Exception("Napaka pri podpisovanju izjave (podpis je prazen).");
                    }

                    Log.Warn("Signature for non-required message not supplied. Skipping.");
                    return;
                }

                // The signature text is sent as UTF-8 bytes with the message Id as a string. The
                // service reports through out parameters whether it updated the history and
                // whether the signature was valid.
                announcementServiceProxy.SubmitSignedAnnouncement(Convert.FromBase64String(b64EncodedCertPublicKey), message.Id.ToString(),
                    Encoding.UTF8.GetBytes(message.Signature), out bool isSignatureValid, out bool historyUpdated);

                // Only a history update combined with an invalid signature is an error. Any other
                // combination returns normally.
                if (historyUpdated && !isSignatureValid)
                {
                    throw new SplosnaIzjema("Neznana napaka pri oddaji podpisanega dokumenta.");
                }
            }
            catch (Exception e)
            {
                // Every failure, including the ones thrown above, is logged with the message Id
                // and rethrown unchanged.
                Log.Error("Error while submitting user message signature for message " + message.Id.ToString() + ": " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// Zapre vse povezave, nastale ob komunikaciji z VS-om (Announcements service).
        /// </summary>
        /// <param name="b64EncodedCertPublicKey"></param>
        public void CloseUserMessagesConnections(string b64EncodedCertPublicKey) 
        {
            // Closes only the announcements connection group on the service point of the proxy's
            // current URL, then releases idle groups through reflection as Logout does.
            var uri = new Uri(announcementServiceProxy.Url);
            ServicePoint existingServicePoint = ServicePointManager.FindServicePoint(uri);
            if (existingServicePoint != null)
            {
                Log.Info("Announcements URI = " + uri.AbsoluteUri);
                Log.Info("Announcements SP1 = " + existingServicePoint.GetHashCode());
                existingServicePoint.CloseConnectionGroup(announcementServiceProxy.ConnectionGroupName);
                try
                {
                    (existingServicePoint.GetType().GetMethod("ReleaseAllConnectionGroups", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)).Invoke(existingServicePoint, null);
                }
                catch (Exception e)
                {
                    Log.Error("Service point ReleaseAllConnectionGroups() call failed!", e);
                }
            }
        }
        #endregion

        internal XmlNode GetSamlToken(XmlDocument samlToken)
        {
            XmlNamespaceManager xmlNamespaceManager = PrepareNamespaceManager(samlToken);
            // Returns the node that RemoveSignatureValue and GetSignatureValueFromSamlToken
            // address with their relative XPaths. It builds its own namespace manager, which
            // depends on the current endpoint's SOAP version.
            XmlNode res = samlToken.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/wst:RequestSecurityTokenResponseCollection",
                                                     xmlNamespaceManager);
            if (res == null)
            {
                throw new Exception("Cannot find SAML assertion in VS response.");
            }

            return res;
        }

        private X509Certificate2 FindCert(string b64encodedString)
        {
            // An empty value means no login, and throws before the certificate store is searched.
            if (string.IsNullOrEmpty(b64encodedString))
            {
                throw new SplosnaIzjema("Za izvedbo zahtevane operacije je potrebno izvesti prijavo.");
            }

            X509Certificate2 result = DigSigHelper.FindCertificate(b64encodedString);
            // A certificate that is missing or has no usable private key is passed to
            // DisposeCertificate and the error is rethrown. Only a usable certificate leaves this
            // method, and the caller then holds it.
            try 
            {
                if (result == null)
                {
                    throw new SplosnaIzjema("Certifikat, naveden ob prijavi, ni nameščen na sistemu.");
                }

                if (!DigSigHelper.HasPrivateKey(result, true))
                {
                    throw new SplosnaIzjema("Certifikat nima nameščenega zasebnega ključa ali zasebnega ključa ni bilo možno najti.");
                }
            }
            catch (Exception)
            {
                // Certifikat je treba zapreti.
                DigSigHelper.DisposeCertificate(result);
                throw;
            }

            return result;
        }

        private XmlDocument ExtractSamlAssertionNode(
            XmlDocument xResult,
            XmlNamespaceManager xmlNamespaceManager)
        {
            // The assertion is copied into its own document so that the role, user and version
            // parsers can use XPaths that start at /saml:Assertion.
            XmlNode samlAssertion = xResult.SelectSingleNode(
                "/SOAP-ENV:Envelope/SOAP-ENV:Body/wst:RequestSecurityTokenResponseCollection/wst:RequestSecurityTokenResponse/wst:RequestedSecurityToken/saml:Assertion",
                xmlNamespaceManager);

            if (samlAssertion == null)
            {
                throw new Exception("Cannot find SAML assertion in VS response.");
            }

            
            XmlDocument samlToken = new XmlDocument();
            samlToken.LoadXml(samlAssertion.OuterXml);

            return samlToken;
        }

        private string HandleFault(
            XmlDocument xResult,
            XmlNamespaceManager xmlNamespaceManager)
        {
            // The SOAP-ENV prefix follows IsSoap12Endpoint, so a reply in the other SOAP version
            // is not recognised as a fault. Returns null when there is no Fault element.
            var fault = xResult.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/SOAP-ENV:Fault", xmlNamespaceManager);
            if (fault != null)
            {
                // Looks for an unqualified faultstring child. When there is none, the text of the
                // whole Fault element is returned, so a non-empty fault always gives a non-empty
                // string.
                var faultString = fault.SelectSingleNode("faultstring");
                return faultString == null ? fault.InnerText : faultString.InnerText;
            }
            return null;
        }

        private static void IKConfig_OnConfigurationChanged(Bravinex.eHealthPlatform.IK.Konfiguracija.Konfiguracija konfiguracija)
        {
            Log.Debug("Configuring VS...");
            // A null configuration changes nothing. An empty URL keeps the previous one, and the
            // certificates are still chosen again from whichever URL is current.
            if (konfiguracija != null)
            {
                string newVSSTSUrl = konfiguracija.UrlVarnostnaShema;
                if (!string.IsNullOrEmpty(newVSSTSUrl))
                {
                    Log.Info("Setting VS URL to: " + newVSSTSUrl);
                    // The static URL is switched first, because SetupAnnouncementServiceUrl
                    // derives the announcements address from it.
                    vsSTSUrl = newVSSTSUrl;
                    SetupAnnouncementServiceUrl(konfiguracija);
                }

                // Ali naloži nov certifikat
                if (ProductionUrls.Any(s => vsSTSUrl.ToLower().Contains(s)))
                {
                    // euez.ezdrav.si, storitve.ezdrav.si
                    vsSTSCert = new X509Certificate2(Bravinex.eHealthPlatform.IK.Properties.Resources.vs_cs_ezdrav_si);
                    // Production loads the oldest and the 2020 certificates and leaves the 2024
                    // slot empty, while test loads all three. Any other host clears all three, so
                    // only the server certificate can verify the token.
                    vsSTSCert2020 = new X509Certificate2(Bravinex.eHealthPlatform.IK.Properties.Resources.vs_cs_ezdrav_si_2020);
                    vsSTSCert2024 = null;
                }
                else if (TestUrls.Any(s => vsSTSUrl.ToLower().Contains(s)))
                {
                    // euez-test.ezdrav.si, storitve-test.ezdrav.si
                    vsSTSCert = new X509Certificate2(Bravinex.eHealthPlatform.IK.Properties.Resources.vs_test_cs_ezdrav_si);
                    vsSTSCert2020 = new X509Certificate2(Bravinex.eHealthPlatform.IK.Properties.Resources.vs_test_cs_ezdrav_si_2020);
                    vsSTSCert2024 = new X509Certificate2(Bravinex.eHealthPlatform.IK.Properties.Resources.euez_test_cs_ezdrav_si_2024);
                }
                else
                {
                    vsSTSCert = null;
                    vsSTSCert2020 = null;
                    vsSTSCert2024 = null;
                }
            }
        }

        private static void SetupAnnouncementServiceUrl(Bravinex.eHealthPlatform.IK.Konfiguracija.Konfiguracija konfiguracija)
        {
            // The URL is built from the matched list entry, not from the host part of the STS URL.
            // When no list matches, the proxy takes the URL of its setting again.
            string productionAnnouncementSrv = ProductionUrls.FirstOrDefault(s => vsSTSUrl.ToLower().Contains(s));
            if (productionAnnouncementSrv != null)
            {
                // euez.ezdrav.si, storitve.ezdrav.si
                announcementServiceProxy.Url = string.Format("https://{0}/VS.webservices/services/announcements", productionAnnouncementSrv);
            }
            else
            {
                string testAnnouncementSrv = TestUrls.FirstOrDefault(s => vsSTSUrl.ToLower().Contains(s));
                if (testAnnouncementSrv != null)
                {
                    // euez-test.ezdrav.si, storitve-test.ezdrav.si
                    announcementServiceProxy.Url = string.Format("https://{0}/VS.webservices/services/announcements", testAnnouncementSrv);
                }
                else
                {
                    string developmentAnnouncementSrv = DevelopmentUrls.FirstOrDefault(s => vsSTSUrl.ToLower().Contains(s));
                    if (developmentAnnouncementSrv != null)
                    {
                        // euez-test.ezdrav.si, storitve-test.ezdrav.si
                        announcementServiceProxy.Url = string.Format("https://{0}/VS.webservices/services/announcements", developmentAnnouncementSrv);
                    }
                    else
                    {
                        // When no list matches, the proxy goes back to the URL from its setting.
                        announcementServiceProxy.Url = Bravinex.eHealthPlatform.IK.Properties.Settings.Default.IKLib_MessagesService_messagesService;
                    }
                }
            }

            Log.Info("Setting VS announcement URL to: " + announcementServiceProxy.Url);
        }

        private HttpWebRequest CreateAuthenticationRequest(
            string vsSTSUrl,
            X509Certificate2 clientCert,
            Bravinex.eHealthPlatform.IK.Model.Application? application, 
            int applicationVersion, 
            Bravinex.eHealthPlatform.IK.Model.EHealthBase.Institucija institucija)
        {
            // The parameter shadows the static field. The request goes to the parameter, while
            // IsSoap12Endpoint and IsNewEuezVs read the static field.
            HttpWebRequest samlRequest = (HttpWebRequest)WebRequest.Create(vsSTSUrl);

            // The user agent is "IK/" followed by this assembly's version.
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // The SOAP version decides the content type. SOAP 1.2 uses application/soap+xml, SOAP
            // 1.1 uses text/xml, and both carry the WS-Trust Issue action.
            if (!IsSoap12Endpoint())
            {
                samlRequest.ContentType = "text/xml;charset=utf-8;action=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512/RST/Issue\"";
            }
            else
            {
                samlRequest.ContentType = "application/soap+xml;charset=utf-8;action=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512/RST/Issue\"";
            }

            // euEZ VS has additional headers for authentication
            if (IsNewEuezVs())
            {
                // The extra headers are sent only to the new service. AuthTokenVersion is added
                // only when an application was given and a version is configured for it.
                if (application.HasValue)
                {
                    string authTokenVersion = GetAuthTokenVersion(application.Value, applicationVersion);
                    if (authTokenVersion != null)
                    {
                        samlRequest.Headers.Add("AuthTokenVersion", authTokenVersion);
                    }
                }

                // The login institution's BPI goes in a header, which is skipped for a missing
                // institution or an empty IdBPI.
                if (institucija != null && !String.IsNullOrEmpty(institucija.IdBPI))
                {
                    samlRequest.Headers.Add("X_ORG_REG_NUMBER", institucija.IdBPI);
                }
            }

            samlRequest.Accept = "text/xml";
            samlRequest.Method = "POST";
            samlRequest.UserAgent = string.Format("IK/{0}", version);
            
            // The certificate is used for TLS client authentication. Ping passes null and connects
            // without one.
            if (clientCert != null)
            {
                samlRequest.ClientCertificates.Add(clientCert);
            }
            
            return samlRequest;
        }

        private XmlDocument CreateSoapEnvelope(Bravinex.eHealthPlatform.IK.Model.Application application, int applicationVersion)
        {
            XmlDocument soapEnvelope = new XmlDocument();
            // Every call gets a fresh MessageID GUID. To is the static STS URL, and AppliesTo is
            // the service-provider address of the application and environment. The envelope
            // namespace follows IsSoap12Endpoint so that it matches the content type.
            soapEnvelope.LoadXml((IsSoap12Endpoint() ? "<soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\">\r\n"
                                                        : "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">\r\n") +
                                   "  <soap:Header>\r\n" +
                                   "    <Action xmlns=\"http://www.w3.org/2005/08/addressing\">http://docs.oasis-open.org/ws-sx/ws-trust/200512/RST/Issue</Action>\r\n" +
                                   "    <MessageID xmlns=\"http://www.w3.org/2005/08/addressing\">urn:uuid:" + Guid.NewGuid().ToString() + "</MessageID>\r\n" +
                                   "    <To xmlns=\"http://www.w3.org/2005/08/addressing\">" + vsSTSUrl + "</To>\r\n" +
                                   "    <ReplyTo xmlns=\"http://www.w3.org/2005/08/addressing\">\r\n" +
                                   "      <Address>http://www.w3.org/2005/08/addressing/anonymous</Address>\r\n" +
                                   "    </ReplyTo>\r\n" +
                                   "  </soap:Header>\r\n" +
                                   "  <soap:Body>\r\n" +
                                   "    <wst:RequestSecurityToken xmlns:wst=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">\r\n" +
                                   "      <wst:SecondaryParameters>\r\n" +
                                   "        <t:TokenType xmlns:t=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://docs.oasis-open.org/wss/oasis-wss-saml-token-profile-1.1#SAMLV2.0</t:TokenType>\r\n" +
                                   "        <t:KeyType xmlns:t=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">http://docs.oasis-open.org/ws-sx/ws-trust/200512/PublicKey</t:KeyType>\r\n" +
                                   "        <t:KeySize xmlns:t=\"http://docs.oasis-open.org/ws-sx/ws-trust/200512\">256</t:KeySize>\r\n" +
                                   "      </wst:SecondaryParameters>\r\n" +
                                   "      <wst:RequestType>http://docs.oasis-open.org/ws-sx/ws-trust/200512/Issue</wst:RequestType>\r\n" +
                                   "      <wsp:AppliesTo xmlns:wsp=\"http://schemas.xmlsoap.org/ws/2004/09/policy\">\r\n" +
                                   "        <wsa:EndpointReference xmlns:wsa=\"http://www.w3.org/2005/08/addressing\">\r\n" +
                                   "          <wsa:Address>" + GetServiceProviderAddress(application, applicationVersion) + "</wsa:Address>\r\n" +
                                   "        </wsa:EndpointReference>\r\n" +
                                   "      </wsp:AppliesTo>\r\n" +
                                   "      <wst:Renewing/>\r\n" +
                                   "    </wst:RequestSecurityToken>\r\n" +
                                   "  </soap:Body>\r\n" +
                                   "</soap:Envelope>\r\n");

            return soapEnvelope;
        }

        private XmlDocument CreatePingSoapEnvelope()
        {
            XmlDocument soapEnvelope = new XmlDocument();

            // The ping envelope is always SOAP 1.1 and sends a fixed value in the vs:ping body.
            soapEnvelope.LoadXml("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:vs=\"http://vs.mju.si/\">\r\n" +
                                                   "   <soap:Header />\r\n" +
                                                   "   <soap:Body>\r\n" +
                                                   "      <vs:ping>\r\n" +
                                                   "         <value>1</value>\r\n" +
                                                   "      </vs:ping>\r\n" +
                                                   "   </soap:Body>\r\n" +
                                                   "</soap:Envelope>\r\n");

            return soapEnvelope;
        }

        private static string GetServiceProviderAddress(Bravinex.eHealthPlatform.IK.Model.Application application, int applicationVersion)
        {
            var spAddress = String.Empty;

            // IhServices borrows IH's deployment entry, so both request a token for the same
            // service-provider address.
            Bravinex.eHealthPlatform.IK.Model.Application deploymentApplication = application;

            // IH services use the IH service provider address
            if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
            {
                deploymentApplication = Bravinex.eHealthPlatform.IK.Model.Application.IH;
            }
            
            // The STS URL is matched against the lists in order, and the first match picks the
            // environment key in IKConfig.Deployments. With no match the address stays
            // String.Empty.
            if (vsSTSUrl != null)
            {
                if (ProductionUrls.Any(s => vsSTSUrl.ToLower().Contains(s)))
                {
                    // euez.ezdrav.si, storitve.ezdrav.si
                    spAddress = IKConfig.Deployments[new AppEnvironment
                        {
                            Application = deploymentApplication,
                            Environment = Model.Environment.Production
                        }];
                }
                else if (TestUrls.Any(s => vsSTSUrl.ToLower().Contains(s)))
                {
                    // euez-test.ezdrav.si, storitve-test.ezdrav.si
                    spAddress = IKConfig.Deployments[new AppEnvironment
                        {
                            Application = deploymentApplication,
                            Environment = Model.Environment.Test
                        }];
                }
                else if (DevelopmentUrls.Any(s => vsSTSUrl.ToLower().Contains(s)))
                {
                    // euez-test.ezdrav.si, storitve-test.ezdrav.si
                    spAddress = IKConfig.Deployments[new AppEnvironment
                        {
                            Application = deploymentApplication,
                            Environment = Model.Environment.Development
                        }];
                }
            }
            // An empty address is logged as an error but still returned, so the request goes out
            // with an empty AppliesTo address.
            if (spAddress != string.Empty)
            {
                Log.Info("Querying VS for service: " + spAddress);
            }
            else
            {
                Log.Error("Unrecognized VS URL in configuration while generating VS request.");
            }

            return spAddress;
        }

        private static string GetAuthTokenVersion(Bravinex.eHealthPlatform.IK.Model.Application application, int applicationVersion)
        {
            string authTokenVersion = null;

            // Each application reads its own configured token version. The null-conditional chain
            // yields null when the configuration or the section is missing, and other applications
            // also get null.
            if (application == Bravinex.eHealthPlatform.IK.Model.Application.IH)
            {
                authTokenVersion = IKConfig.Konfiguracija?.KonfiguracijaIH?.SamlAvtZetonRazlicica;
            }
            else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IPPO_Delavnice)
            {
                authTokenVersion = IKConfig.Konfiguracija?.KonfiguracijaIPPO_Delavnice?.SamlAvtZetonRazlicica;
            }
            else if (application == Bravinex.eHealthPlatform.IK.Model.Application.IhServices)
            {
                authTokenVersion = IKConfig.Konfiguracija?.KonfiguracijaIHServices?.SamlAvtZetonRazlicica;
            }
            else if (application == Bravinex.eHealthPlatform.IK.Model.Application.Cpacs)
            {
                authTokenVersion = IKConfig.Konfiguracija?.KonfiguracijaCPACS?.SamlAvtZetonRazlicica;
            }

            // A missing or empty version is only logged as a warning. The caller then leaves out
            // the header.
            if (!string.IsNullOrEmpty(authTokenVersion))
            {
                Log.Info(string.Format("Retrieved AuthTokenVersion '{0}' for application: {1}", authTokenVersion, application));
            }
            else
            {
                Log.Warn(string.Format("AuthTokenVersion not configured for application: {0}", application));
            }

            return authTokenVersion;
        }

        /// <summary>
        /// Prepare XML Namespace Manager with the right set of prefixes.
        /// </summary>
        /// <param name="xmlDoc"></param>
        /// <returns></returns>
        private XmlNamespaceManager PrepareNamespaceManager(XmlDocument xmlDoc)
        {
            // Binds the prefixes used by every XPath in this class. SOAP-ENV is bound to the SOAP
            // 1.1 or 1.2 namespace according to the current STS URL, so a reply parsed after the
            // URL changed may not match.
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);

            if (!IsSoap12Endpoint())
            {
                xmlNamespaceManager.AddNamespace("SOAP-ENV", "http://schemas.xmlsoap.org/soap/envelope/");
            }
            else
            {
                xmlNamespaceManager.AddNamespace("SOAP-ENV", "http://www.w3.org/2003/05/soap-envelope");
            }

            // ns2 is used only for the ping reply. The other prefixes serve the token, assertion
            // and signature paths.
            xmlNamespaceManager.AddNamespace("wst", "http://docs.oasis-open.org/ws-sx/ws-trust/200512");
            xmlNamespaceManager.AddNamespace("wsu", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
            xmlNamespaceManager.AddNamespace("saml", "urn:oasis:names:tc:SAML:2.0:assertion");
            xmlNamespaceManager.AddNamespace("dsig", "http://www.w3.org/2000/09/xmldsig#");
            xmlNamespaceManager.AddNamespace("ns2", "http://vs.mju.si/");
            return xmlNamespaceManager;
        }

        private List<string> ParseUserRolesFromSamlAssertion(XmlDocument saml, 
            XmlNamespaceManager namespaceManager, 
            Bravinex.eHealthPlatform.IK.Model.EHealthBase.Institucija institucija)
        {
            // A null assertion or a login institution without a BPI throws at once, before any
            // state is reset.
            if (saml == null)
            {
                throw new Exception("Empty SAML token.");
            }

            if (institucija == null || String.IsNullOrEmpty(institucija.IdBPI))
            {
                throw new Exception("Login institution is null or institution BPI is empty.");
            }

            var userRoles = new List<string>();

            // Reset!
            Farmacevt = false;
            // The property assignments turn the Set flags on, so the flags are cleared afterwards.
            // The loops below then set only the flags whose roles actually appear.
            farmacevtSet = false;
            SestraAdministrator = false;
            sestraAdministratorSet = false;
            
            // Ali obstaja atribut o verziji oblike BPI atributov?
            string samlAtributiFormatVersion = GetSamlAttributesFormatVersion(saml, namespaceManager);
            XmlNodeList xRoles;
            // Attribute format 3.0 reads permissionWithRizddz, while 1.0 and 2.0 read roleWithBPI.
            // Any other version throws SplosnaIzjema.
            switch (samlAtributiFormatVersion)
            {
                case "1.0":
                case "2.0":
                    xRoles = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"roleWithBPI\"]/saml:AttributeValue", namespaceManager);
                    break;
                // euEZ VS, zakon43
                case "3.0":
                    xRoles = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"permissionWithRizddz\"]/saml:AttributeValue", namespaceManager);
                    break;
                default:
                    throw new SplosnaIzjema("Napačna verzija atributov varnostnega žetona.");
            }

            // Ali obstaja atribut o verziji oblike BPI vlog?
            string samlRoleFormatVersion = GetSamlRoleFormatVersion(saml, namespaceManager);
            // The role format is read independently of the attribute format, and a missing value
            // counts as "1.0". An unknown role format throws.
            switch (samlRoleFormatVersion)
            {
                case "1.0":
                case "3.0":
                    foreach (XmlNode xRole in xRoles)
                    {
                        // Formats 1.0 and 3.0 are "institution|role", split into at most two
                        // parts. For example, "12345|A|B" gives institution "12345" and role
                        // "A|B".
                        var roleParts = xRole.InnerText.Split(new char[] { '|' }, 2);
                        // The pharmacist flag is set for this role at any institution. The
                        // nurse-administrator flag and the returned roles count only for the login
                        // institution.
                        if (roleParts[1] == VSPraviceEnum.IZDAJANJE_ZDRAVILA.ToString())
                            Farmacevt = true;

                        if (roleParts[0] == institucija.IdBPI)
                        {
                            if (roleParts[1] == VSPraviceEnum.SESTRA_ADMINISTRATOR_ZDRAVSTVENE_USTANOVE.ToString())
                                SestraAdministrator = true;

                            userRoles.Add(roleParts[1]);
                            Log.Info(string.Format("User role (for LOGIN organization {0}): {1}", institucija.IdBPI, roleParts[1]));
                        }
                        else
                        {
                            Log.Info(string.Format("User role (for organization {0}): {1}", roleParts[0], roleParts[1]));
                        }
                    }
                    Log.Info("User roles count (all organizations): " + xRoles.Count);
                    break;
                case "2.0":
                    int allRolesCount = 0;
                    foreach (XmlNode xRole in xRoles)
                    {
                        // Format 2.0 is "role|institution|institution...". For example, "A|1|2"
                        // grants role A at institutions 1 and 2.
                        var roleParts = xRole.InnerText.Split(new char[] { '|' });
                        if (roleParts[0] == VSPraviceEnum.IZDAJANJE_ZDRAVILA.ToString())
                            Farmacevt = true;

                        // GetUpperBound(0) is the number of institutions. "A|1|2" splits into
                        // three parts with upper bound 2, adding 2 to the logged total.
                        allRolesCount += (roleParts.GetUpperBound(0));
                        for (int i = 1; i <= roleParts.GetUpperBound(0); i++)
                        {
                            if (roleParts[i] == institucija.IdBPI)
                            {
                                if (roleParts[0] == VSPraviceEnum.SESTRA_ADMINISTRATOR_ZDRAVSTVENE_USTANOVE.ToString())
                                    SestraAdministrator = true;

                                userRoles.Add(roleParts[0]);
                                Log.Info(string.Format("User role (for LOGIN organization {0}): {1}", institucija.IdBPI, roleParts[0]));
                            }
                            else
                            {
                                Log.Info(string.Format("User role (for organization {0}): {1}", roleParts[i], roleParts[0]));
                            }
                        }
                    }
                    Log.Info("User roles count (all organizations): " + allRolesCount);
                    break;
                default:
                    throw new Exception(string.Format("Unknown SAML token BPI role format version: {0}.", samlRoleFormatVersion));
            }

            Log.Info("User roles count (login organization only): " + userRoles.Count);

            // No role for the login institution throws SplosnaIzjema with code
            // "InstitutionNotAuthorized". Authenticate's catch then logs the session out.
            if (userRoles.Count == 0)
            {
                throw new SplosnaIzjema(string.Format("Za organizacijo BPI = '{0}' niste pooblaščeni.", institucija.IdBPI),
                                        "InstitutionNotAuthorized");
            }

            return userRoles;
        }

        private string GetSamlAttributesFormatVersion(XmlDocument saml, XmlNamespaceManager namespaceManager)
        {
            var xVersionAttr = saml.SelectSingleNode("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"VersionAttr\"]/saml:AttributeValue",
                namespaceManager);

            // A missing VersionAttr attribute, or one with empty or whitespace text, counts as
            // "1.0".
            return (!String.IsNullOrWhiteSpace(xVersionAttr?.InnerText)) ? xVersionAttr.InnerText : "1.0";                                          
        }

        private string GetSamlRoleFormatVersion(XmlDocument saml, XmlNamespaceManager namespaceManager)
        {
            var xVersionAttr = saml.SelectSingleNode("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"bpiRoleFormat\"]/saml:AttributeValue",
                namespaceManager);

            // A missing bpiRoleFormat attribute, or one with empty or whitespace text, counts as
            // "1.0".
            return (!String.IsNullOrWhiteSpace(xVersionAttr?.InnerText)) ? xVersionAttr.InnerText : "1.0";
        }

        // Parsiranje BPI
        private string ParseUserBPIFromSamlAssertion(XmlDocument saml, XmlNamespaceManager namespaceManager)
        {
            // The attribute holding the BPI is chosen by attribute format: IdRizddz for 3.0, IdBPI
            // otherwise. An unknown format throws.
            if (saml == null)
            {
                throw new Exception("Empty SAML token.");
            }

            // Ali obstaja atribut o verziji oblike BPI atributov?
            string samlAtributiFormatVersion = GetSamlAttributesFormatVersion(saml, namespaceManager);
            XmlNodeList xUserBPI;
            switch (samlAtributiFormatVersion)
            {
                case "1.0":
                case "2.0":
                    xUserBPI = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"IdBPI\"]/saml:AttributeValue", namespaceManager);
                    break;
                // euEZ VS, zakon43, IdRizddz
                case "3.0":
                    xUserBPI = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"IdRizddz\"]/saml:AttributeValue", namespaceManager);
                    break;
	            default:
                    throw new SplosnaIzjema("Napačna verzija atributov varnostnega žetona.");
            }

            // Only the first value is used. No value gives an empty string, which the remote
            // accessors treat as known.
            var userBPI = xUserBPI.Count > 0 ? xUserBPI[0].InnerText : string.Empty;
            Log.Info("User BPI in SAML assertion: " + userBPI);
            return userBPI;
        }

        // Parsiranje ID uporabnika
        private string ParseUserIDFromSamlAssertion(XmlDocument saml, XmlNamespaceManager namespaceManager)
        {
            if (saml == null)
            {
                throw new Exception("Empty SAML token.");
            }

            // Ali obstaja atribut o verziji oblike BPI atributov?
            string samlAtributiFormatVersion = GetSamlAttributesFormatVersion(saml, namespaceManager);
            XmlNodeList xUserID;
            switch (samlAtributiFormatVersion)
            {
                case "1.0":
                case "2.0":
                    xUserID = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"id\"]/saml:AttributeValue", namespaceManager);
                    break;
                // euEZ VS, zakon43, Id
                case "3.0":
                    xUserID = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"Id\"]/saml:AttributeValue", namespaceManager);
                    break;
                default:
                    throw new SplosnaIzjema("Napačna verzija atributov varnostnega žetona.");
            }

            var userId = xUserID.Count > 0 ? xUserID[0].InnerText : string.Empty;
            Log.Info("User ID in SAML assertion: " + userId);
            return userId;
        }

        private string ParseUserNameFromSamlAssertion(XmlDocument saml, XmlNamespaceManager namespaceManager)
        {
            if (saml == null)
            {
                throw new Exception("Empty SAML token.");
            }

            // The user name always comes from the "name" attribute, whatever the attribute format.
            // No value gives an empty string.
            var xUserName = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"name\"]/saml:AttributeValue", namespaceManager);
            var userName = xUserName.Count > 0 ? xUserName[0].InnerText : string.Empty;
            Log.Info("User name in SAML assertion: " + userName);
            return userName;
        }

        // Parsiranje ID-jev vseh institucij uporabnika (odvisno od oblike atributov).
        private List<string> ParseUserInstitutionsIdBPISamlAssertion(XmlDocument saml, XmlNamespaceManager namespaceManager)
        {
            // Collects the distinct institutions named in any role value, in first-seen order.
            // Empty entries and the text "null" in any letter case are skipped.
            var result = new List<string>();

            if (saml == null)
            {
                throw new Exception("Empty SAML token.");
            }

            // Ali obstaja atribut o verziji oblike BPI atributov?
            string samlAtributiFormatVersion = GetSamlAttributesFormatVersion(saml, namespaceManager);
            XmlNodeList xRoles;
            switch (samlAtributiFormatVersion)
            {
                case "1.0":
                case "2.0":
                    xRoles = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"roleWithBPI\"]/saml:AttributeValue", namespaceManager);
                    break;
                // euEZ VS, zakon43
                case "3.0":
                    xRoles = saml.SelectNodes("/saml:Assertion/saml:AttributeStatement/saml:Attribute[@Name = \"permissionWithRizddz\"]/saml:AttributeValue", namespaceManager);
                    break;
                default:
                    throw new SplosnaIzjema("Napačna verzija atributov varnostnega žetona.");
            }
            
            // Ali obstaja atribut o verziji oblike BPI vlog?
            string samlRoleFormatVersion = GetSamlRoleFormatVersion(saml, namespaceManager);
            // Unlike the role parser there is no default case, so an unknown role format returns
            // an empty list. In Authenticate the role parser runs first and throws before that can
            // happen.
            switch (samlRoleFormatVersion)
            {
                case "1.0":
                case "3.0":
                    foreach (XmlNode xRole in xRoles)
                    {
                        var roleParts = xRole.InnerText.Split(new char[] { '|' }, 2);
                        // In formats 1.0 and 3.0 the institution is the first part. For example,
                        // "12345|A" adds "12345" once, however many roles refer to it.
                        if (!string.IsNullOrEmpty(roleParts[0]) && !roleParts[0].ToLower().Equals("null"))
                        {
                            if (!result.Contains(roleParts[0]))
                                result.Add(roleParts[0]);
                        }
                    }
                    break;
                case "2.0":
                    foreach (XmlNode xRole in xRoles)
                    {
                        var roleParts = xRole.InnerText.Split(new char[] { '|' });
                        // In format 2.0 every part after the role is an institution. A value
                        // without '|' yields zero of them.
                        string[] ids = new string[roleParts.Length - 1];
                        Array.Copy(roleParts, 1, ids, 0, ids.Length);
                        foreach (string id in ids)
                        {
                            if (!string.IsNullOrEmpty(id) && !id.ToLower().Equals("null"))
                            {
                                if (!result.Contains(id))
                                    result.Add(id);
                            }
                        }
                    }
                    break;
            }

            return result;
        }

        internal XmlNode GetSamlTokenForIH(XmlDocument samlToken)
        {
            XmlNamespaceManager xmlNamespaceManager = PrepareNamespaceManager(samlToken);
            // IH applications sign the RequestedSecurityToken element, whose only use here is its
            // saml:Assertion child. A missing element throws, and Authenticate turns that into a
            // logout.
            XmlNode res = samlToken.SelectSingleNode("/SOAP-ENV:Envelope/SOAP-ENV:Body/wst:RequestSecurityTokenResponseCollection/wst:RequestSecurityTokenResponse/wst:RequestedSecurityToken",
                                                     xmlNamespaceManager);

            if (res == null)
            {
                throw new Exception("Cannot find SAML assertion in VS response.");
            }

            return res;
        }

        private string RemoveSignatureValueIH(XmlNode samlTokenNode, XmlNamespaceManager xmlNamespaceManager)
        {
            // The XPath is relative to the RequestedSecurityToken node. A missing signature throws
            // a plain Exception, not SplosnaIzjema.
            XmlNode signatureValueNode = samlTokenNode.SelectSingleNode("saml:Assertion/dsig:Signature/dsig:SignatureValue",
                xmlNamespaceManager);

            if (signatureValueNode == null)
            {
                throw new Exception("Notranja napaka pri preverjanju podpisa varnostnega žetona.");
            }

            signatureValueNode.InnerText = "@SignatureValue";

            // InnerXml returns the assertion without the RequestedSecurityToken wrapper, unlike
            // the OuterXml returned for other applications.
            return samlTokenNode.InnerXml;
        }

        private string GetSignatureValueFromSamlTokenIH(XmlNode samlTokenNode, XmlNamespaceManager xmlNamespaceManager)
        {
            // Must be called before RemoveSignatureValueIH, because that method replaces this text
            // with the placeholder.
            XmlNode signatureValueNode = samlTokenNode.SelectSingleNode("saml:Assertion/dsig:Signature/dsig:SignatureValue",
                xmlNamespaceManager);

            if (signatureValueNode == null)
            {
                throw new Exception("Notranja napaka pri preverjanju podpisa varnostnega žetona.");
            }

            return signatureValueNode.InnerText;
        }

        private static bool IsNewEuezVs()
        {
            // Only the first entry of each host list counts, so a URL matching only a second entry
            // is treated as the older service. No AuthTokenVersion or organization header is sent
            // to it, and announcements stay enabled.
            return vsSTSUrl.ToLower().Contains(ProductionUrls[0]) ||
                vsSTSUrl.ToLower().Contains(TestUrls[0]) ||
                vsSTSUrl.ToLower().Contains(DevelopmentUrls[0]);
        }

        private static bool IsSoap12Endpoint()
        {
            // A case-insensitive match on the SOAP 1.2 path segment switches the content type, the
            // envelope namespace and the SOAP-ENV prefix together.
            return vsSTSUrl.ToLower().Contains("picketlinksts12");
        }
    }
}
