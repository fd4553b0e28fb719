/*
 * Exposes IH document operations and login state through one WCF service object. Login
 * authenticates against the security scheme, then prepares the IH adapter with the client
 * certificate and cookie container from that scheme. Every document operation hands
 * ExecuteAndHandleErrors three lambdas: the adapter call, a step that casts a non-null result into
 * the typed response, and SecurityPrecondition. SecurityPrecondition logs out and back in with the
 * same certificate and institution when the SAML token is about to expire. The identity getters
 * read the security scheme and fall back to null, empty or default values when none was supplied.
 */
using System.ServiceModel;
using Bravinex.eHealthPlatform.IK.IKServer;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using log4net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using Bravinex.eHealthPlatform.IK.DigSig.CryptoApi;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.Helpers;
using System;
using Bravinex.eHealthPlatform.IK.Model.IH;
using System.Collections.Generic;
using calneLio.comVisible;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using System.Linq;
using System.Text;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;

namespace Bravinex.eHealthPlatform.IK.IKServer {
    /// <summary>
    /// With InstanceContextMode.Single, WCF serves every call through one instance. The security
    /// scheme and adapter held here, and so the login state, are therefore shared by all callers of
    /// the host.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class OperationsIH : IOperationsIH {
        private static readonly ILog Log;
        private readonly bool testMode;
        private readonly IVarnostnaShema varnostnaShema;
        private readonly IIHAdapterService ihAdapterService;

        static OperationsIH() {
            Log = Logger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
        }

        /// <summary>
        /// Takes the adapter before the security scheme, the reverse of the two-argument
        /// constructor that OperationsFactory uses.
        /// </summary>
        public OperationsIH(bool testMode, IIHAdapterService ihAdapterService, IVarnostnaShema varnostnaShema) {
            this.testMode = testMode;
            this.ihAdapterService = ihAdapterService;
            this.varnostnaShema = varnostnaShema;
        }

        /// <summary>
        /// Konstruktor portala
        /// </summary>
        /// <param name="varnostnaShema"></param>
        /// <param name="ihAdapterService"></param>
        public OperationsIH(IVarnostnaShema varnostnaShema, IIHAdapterService ihAdapterService) {
            testMode = false;
            this.ihAdapterService = ihAdapterService;
            this.varnostnaShema = varnostnaShema;
        }

        /// <summary>
        /// Loads settings into IKConfig. Later steps read them through IKConfig.Konfiguracija, such
        /// as the certificate registration switch in Login.
        /// </summary>
        public void Configure(string configuration) {
            IKConfig.Configure(configuration);
        }

