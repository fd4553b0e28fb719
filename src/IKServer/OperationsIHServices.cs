/*
 * Exposes one shared service object that logs a user into the security scheme with a certificate,
 * keeps that session alive and forwards document-notification polling to an IIHServicesService.
 * Login authenticates through IVarnostnaShema and then hands the resulting client certificate and
 * cookie container to the service, so later service calls travel in that session.
 * pollDocumentNotifications and GetSamlToken(true) run SecurityPrecondition first, which logs out
 * and logs in again with the stored certificate, source and institution when the SAML token is no
 * longer valid, and then checks permissions. The profile getters read the logged-in identity
 * straight from IVarnostnaShema and fall back to fixed defaults when it is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.Text;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.IKServer
{
	/// <summary>
	/// With a single instance context one object serves every client, so the login state held in
	/// varnostnaShema and ihServicesService is shared by all callers.
	/// </summary>
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class OperationsIHServices : IOperationsIHServices
	{
        /// <summary>
        /// One logger per declaring type, resolved once when the type is first used.
        /// </summary>
        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region inner fields and method overrides

		/// <summary>
		/// Indiciates whether this instance is used for testing.
		/// </summary>
		private readonly bool testMode;
		/// <summary>
		/// Holds the login session; Login, Logout, SecurityPrecondition and every profile getter
		/// read or change it.
		/// </summary>
		private readonly IVarnostnaShema varnostnaShema;
		/// <summary>
		/// Gets its connection in Login after a successful authentication and carries the SAML
		/// token that GetSamlToken returns.
		/// </summary>
		private readonly IIHServicesService ihServicesService;
		/// <summary>
		/// Called every time OperationsIHServices instance is constructed.
		/// </summary>
		/// <param name="testMode">Indiciates whether this instance is used for testing or not</param>
		/// <param name="ihServicesService">Web service implementation instance</param>
		/// <param name="varnostnaShema">Security instance</param>
		public OperationsIHServices(bool testMode, IIHServicesService ihServicesService, IVarnostnaShema varnostnaShema)
		{
			this.testMode = testMode;
			this.ihServicesService = ihServicesService;
			this.varnostnaShema = varnostnaShema;
		}

		/// <summary>
		/// Same wiring as the constructor above with testMode fixed to false; note the two
		/// dependencies come in the opposite order.
		/// </summary>
		public OperationsIHServices(IVarnostnaShema varnostnaShema, IIHServicesService ihServicesService)
		{
			this.testMode = false;
			this.ihServicesService = ihServicesService;
			this.varnostnaShema = varnostnaShema;
		}

        #endregion

        #region Common Methods

        public void Configure(string configuration)
        {
            // IKConfig is global, so this changes the settings read later by Login
            // (RegistrirajPKPotrdilo) and GetVSAddress (UrlVarnostnaShema) for every caller.
            IKConfig.Configure(configuration);
        }

        #region Login/Logout/Status

        /// <summary>
        /// The third delegate rejects a missing institution or one with an empty IdBPI, the first
        /// authenticates and connects the service, and the second turns a false authentication
        /// result into an exception; how these exceptions become the returned Odgovor is decided by
        /// Execution.ExecuteAndHandleErrors.
        /// </summary>
        public Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija)
        {
            // For the KDP and NDP sources the passed key is replaced further down by the card
            // certificate, so only the source is logged in that case.
            if (!GetCertificateFromPK(virCertifikata))
            {
                Log.Info(new object[] { "Izvajam prijavo na VS z uporabo podanega certifikata: " + b64EncodedCertPublicKey });
            }
            else
            {
                Log.Info(String.Format("Izvajam prijavo na VS z uporabo {0} certifikata na PK.", virCertifikata));
            }

            return Execution.ExecuteAndHandleErrors<Odgovor>(
                () =>
                {
                    X509Certificate2 pkCert = null;
                    if (GetCertificateFromPK(virCertifikata))
                    {
                        // Reads the certificate from the card for the chosen source; when it
                        // returns null the passed key is kept and a null pkCert goes to
                        // Authenticate.
                        pkCert = Bravinex.eHealthPlatform.IK.DigSig.CryptoApi.BaseSmartCardCryptoProvider.GetCertificate(virCertifikata);

                        if (pkCert != null)
                        {
                            // The card certificate wins over whatever key the caller passed, so
                            // the session is always bound to the card that is present.
                            b64EncodedCertPublicKey = Convert.ToBase64String(pkCert.RawData);

                            // Both the Specified flag and the value must be true; an unset flag
                            // means no install even when the value is true.
                            if (IKConfig.Konfiguracija.RegistrirajPKPotrdiloSpecified == true &&
                                IKConfig.Konfiguracija.RegistrirajPKPotrdilo == true)
                            {
                                try
                                {
                                    DigSigHelper.InstallCertificate(pkCert);
                                }
                                catch (Exception ex)
                                {
                                    // An install failure is only logged, so login goes on with the
                                    // card certificate.
                                    Log.Error("Error installing PK certificate to user store: " + ex.Message);
                                }
                            }
                        }
                    }

                    try
                    {
                        // The application is fixed to IhServices here, so the session is requested
                        // for this service only.
                        bool isAuthenticated = varnostnaShema.Authenticate(b64EncodedCertPublicKey, pkCert, virCertifikata, institucija, Application.IhServices, 1);
                        if (isAuthenticated)
                        {
                            var clientCert = varnostnaShema.GetClientCertificate();
                            if (ihServicesService != null)
                            {
                                // Must follow a successful Authenticate, because the client
                                // certificate and cookie container it passes on are set up by that
                                // call; without it later service calls would not carry the
                                // session.
                                ihServicesService.InitConnection(clientCert, varnostnaShema.GetCookieContainer());
                            }
                        }

                        return isAuthenticated;
                    }
                    catch (SplosnaIzjema)
                    {
                        throw;
                    }
                },
                (result, odg) =>
                {
                    // A false result from the first delegate arrives here and is turned into an
                    // exception, so a refused login does not pass as OK.
                    if (!((bool)result))
                    {
                        throw new Exception("Avtentikacija na varnostno shemo ni uspela.");
                    }
                },
                () =>
                {
                    if (institucija == null || string.IsNullOrEmpty(institucija.IdBPI))
                    {
                        throw new SplosnaIzjema("Organizacija, za katero se prijavljate, ni podana.");
                    }
                });
        }

        private static bool GetCertificateFromPK(S35VirCertifikata certificateSource)
        {
            // KDP and NDP are the sources read from a card; every other source uses the key the
            // caller supplies.
            return certificateSource == S35VirCertifikata.KDP || certificateSource == S35VirCertifikata.NDP;
        }

		public Bravinex.eHealthPlatform.IK.Model.Odgovor Logout()
		{
            Log.Info(new object[] { "Odjavljam se iz VS." });

            // Clears the session held by varnostnaShema; the ihServicesService connection is left
            // as it is until the next Login calls InitConnection again.
            varnostnaShema.Logout();

			// Always reports OK, and SecurityPrecondition relies on that status before it logs in
			// again.
			return new Odgovor()
			{
				Status = S11StatusOperacije.OK
			};
		}

        /// <summary>
        /// Matches the configured URL, lower-cased, against the production list first, then test,
        /// then development, and returns the matching list entry rather than the configured URL;
        /// list entries match only if they are lower case themselves, and a URL containing entries
        /// from two lists resolves to the earlier list.
        /// </summary>
        private static string GetVSAddress()
        {
            if (IKConfig.Konfiguracija.UrlVarnostnaShema != null)
            {
                // check against production ones
                var vsUrl = VarnostnaShema.VarnostnaShema.ProductionUrls.FirstOrDefault(
                    s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));

                if (vsUrl != null)
                {
                    // production
                    return vsUrl;
                }

                vsUrl = VarnostnaShema.VarnostnaShema.TestUrls.FirstOrDefault(
                    s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));

                if (vsUrl != null)
                {
                    // test
                    return vsUrl;
                }

                vsUrl = VarnostnaShema.VarnostnaShema.DevelopmentUrls.FirstOrDefault(
                    s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));

                if (vsUrl != null)
                {
                    // development
                    return vsUrl;
                }
            }

            // With no configured URL, or no match in any list, the first production entry is the
            // default.
            return VarnostnaShema.VarnostnaShema.ProductionUrls[0];
        }

		#endregion

		#endregion

        #region Notifications

        public documentNotificationResponseOdgovor pollDocumentNotifications(requestContext requestContext, documentNotificationRequest request)
        {
            Log.Info("Entering method...");
            // Runs SecurityPrecondition before the call, so an expiring session is renewed first;
            // no grant is required, only a valid session.
            return Execution.ExecuteAndHandleErrors<documentNotificationResponseOdgovor>(
                () => ihServicesService.pollDocumentNotifications(requestContext, request),
                (returnObj, odg) =>
                {
                    if (returnObj != null)
                    {
                        // A null result leaves documentNotificationResponse unset instead of
                        // failing the call.
                        odg.documentNotificationResponse = (documentNotificationResponse)returnObj;
                    }

                },
                () =>
                {
                    SecurityPrecondition(60);
                });
        }

        #endregion

        #region Profil

        /// <summary>
        /// Each profile getter forwards to varnostnaShema and, without one, returns a neutral
        /// default: null, an empty string, false, WindowsStore or DateTime.MinValue.
        /// </summary>
        public Bravinex.eHealthPlatform.IK.Model.EHealthBase.Institucija VrniInstitucijo()
		{
			if (varnostnaShema != null)
			{
				return varnostnaShema.VrniInstitucijo();
			}
			else
			{
				return null;
			}
		}

		public string VrniIdBPI()
		{
			if (varnostnaShema != null)
			{
				return varnostnaShema.VrniIdBPI();
			}
			else
			{
				return string.Empty;
			}
		}

        public string VrniId()
        {
            if (varnostnaShema != null)
            {
                return varnostnaShema.VrniId();
            }
            else
            {
                return string.Empty;
            }
        }

        public string VrniNaziv()
		{
			if (varnostnaShema != null)
			{
				return varnostnaShema.VrniNaziv();
			}
			else
			{
				return string.Empty;
			}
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
			return varnostnaShema != null ? varnostnaShema.GetUserRoles() : null;
		}

		[OperationContract]
		public S35VirCertifikata VrniVirCertifikata()
		{
			if (varnostnaShema != null)
			{
				return varnostnaShema.VrniVirCertifikata();
			}
			else
			{
				return S35VirCertifikata.WindowsStore;
			}
		}

        public string GetClientCertificatePublicKey()
        {
            if (varnostnaShema != null)
            {
                return varnostnaShema.B64EncodedClientCert;
            }
            else
            {
                return null;
            }
        }

		public DateTime GetTokenExpirationDate()
		{
            if (varnostnaShema != null)
            {
                return varnostnaShema.GetTokenExpirationDate();
            }
            else
            {
                return DateTime.MinValue;
            }
		}

		public bool HasInstitutionAuthorization(string idBPI)
		{
			return varnostnaShema != null && varnostnaShema.HasInstitutionAuthorization(idBPI);
		}

        public bool IsAuthorized(string permission)
        {
            return varnostnaShema.IsAuthorized(permission);
        }

        [OperationContract]
        public VrniStatusPrijaveOdgovor VrniStatusPrijave()
        {
            // Builds the login status from the session; GetSamlToken(true) may log out and log in
            // again on the way, so calling this can renew an expiring session.
            try
            {
                var cert = varnostnaShema.GetClientCertificate();
                var roles = varnostnaShema.GetUserRoles();
                return new VrniStatusPrijaveOdgovor()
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
            catch (SplosnaIzjema ex)
            {
                Log.Error("Napaka!", ex);
                // A SplosnaIzjema with code UserNotLoggedIn is a normal state, reported as status
                // OK with JePrijavljen false; any other such code gives status Napaka.
                return new VrniStatusPrijaveOdgovor()
                {
                    Status = ((ex.Code == "UserNotLoggedIn") ? S11StatusOperacije.OK : S11StatusOperacije.Napaka),
                    JePrijavljen = false
                };
            }
            catch (Exception ex)
            {
                Log.Error("Napaka!", ex);
                // Any other failure gives status Napaka and leaves JePrijavljen at its default.
                return new VrniStatusPrijaveOdgovor()
                {
                    Status = S11StatusOperacije.Napaka,
                };
            }
        }

        /// <summary>
        /// With checkValidity true the session is renewed first when needed, so the token returned
        /// is the one after that renewal.
        /// </summary>
        public string GetSamlToken(bool checkValidity)
        {
            if (checkValidity)
            {
                SecurityPrecondition(60);
            }

            var token = ihServicesService.SecurityTokenHeader.Token;
            // The token is kept as bytes and decoded as UTF-8 text; with no token the result is
            // null.
            return token != null ? Encoding.UTF8.GetString(token) : null;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Check security token.
        /// </summary>
        /// <param name="bufferSeconds">Number of seconds when the token still is valid.
        /// In other words: bufferSeconds is looking fo when the token will expire instead
        /// of already expired token.</param>
        /// <param name="requiredGrants">The required grants</param>
        private void SecurityPrecondition(int bufferSeconds = 60, params string[] requiredGrants)
        {
            
            // Check identity
            X509Certificate2 cert = varnostnaShema.GetClientCertificate();

            // Starts false and becomes true only when a required grant is found or no grant is
            // required at all.
            bool hasOneOfRequiredGrants = false;
            // Check SAML token -> if expired try to reauthenticate. If fails throws exception.

            if (!varnostnaShema.IsSamlTokenValid(bufferSeconds))
            {
                Log.Info("Varnostna seja je pretekla. Izvajam ponovno prijavo.");

                // The certificate, source and institution are captured before Logout, because they
                // are read from the session that Logout clears.
                var b64Cert = Convert.ToBase64String(cert.RawData);
                var virCert = varnostnaShema.VrniVirCertifikata();
                var institution = varnostnaShema.VrniInstitucijo();

                // Logout runs before Login so the new session starts from a cleared one; a status
                // other than OK aborts with an exception carrying that status's message and code.
                var odg = Logout();
                if (odg.Status != S11StatusOperacije.OK)
                {
                    throw new SplosnaIzjema("Napaka ob odjavi pred ponovno prijavo (pretekla varnostna seja): " +
                                            odg.GetSporocilo(), odg.GetSporociloCode());
                }

                // Login repeats the first login with the captured values; for a card source it
                // reads the card again, so the card must still be present, and a failed login
                // throws.
                odg = Login(b64Cert, virCert, institution);
                if (odg.Status != S11StatusOperacije.OK)
                {
                    throw new SplosnaIzjema("Napaka ob ponovni prijavi (pretekla varnostna seja): " +
                                            odg.GetSporocilo(), odg.GetSporociloCode());
                }
            }

            // Check roles
            if (requiredGrants != null && requiredGrants.Length > 0)
            {
                // Any one grant is enough: with grants A and B, if A is refused and B allowed, the
                // loop stops at B and the check passes.
                foreach (var pravica in requiredGrants)
                {
                    hasOneOfRequiredGrants = varnostnaShema.IsAuthorized(pravica);
                    if (hasOneOfRequiredGrants)
                    {
                        //User has the permission -> return
                        break;
                    }
                }
            }
            else
            {
                // A null or empty grant list means the caller needs only a valid session.
                hasOneOfRequiredGrants = true;
            }

            // Runs after any renewal, so permissions are checked against the session in force
            // after re-login.
            if (!hasOneOfRequiredGrants)
            {
                throw new SplosnaIzjema("Nimate pravic za izvajanje želene operacije.");
            }
        }

        #endregion
    }
}
