/*
 * Runs a single-instance service that signs a user in to the security scheme (varnostnaShema) for
 * the Cpacs application and hands out session details and the SAML token. Login can take the
 * certificate from a smart card, requires every pending user message to be processed, then
 * authenticates and initialises cpacsService with the client certificate and session cookies. Most
 * accessors forward to varnostnaShema and return null, empty or default values when it is null.
 * GetSamlToken and ZagotoviSamlZeton go through SecurityPrecondition, which renews an expiring
 * session by logging out and logging in again with the same certificate, source and institution.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Bravinex.eHealthPlatform.IK.DigSig.CryptoApi;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using log4net;

namespace Bravinex.eHealthPlatform.IK.IKServer
{
    /// <summary>
    /// With InstanceContextMode.Single, WCF serves every call with one object, so the
    /// security-scheme session and the cpacsService connection held in these fields are shared by
    /// all callers.
    /// </summary>
    [System.ServiceModel.ServiceBehavior(InstanceContextMode = System.ServiceModel.InstanceContextMode.Single)]
    public class OperationsCpacs : IOperationsCpacs
    {
        private static readonly log4net.ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly bool testMode;
        private readonly IVarnostnaShema varnostnaShema;
        private readonly ICpacsService cpacsService;
        public OperationsCpacs(bool testMode, ICpacsService cpacsService, IVarnostnaShema varnostnaShema)
        {
            this.testMode = testMode;
            this.cpacsService = cpacsService;
            this.varnostnaShema = varnostnaShema;
        }

        /// <summary>
        /// Same wiring as the other constructor but with testMode fixed to false and the arguments
        /// in reverse order.
        /// </summary>
        public OperationsCpacs(IVarnostnaShema varnostnaShema, ICpacsService cpacsService)
        {
            testMode = false;
            this.cpacsService = cpacsService;
            this.varnostnaShema = varnostnaShema;
        }

        /// <summary>
        /// Passes the string unchanged to IKConfig.Configure; Login and GetVSAddress later read
        /// their settings from IKConfig.Konfiguracija.
        /// </summary>
        public void Configure(string configuration)
        {
            IKConfig.Configure(configuration);
        }

        public Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija)
        {
            // Only the log text depends on the source here; for KDP or NDP the passed key is not
            // logged because it is replaced by the card certificate below.
            if (!GetCertificateFromPK(virCertifikata))
            {
                Log.Info("Izvajam prijavo na VS z uporabo podanega certifikata: " + b64EncodedCertPublicKey);
            }
            else
            {
                Log.InfoFormat("Izvajam prijavo na VS z uporabo {0} certifikata na PK.", virCertifikata);
            }

            // The first delegate does the work and returns a bool, the second turns a false result
            // into an exception, and the third rejects a missing institution or an empty IdBPI.
            return Execution.ExecuteAndHandleErrors<Odgovor>(() =>
            {
                X509Certificate2 certificate = null;
                if (GetCertificateFromPK(virCertifikata))
                {
                    certificate = BaseSmartCardCryptoProvider.GetCertificate(virCertifikata);
                    if (certificate != null)
                    {
                        // From here on the card certificate's raw data, in Base64, is the key used
                        // for user messages and authentication; if the card returns no
                        // certificate, the caller's key is kept and certificate stays null.
                        b64EncodedCertPublicKey = Convert.ToBase64String(certificate.RawData);

                        // če je nastavljeno, namestimo certifikat s PK v shrambo potrdil
                        if (IKConfig.Konfiguracija.RegistrirajPKPotrdiloSpecified && IKConfig.Konfiguracija.RegistrirajPKPotrdilo)
                        {
                            try
                            {
                                DigSigHelper.InstallCertificate(certificate);
                            }
                            catch (Exception ex)
                            {
                                // A failed install is only logged, so login goes on without the
                                // certificate in the store.
                                Log.Error("Error installing PK certificate to user store: " + ex.Message);
                            }
                        }
                    }
                }

                // Authentication is not attempted until every pending user message has been
                // processed; otherwise the call fails with code UserMessagesNotHandled.
                if (!HandleUserMessages(b64EncodedCertPublicKey, certificate))
                {
                    throw new SplosnaIzjema("Pred nadaljevanjem je potrebno potrditi vsa sporočila.", "UserMessagesNotHandled", null);
                }

                try
                {
                    var ok = varnostnaShema.Authenticate(b64EncodedCertPublicKey, certificate, virCertifikata, institucija, Application.Cpacs, 1);

                    if (ok)
                    {
                        // initialize cpacs service client with the client certificate and VS session cookies
                        var clientCert = varnostnaShema.GetClientCertificate();

                        // Without a cpacsService the login still succeeds, but no client
                        // connection is set up, and later token reads through cpacsService would
                        // fail.
                        if (cpacsService != null)
                        {
                            cpacsService.InitConnection(clientCert, varnostnaShema.GetCookieContainer());
                        }
                    }

                    return ok;
                }
                catch (SplosnaIzjema)
                {
                    throw;
                }

            }, (result, odg) =>
            {
                if (!(bool)result)
                {
                    throw new Exception("Avtentikacija na varnostno shemo ni uspela.");
                }
            },
            () =>
            {
                if (institucija == null || String.IsNullOrEmpty(institucija.IdBPI))
                {
                    throw new SplosnaIzjema("Organizacija, za katero se prijavljate, ni podana.");
                }
            });
        }

        /// <summary>
        /// True only for the KDP and NDP sources, the cases in which the certificate is read from
        /// the smart card instead of taken from the caller.
        /// </summary>
        private static bool GetCertificateFromPK(S35VirCertifikata certificateSource)
        {
            return certificateSource == S35VirCertifikata.KDP ||
                   certificateSource == S35VirCertifikata.NDP;
        }

        /// <summary>
        /// Returns true when there are no messages (null or an empty list) or when all of them end
        /// up processed. A message that throws is logged, marked non-processed, and the loop moves
        /// on, so one failure still lets the others be handled before the overall result is false.
        /// </summary>
        private bool HandleUserMessages(string b64EncodedCertPublicKey, X509Certificate2 pkCertificate)
        {
            var userMessages = varnostnaShema.GetUserMessages(b64EncodedCertPublicKey, Application.Cpacs, 1);

            if (userMessages != null)
            {
                foreach (var message in userMessages)
                {
                    try
                    {
                        message.Process(b64EncodedCertPublicKey, pkCertificate, Application.Cpacs);
                        // A signed message goes back to the security scheme only after it has been
                        // processed and only when it asks for a signature.
                        if (message.Processed && message.RequireSignature)
                        {
                            varnostnaShema.SubmitSignedMessage(b64EncodedCertPublicKey, message);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Error processing user message " + message.Id + ": " + ex.Message);
                        message.SetNonProcessed();
                    }
                }

                return userMessages.All(message => message.Processed);
            }

            return true;
        }
        
        /// <summary>
        /// Always reports OK; an exception from varnostnaShema.Logout is not caught here and
        /// reaches the caller.
        /// </summary>
        public Odgovor Logout()
        {
            Log.Info("Odjavljam se iz VS.");
            varnostnaShema.Logout();
            return new Odgovor { Status = S11StatusOperacije.OK };
        }
            
        /// <summary>
        /// Lower-cases the configured URL and returns the first known address contained in it,
        /// checking the production list, then test, then development. For example, a URL that
        /// contains both a production and a test entry yields the production one. With no URL set
        /// or no match, the first production address is returned.
        /// </summary>
        private static string GetVSAddress()
        {
            if (IKConfig.Konfiguracija.UrlVarnostnaShema != null)
            {
                var vsUrl = VarnostnaShema.VarnostnaShema.ProductionUrls.FirstOrDefault(s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));
                if (vsUrl != null)
                {
                    return vsUrl;
                }

                vsUrl = VarnostnaShema.VarnostnaShema.TestUrls.FirstOrDefault(s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));
                if (vsUrl != null)
                {
                    return vsUrl;
                }

                vsUrl = VarnostnaShema.VarnostnaShema.DevelopmentUrls.FirstOrDefault(s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));
                if (vsUrl != null)
                {
                    return vsUrl;
                }
            }

            return VarnostnaShema.VarnostnaShema.ProductionUrls[0];
        }

        public Institucija VrniInstitucijo()
        {
            return varnostnaShema?.VrniInstitucijo();
        }

        public string VrniIdBPI()
        {
            return varnostnaShema != null ? varnostnaShema.VrniIdBPI() : string.Empty;
        }

        public string VrniId()
        {
            return varnostnaShema != null ? varnostnaShema.VrniId() : string.Empty;
        }

        public string VrniNaziv()
        {
            return varnostnaShema != null ? varnostnaShema.VrniNaziv() : string.Empty;
        }

        public bool IsFarmacevt()
        {
            return varnostnaShema != null && varnostnaShema.IsFarmacevt();
        }

        public bool IsSestraAdministrator()
        {
            return varnostnaShema != null && varnostnaShema.IsSestraAdministrator();
        }

        public List<string> VrniVloge()
        {
            return varnostnaShema?.GetUserRoles();
        }

        [System.ServiceModel.OperationContract]
        public S35VirCertifikata VrniVirCertifikata()
        {
            // Defaults to WindowsStore when there is no security scheme or it returns null.
            return varnostnaShema?.VrniVirCertifikata() ?? S35VirCertifikata.WindowsStore;
        }

        public string GetClientCertificatePublicKey()
        {
            return varnostnaShema?.B64EncodedClientCert;
        }

        public DateTime GetTokenExpirationDate()
        {
            // DateTime.MinValue marks an unknown expiry; ZagotoviSamlZeton treats that value as no
            // expiry to report.
            return varnostnaShema?.GetTokenExpirationDate() ?? DateTime.MinValue;
        }

        public bool HasInstitutionAuthorization(string idBPI)
        {
            return varnostnaShema != null && varnostnaShema.HasInstitutionAuthorization(idBPI);
        }
        public bool IsAuthorized(string permission)
        {
            return varnostnaShema.IsAuthorized(permission);
        }

        /// <summary>
        /// Logged-in means a client certificate is present. The token is read through
        /// GetSamlToken(true), so this status call can itself trigger a logout and a new login when
        /// the token is near expiry.
        /// </summary>
        [System.ServiceModel.OperationContract]
        public VrniStatusPrijaveOdgovor VrniStatusPrijave()
        {
            try
            {
                var cert = varnostnaShema.GetClientCertificate();

                var roles = varnostnaShema.GetUserRoles();
                
                return new VrniStatusPrijaveOdgovor
                {
                    Status = S11StatusOperacije.OK,
                    JePrijavljen = cert != null,
                    IdBPI = varnostnaShema.VrniIdBPI(),
                    Id = varnostnaShema.VrniId(),
                    Name = varnostnaShema.VrniNaziv(),
                    B64EncodedClientCert = varnostnaShema.B64EncodedClientCert,
                    VirCertifikata = varnostnaShema.VrniVirCertifikata(),
                    SamlToken = GetSamlToken(true)
                };
            }
            catch (SplosnaIzjema e)
            {
                Log.Error("Napaka!", e);
                return new VrniStatusPrijaveOdgovor
                {
                    Status = e.Code == "UserNotLoggedIn" ? S11StatusOperacije.OK : S11StatusOperacije.Napaka,
                    JePrijavljen = false,
                };
            }
            catch (Exception e)
            {
                Log.Error("Napaka!", e);
                return new VrniStatusPrijaveOdgovor
                {
                    Status = S11StatusOperacije.Napaka
                };
            }
        }

        [System.ServiceModel.OperationContract]
        public VrniStatusPrijaveSamlZetonOdgovor ZagotoviSamlZeton(int varnostnaRezervaSekunde)
        {
            try
            {
                // The caller's reserve in seconds decides how close to expiry the token may be
                // before a new login is forced.
                SecurityPrecondition(varnostnaRezervaSekunde);

                var cert = varnostnaShema.GetClientCertificate();

                var roles = varnostnaShema.GetUserRoles();
                var valid = varnostnaShema.GetTokenExpirationDate();

                return new VrniStatusPrijaveSamlZetonOdgovor
                {
                    Status = S11StatusOperacije.OK,
                    JePrijavljen = cert != null,
                    IdBPI = varnostnaShema.VrniIdBPI(),
                    Id = varnostnaShema.VrniId(),
                    Name = varnostnaShema.VrniNaziv(),
                    B64EncodedClientCert = varnostnaShema.B64EncodedClientCert,
                    VirCertifikata = varnostnaShema.VrniVirCertifikata(),
                    SamlZetonVeljavnost = valid != DateTime.MinValue ? new NullableDateTime() { Vrednost = valid } : null,
                    SamlZeton = Encoding.UTF8.GetString(cpacsService.SecurityTokenHeader.Token)
                };
            }
            catch (SplosnaIzjema e)
            {
                Log.Error("Napaka!", e);
                // Unlike VrniStatusPrijave, a missing session is reported here as
                // SejaNiVzpostavljena, with the exception code and text in the message list.
                var status = e.Code == "UserNotLoggedIn" ? S11StatusOperacije.SejaNiVzpostavljena : S11StatusOperacije.Napaka;
                return new VrniStatusPrijaveSamlZetonOdgovor()
                {
                    Status = status,
                    SeznamSporocil = new[] { new Sporocilo { Status = status, Sifra = e.Code, Opis = e.Message } },
                    JePrijavljen = false,
                };
            }
            catch (Exception e)
            {
                Log.Error("Napaka!", e);
                return new VrniStatusPrijaveSamlZetonOdgovor
                {
                    Status = S11StatusOperacije.Napaka
                };
            }
        }

        /// <summary>
        /// With checkValidity true the session is renewed first if needed; the token bytes are
        /// returned as a UTF-8 string, or null when there is none.
        /// </summary>
        public string GetSamlToken(bool checkValidity)
        {
            if (checkValidity)
            {
                SecurityPrecondition();
            }
            byte[] token = cpacsService.SecurityTokenHeader.Token;

            return token != null ? Encoding.UTF8.GetString(token) : null;
        }

        /// <summary>
        /// The reserve defaults to 60 seconds, so a token that expires within the next minute is
        /// treated as expired and renewed.
        /// </summary>
        private void SecurityPrecondition(int bufferSeconds = 60, params string[] requiredGrants)
        {
            var certificate = varnostnaShema.GetClientCertificate();
            bool granted = false;

            // verify token validity first
            if (!varnostnaShema.IsSamlTokenValid(bufferSeconds))
            {
                Log.Info("Varnostna seja je pretekla. Izvajam ponovno prijavo.");

                // The key, certificate source and institution are read before Logout so that the
                // new Login uses the same values as the session being replaced.
                var certPublicKey = Convert.ToBase64String(certificate.RawData);
                var virCert = varnostnaShema.VrniVirCertifikata();
                var institucija = varnostnaShema.VrniInstitucijo();

                // removeToken
                var res = Logout(); // odstranimo pretekel zeton tudi lokalno

                // Logout and Login report failure through their status, not by throwing, so each
                // result is checked and turned into a SplosnaIzjema with its message and code.
                if (res.Status != S11StatusOperacije.OK)
                    throw new SplosnaIzjema("Napaka ob odjavi pred ponovno prijavo (pretekla varnostna seja): " + res.GetSporocilo(), res.GetSporociloCode());

                // reLogin
                res = Login(certPublicKey, virCert, institucija);

                if (res.Status != S11StatusOperacije.OK)
                    throw new SplosnaIzjema("Napaka ob ponovni prijavi (pretekla varnostna seja): " + res.GetSporocilo(), res.GetSporociloCode());
            }

            // verify authorization on request other than Login and Logout
            if (requiredGrants != null && requiredGrants.Length > 0)
            {
                foreach (var requiredGrant in requiredGrants)
                {
                    granted = true; // ne pravic ne preverjamo na lokalni strani
                    break;
                }
            }
            else
            {
                granted = true;
            }

            if (!granted)
            {
                throw new SplosnaIzjema("Nimate pravic za izvajanje želene operacije.");
            }
        }
    }
}