        /// <summary>
        /// The two GetCertificateFromPK calls pick the log text here and the certificate source
        /// inside the lambda. For KDP or NDP the passed key is only a placeholder, because it is
        /// overwritten when the card yields a certificate.
        /// </summary>
        public Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija) {
            if (!GetCertificateFromPK(virCertifikata)) {
                Log.Info($"Izvajam prijavo na VS z uporabo podanega certifikata: {b64EncodedCertPublicKey}");
            }
            else {
                Log.Info($"Izvajam prijavo na VS z uporabo {virCertifikata} certifikata na PK.");
            }

            // The first lambda authenticates and returns a bool. The second rejects a false
            // result. The third checks that an institution with an IdBPI was given.
            Odgovor odgovor = Execution.ExecuteAndHandleErrors<Odgovor>(() => {
                X509Certificate2 x509Certificate = null;
                if (GetCertificateFromPK(virCertifikata)) {
                    // If the card returns no certificate, the caller's b64 key is kept and a null
                    // certificate goes to Authenticate.
                    x509Certificate = BaseSmartCardCryptoProvider.GetCertificate(virCertifikata);
                    if (x509Certificate != null) {
                        // Replaces the caller's key with the card certificate's raw data, so
                        // Authenticate receives the certificate that is actually on the card.
                        b64EncodedCertPublicKey = Convert.ToBase64String(x509Certificate.RawData);
                        // Both flags must be set, so an unspecified option means no install. An
                        // install failure is only logged and does not stop the login.
                        if (IKConfig.Konfiguracija.RegistrirajPKPotrdiloSpecified && IKConfig.Konfiguracija.RegistrirajPKPotrdilo) {
                            try {
                                DigSigHelper.InstallCertificate(x509Certificate);
                            }
                            catch (Exception ex) {
                                Log.Error("Error installing PK certificate to user store: " + ex.Message);
                            }
                        }
                    }
                }

                try {
                    // The adapter connection is initialised only after successful authentication,
                    // using the scheme's client certificate and cookie container. Later adapter
                    // calls therefore run inside this session. With a null adapter the login still
                    // authenticates but prepares no connection.
                    bool authenticated = varnostnaShema.Authenticate(b64EncodedCertPublicKey, x509Certificate, virCertifikata, institucija, Model.Application.IH, 1);
                    if (authenticated) {
                        X509Certificate2 clientCrt = varnostnaShema.GetClientCertificate();
                        if (ihAdapterService != null) {
                            ihAdapterService.InitConnection(clientCrt, varnostnaShema.GetCookieContainer());
                            
                        }
                    }
                    return authenticated;
                }
                catch (SplosnaIzjema) {
                    throw;
                }
            }, (result, odg) => {
                // Turns a false Authenticate result into an exception, so a failed login is not
                // passed back as a normal result.
                if (!(bool)result) {
                    throw new Exception("Avtentikacija na varnostno shemo ni uspela.");
                }
            }, () => {
                // A null institution or a null or empty IdBPI is rejected. An IdBPI made only of
                // whitespace passes this check.
                if (institucija == null || string.IsNullOrEmpty(institucija.IdBPI)) {
                    throw new SplosnaIzjema("Organizacija, za katero se prijavljate, ni podana.");
                }
            });
            return odgovor;
        }

        /// <summary>
        /// KDP and NDP are the two sources read through BaseSmartCardCryptoProvider. Any other
        /// source, for example WindowsStore, relies on the key passed to Login.
        /// </summary>
        private static bool GetCertificateFromPK(S35VirCertifikata certificateSource) {
            return certificateSource == S35VirCertifikata.KDP || certificateSource == S35VirCertifikata.NDP;
        }

        /// <summary>
        /// Builds an OK response itself once varnostnaShema.Logout returns. An exception from
        /// Logout is not wrapped and reaches the caller.
        /// </summary>
        public Odgovor Logout() {
            Log.Info("Odjavljam se iz VS.");
            varnostnaShema.Logout();
            return new Odgovor { Status = S11StatusOperacije.OK };
        }

        /// <summary>
        /// Picks the first known address, trying production, then test, then development entries,
        /// that the configured URL contains after lower-casing. For example, a configured URL
        /// containing a test entry returns that entry, not the configured string. It returns the
        /// first production entry when no URL is configured or none match.
        /// </summary>
        private static string GetVSAddress() {
            if (IKConfig.Konfiguracija.UrlVarnostnaShema != null) {
                string url = VarnostnaShema.VarnostnaShema.ProductionUrls.FirstOrDefault(s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));
                if (url != null) {
                    return url;
                }

                url = VarnostnaShema.VarnostnaShema.TestUrls.FirstOrDefault(s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));
                if (url != null) {
                    return url;
                }
                    
                url = VarnostnaShema.VarnostnaShema.DevelopmentUrls.FirstOrDefault(s => IKConfig.Konfiguracija.UrlVarnostnaShema.ToLower().Contains(s));
                if (url != null) {
                    return url;
                }
            }
            return VarnostnaShema.VarnostnaShema.ProductionUrls[0];
        }

        /// <summary>
        /// Like each document operation below, this forwards its arguments to the adapter
        /// unchanged. The precondition passes 60, so a token expiring within the next 60 seconds
        /// triggers a re-login first. A null adapter result leaves the typed field of the response
        /// unset.
        /// </summary>
        public xdsQueryDocumentsResultOdgovor QueryDocuments(requestContext requestContext, patientId patientId, xdsDocumentMetadataFilter filter, int pageSize) {
            Log.Info("Entering method...");
            xdsQueryDocumentsResultOdgovor response = Execution.ExecuteAndHandleErrors<xdsQueryDocumentsResultOdgovor>(() => {

                return ihAdapterService.queryDocuments(requestContext, patientId, filter, pageSize);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsQueryDocumentsResult = (xdsQueryDocumentsResult)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        /// <summary>
        /// Fetches a further page of an earlier query by its queryId, with the same re-login check
        /// and mapping as QueryDocuments.
        /// </summary>
        public xdsQueryDocumentsResultOdgovor QueryDocumentsNextPage(requestContext requestContext, string queryId) {
            Log.Info("Entering method...");
            xdsQueryDocumentsResultOdgovor response = Execution.ExecuteAndHandleErrors<xdsQueryDocumentsResultOdgovor>(() => {

                return ihAdapterService.queryDocumentsNextPage(requestContext, queryId);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsQueryDocumentsResult = (xdsQueryDocumentsResult)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        /// <summary>
        /// The leaving message is logged only when the adapter returned codes; a null result leaves
        /// catalogCodes unset and logs nothing.
        /// </summary>
        public catalogCodesOdgovor getCatalogCodes(requestContext requestContext, string codeType) {
            Log.Info("OperationsIH - Entering method getCatalogCodes...");
            catalogCodesOdgovor response = Execution.ExecuteAndHandleErrors<catalogCodesOdgovor>(() => {

                return ihAdapterService.getCatalogCodes(requestContext, codeType);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.catalogCodes = (catalogCode[])returnObj;
                    Log.Info("OperationsIH - leaving method getCatalogCodes...");
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        /// <summary>
        /// The adapter call returns nothing, so the work lambda returns null and the mapping lambda
        /// is empty. The response carries only what ExecuteAndHandleErrors itself sets.
        /// </summary>
        public Odgovor revokeDocument(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, string reason) {
            Log.Info("Entering method...");
            Odgovor response = Execution.ExecuteAndHandleErrors<Odgovor>(() => {

                ihAdapterService.revokeDocument(requestContext, patientId, documentHandle, reason);
                return null;

            }, (returnObj, odg) => {

            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        /// <summary>
        /// Signs locally with PDFSignImpl instead of the adapter. The signature box is the
        /// rectangle from the bottom-left to the top-right corner. The logged-in client certificate
        /// supplies the signing thumbprint, and the re-login check still applies.
        /// </summary>
        public signPdfOdgovor signPdfDocument(int bottomLeftX, int bottomLeftY, int topRightX, int topRightY, string signLocation, string signReason, string base64Pdf, string imageName) {
            Log.Info("Entering method...");
            signPdfOdgovor response = Execution.ExecuteAndHandleErrors<signPdfOdgovor>(() => {
                ILocation location = new Location();
                location.topRightX = topRightX;
                location.topRightY = topRightY;
                location.bottomLeftX = bottomLeftX;
                location.bottomLeftY = bottomLeftY;
                X509Certificate2 clientCrt = varnostnaShema.GetClientCertificate();
                string thumbprint = "";
                // A thumbprint is passed only for a certificate whose private key is available
                // here; otherwise the empty string goes to the signer.
                if (clientCrt.HasPrivateKey) {
                    thumbprint = clientCrt.Thumbprint;
                }

                IPDFSignImpl pdfSigner = new PDFSignImpl();
                // Thumbprint is passed by ref, but its value after the call is not read.
                return pdfSigner.SignPDFDocFileByteArray(ref thumbprint, location, signLocation, signReason, base64Pdf, imageName);
            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.signedPdfBase64 = (string)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        public xdsDocumentContentOdgovor retrieveDocument(requestContext requestContext, Model.IH.patientId patientId, Model.IH.xdsDocumentHandle documentHandle) {
            Log.Info("Entering method...");
            xdsDocumentContentOdgovor response = Execution.ExecuteAndHandleErrors<xdsDocumentContentOdgovor>(() => {
                return ihAdapterService.retrieveDocument(requestContext, patientId, documentHandle);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsDocumentContent = (xdsDocumentContent)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        public xdsDocumentHandleOdgovor storePatientConsent(requestContext requestContext, patient patient, documentSubmission documentSubmission) {
            Log.Info("Entering method...");
            xdsDocumentHandleOdgovor response = Execution.ExecuteAndHandleErrors<xdsDocumentHandleOdgovor>(() => {
                return ihAdapterService.storePatientConsent(requestContext, patient, documentSubmission);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsDocumentHandle = (xdsDocumentHandle)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        public xdsDocumentHandleOdgovor revokePatientConsent(requestContext requestContext, patientId patientId, documentSubmission revocationDocument, xdsDocumentHandle revokedConsentHandle, string reason) {
            Log.Info("Entering method...");
            xdsDocumentHandleOdgovor response = Execution.ExecuteAndHandleErrors<xdsDocumentHandleOdgovor>(() => {
                return ihAdapterService.revokePatientConsent(requestContext, patientId, revocationDocument, revokedConsentHandle, reason);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsDocumentHandle = (xdsDocumentHandle)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        /// <summary>
        /// This and the two following operations submit signed documents, and each puts the
        /// returned xdsSignedDocumentHandle into its response.
        /// </summary>
        public xdsStoreSignedDocumentOdgovor storeSignedDocument(requestContext requestContext, patient patient, signedDocumentSubmission signedDocumentSubmission) {
            Log.Info("Entering method...");
            xdsStoreSignedDocumentOdgovor response = Execution.ExecuteAndHandleErrors<xdsStoreSignedDocumentOdgovor>(() => {
                return ihAdapterService.storeSignedDocument(requestContext, patient, signedDocumentSubmission);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsSignedDocumentHandle = (xdsSignedDocumentHandle)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        public xdsAppendWithSignedDocumentOdgovor appendWithSignedDocument(requestContext requestContext, patientId patientId, signedDocumentSubmission signedDocument, xdsDocumentHandle parentDocumentHandle) {
            Log.Info("Entering method...");
            xdsAppendWithSignedDocumentOdgovor response = Execution.ExecuteAndHandleErrors<xdsAppendWithSignedDocumentOdgovor>(() => {
                return ihAdapterService.appendWithSignedDocument(requestContext, patientId, signedDocument, parentDocumentHandle);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsSignedDocumentHandle = (xdsSignedDocumentHandle)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        public xdsReplaceWithSignedDocumentOdgovor replaceWithSignedDocument(requestContext requestContext, patientId patientId, signedDocumentSubmission signedDocumentSubmission, xdsDocumentHandle documentHandle, string reason) {
            Log.Info("Entering method...");
            xdsReplaceWithSignedDocumentOdgovor response = Execution.ExecuteAndHandleErrors<xdsReplaceWithSignedDocumentOdgovor>(() => {
                return ihAdapterService.replaceWithSignedDocument(requestContext, patientId, signedDocumentSubmission, documentHandle, reason);

            }, (returnObj, odg) => {
                if (returnObj != null) {
                    odg.xdsSignedDocumentHandle = (xdsSignedDocumentHandle)returnObj;
                }
            }, () => {
                SecurityPrecondition(60);
            });

            return response;
        }

        /// <summary>
        /// These getters return null, an empty string, false or a default when no security scheme
        /// was supplied, instead of throwing.
        /// </summary>
        public Institucija VrniInstitucijo() {
            if (varnostnaShema != null) {
                return varnostnaShema.VrniInstitucijo();
            }
            return null;
        }

        public string VrniIdBPI() {
            if (varnostnaShema != null) {
                return varnostnaShema.VrniIdBPI();
            }
            return string.Empty;
        }

        public string VrniId() {
            if (varnostnaShema != null) {
                return varnostnaShema.VrniId();
            }
            return string.Empty;
        }

        public string VrniNaziv() {
            if (varnostnaShema != null) {
                return varnostnaShema.VrniNaziv();
            }
            return string.Empty;
        }

        public bool IsFarmacevt() {
            return varnostnaShema != null && varnostnaShema.IsFarmacevt();
        }

        public bool IsSestraAdministrator() {
            return varnostnaShema != null && varnostnaShema.IsSestraAdministrator();
        }

        public List<string> VrniVloge() {
            if (varnostnaShema != null) {
                return varnostnaShema.GetUserRoles();
            }
            return null;
        }

        [OperationContract]
        public S35VirCertifikata VrniVirCertifikata() {
            if (varnostnaShema != null) {
                return varnostnaShema.VrniVirCertifikata();
            }
            // Without a security scheme, WindowsStore is reported as the certificate source.
            return S35VirCertifikata.WindowsStore;
        }

        public string GetClientCertificatePublicKey() {
            if (varnostnaShema != null) {
                return varnostnaShema.B64EncodedClientCert;
            }
            return null;
        }

        public DateTime GetTokenExpirationDate() {
            if (varnostnaShema != null) {
                return varnostnaShema.GetTokenExpirationDate();
            }
            // DateTime.MinValue stands for no session, so any comparison with the current time
            // sees it as already expired.
            return DateTime.MinValue;
        }

        public bool HasInstitutionAuthorization(string idBPI) {
            return varnostnaShema != null && varnostnaShema.HasInstitutionAuthorization(idBPI);
        }

        public bool IsAuthorized(string permission) {
            return varnostnaShema.IsAuthorized(permission);
        }

        [OperationContract]
        public VrniStatusPrijaveOdgovor VrniStatusPrijave() {
            try {
                X509Certificate2 clientCert = varnostnaShema.GetClientCertificate();
                List<string> userRoles = varnostnaShema.GetUserRoles();
                VrniStatusPrijaveOdgovor vrniStatusPrijaveOdgovor = new VrniStatusPrijaveOdgovor {
                    Status = S11StatusOperacije.OK,
                    JePrijavljen = clientCert != null,
                    IdBPI = varnostnaShema.VrniIdBPI(),
                    Id = varnostnaShema.VrniId(),
                    Name = varnostnaShema.VrniNaziv(),
                    B64EncodedClientCert = varnostnaShema.B64EncodedClientCert,
                    VirCertifikata = varnostnaShema.VrniVirCertifikata(),
                    SamlToken = GetSamlToken(true)
                };
                return vrniStatusPrijaveOdgovor;
            }
            catch (SplosnaIzjema izjema) {
                Log.Error("Napaka!", izjema);
                VrniStatusPrijaveOdgovor vrniStatusPrijaveOdgovor = new VrniStatusPrijaveOdgovor {
                    Status = izjema.Code == "UserNotLoggedIn" ? S11StatusOperacije.OK : S11StatusOperacije.Napaka,
                    JePrijavljen = false,
                };
                return vrniStatusPrijaveOdgovor;
            }
            catch (Exception e) {
                Log.Error("Napaka!", e);
                // Any other exception gives Napaka and leaves JePrijavljen at its default of
                // false.
                VrniStatusPrijaveOdgovor vrniStatusPrijaveOdgovor = new VrniStatusPrijaveOdgovor {
                    Status = S11StatusOperacije.Napaka
                };
                return vrniStatusPrijaveOdgovor;
            }
        }

        /// <summary>
        /// With checkValidity on, the 60-second re-login check runs first, so the returned token is
        /// fresh. The header bytes are decoded as UTF-8 text, and a missing token returns null.
        /// </summary>
        public string GetSamlToken(bool checkValidity) {
            if (checkValidity) {
                SecurityPrecondition(60);
            }
            byte[] securityTokenHeader = ihAdapterService.SecurityTokenHeader.Token;
            if (securityTokenHeader != null) {
                return Encoding.UTF8.GetString(securityTokenHeader);
            }
            return null;
        }

        /// <summary>
        /// Shared guard for every operation. It renews the session when the token would expire
        /// within bufferSeconds, then requires at least one of requiredGrants; an empty list of
        /// grants always passes.
        /// </summary>
        private void SecurityPrecondition(int bufferSeconds = 60, params string[] requiredGrants) {
            var clientCrt = varnostnaShema.GetClientCertificate();

            bool isAuthorized = false;

            if (!varnostnaShema.IsSamlTokenValid(bufferSeconds)) {
                Log.Info("Varnostna seja je pretekla. Izvajam ponovno prijavo.");
                // Certificate, source and institution are read before Logout, so the new Login
                // reuses the identity of the session that is ending.
                string b64EncodedCertPublicKey = Convert.ToBase64String(clientCrt.RawData);
                S35VirCertifikata virCertifikata = varnostnaShema.VrniVirCertifikata();
                Institucija institucija = varnostnaShema.VrniInstitucijo();
                var odgovor = Logout();
                if (odgovor.Status != S11StatusOperacije.OK) {
                    throw new SplosnaIzjema("Napaka ob odjavi pred ponovno prijavo (pretekla varnostna seja): " + odgovor.GetSporocilo(), odgovor.GetSporociloCode());
                }
                // A failed logout or re-login becomes a SplosnaIzjema carrying the response's
                // message and code, which stops the operation that called the guard.
                odgovor = Login(b64EncodedCertPublicKey, virCertifikata, institucija);
                if (odgovor.Status != S11StatusOperacije.OK) {
                    throw new SplosnaIzjema("Napaka ob ponovni prijavi (pretekla varnostna seja): " + odgovor.GetSporocilo(), odgovor.GetSporociloCode());
                }
            }

            if (requiredGrants != null && requiredGrants.Length > 0) {
                // A single granted permission is enough, and the loop stops at the first one
                // found.
                foreach (string grant in requiredGrants) {
                    isAuthorized = varnostnaShema.IsAuthorized(grant);
                    if (isAuthorized) {
                        break;
                    }
                }
            }
            else {
                isAuthorized = true;
            }

            if (!isAuthorized) {
                throw new SplosnaIzjema("Nimate pravic za izvajanje želene operacije.");
            }
        }
    }
}
