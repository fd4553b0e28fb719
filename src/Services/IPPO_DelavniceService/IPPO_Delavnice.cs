/*
 * IPPO_Delavnice is an HTTP GET client proxy built the same way as the other service proxies. Its
 * token is filled from OnAuthenticated events for IPPO_Delavnice, and its certificate and cookies
 * come from InitConnection. GetDelavnice sends two IDs and a date range as a query string, with
 * the token as a Bearer header, and returns the response body as text. ProxyWebClient carries this
 * proxy's certificates and cookies into the WebClient request.
 */
namespace Bravinex.eHealthPlatform.IK.Services.IPPO_DelavniceService {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.Net;
    using System.Security.Cryptography.X509Certificates;
    using System.Windows.Forms;
    using Services;
    using IKConfig = Bravinex.eHealthPlatform.IK.Konfiguracija.IKConfig;
    
    /// <remarks/>
    public partial class IPPO_Delavnice : System.Web.Services.Protocols.HttpGetClientProtocol, ISecurityHeader<SecurityToken> {
        /// <summary>
        /// Created in the constructor and updated in place by VarnostnaShema_OnAuthenticated;
        /// GetDelavnice reads its Token for the Authorization header.
        /// </summary>
        private SecurityToken securityTokenHeader;

        public SecurityToken SecurityTokenHeader {
            get {
                return securityTokenHeader;
            }
            set {
                securityTokenHeader = value;
            }
        }

        /// <summary>
        /// Clearing first drops any earlier certificate; a null certificate or the IPPO_Delavnice
        /// DisableClientCertificate setting leaves no client certificate.
        /// </summary>
        public void InitConnection(X509Certificate2 certificate, CookieContainer cookieContainer) {
            Log.Debug("Entering method (IPPO_Delavnice)...");
            this.ClientCertificates.Clear();
            if (certificate != null && !IKConfig.Konfiguracija.KonfiguracijaIPPO_Delavnice.DisableClientCertificate) this.ClientCertificates.Add(certificate);
            this.CookieContainer = cookieContainer;
        }

        /// <summary>
        /// Logs the connection state, then turns keep-alive on and sets the idle time and TCP
        /// keep-alive on the host's shared service point.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri uri) {
            WebRequest result = base.GetWebRequest(uri);

            Log.Debug("URI = " + uri.AbsoluteUri);

            ServicePoint servicePoint = ServicePointManager.FindServicePoint(uri);
            if (servicePoint != null) Log.Debug("SP1.HC = " + servicePoint.GetHashCode());

            Log.Debug("SP1.HC = " + (result as HttpWebRequest).ServicePoint.GetHashCode());

            Log.Debug("SPM.MSPIT = " + ServicePointManager.MaxServicePointIdleTime);

            Log.Debug("SP.MIT = " + (result as HttpWebRequest).ServicePoint.MaxIdleTime);
            Log.Debug("SP.CLT = " + (result as HttpWebRequest).ServicePoint.ConnectionLeaseTimeout);

            Log.Debug("REQ.KA = " + (result as HttpWebRequest).KeepAlive);

            Log.Debug("SP.E1C = " + (result as HttpWebRequest).ServicePoint.Expect100Continue);

            (result as HttpWebRequest).ServicePoint.MaxIdleTime = 14400000;
            (result as HttpWebRequest).KeepAlive = true;
            (result as HttpWebRequest).ServicePoint.SetTcpKeepAlive(true, 180000, 180000);

            return result;
        }

        /// <summary>
        /// Only events for IPPO_Delavnice change this token and the connection group.
        /// </summary>
        private void VarnostnaShema_OnAuthenticated(Model.Application application, System.Security.SecureString samlTokenSignature, string samlTokenWOSignature, string idBPI, string idBPIOrganization, string organizationName, string connectionGroupName) {
            if (application == Model.Application.IPPO_Delavnice) {
                this.securityTokenHeader.TokenSignature = samlTokenSignature;
                this.securityTokenHeader.SamlToken = samlTokenWOSignature;
                this.securityTokenHeader.IdBPI = idBPI;
                this.securityTokenHeader.IdBPIOrganization = idBPIOrganization;
                this.ConnectionGroupName = connectionGroupName;
            }
        }

        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);


        public IPPO_Delavnice(VarnostnaShema.IVarnostnaShema varnostnaShema) {
            this.Url = global::Bravinex.eHealthPlatform.IK.Properties.Settings.Default.IKLib_IPPOWS_Delavnice;

            this.securityTokenHeader = new SecurityToken();
            varnostnaShema.OnAuthenticated += this.VarnostnaShema_OnAuthenticated;
        }

        /// <remarks/>
        public string GetDelavnice(string ckzRizddzIdIzv, string ckzRizddzIdLok, System.DateTime radDtmZacetek, System.DateTime radDtmZakljucek, bool mock) {
            // In mock mode a bundled resource string is returned without any network call, so the
            // other arguments are ignored.
            if (mock) {
                return global::Bravinex.eHealthPlatform.IK.Properties.Resources.ippoWsResponse_MOCK;
            }
            Uri uri = new Uri(this.Url);
            using (WebClient webClient = new ProxyWebClient(this)) {
                if (IKConfig.Konfiguracija.LogirajZahtevkeInOdgovore) {
                    Log.Debug("GetDelavnice REQUEST");
                    Log.DebugFormat("URL: {0}", uri);
                    // Only the date part of each DateTime is logged and sent, so any time of day
                    // is dropped.
                    Log.Debug("ckzRizddzIdIzv: " + ckzRizddzIdIzv + ", ckzRizddzIdLok: " + ckzRizddzIdLok + ", radDtmZacetek: " + radDtmZacetek.ToString("yyyy-MM-dd") + ", radDtmZakljucek: " + radDtmZakljucek.ToString("yyyy-MM-dd"));
                }
                // WebClient appends these pairs to the URL as an encoded query string when it
                // downloads.
                webClient.QueryString.Add("ckzRizddzIdIzv", ckzRizddzIdIzv);
                webClient.QueryString.Add("ckzRizddzIdLok", ckzRizddzIdLok);
                webClient.QueryString.Add("radDtmZacetek", radDtmZacetek.ToString("yyyy-MM-dd"));
                webClient.QueryString.Add("radDtmZakljucek", radDtmZakljucek.ToString("yyyy-MM-dd"));

                webClient.Headers.Add(HttpRequestHeader.UserAgent, this.UserAgent);
                // The raw token bytes are Base64-encoded; Convert.ToBase64String throws on a null
                // array, so authentication must have set Token before this call.
                webClient.Headers.Add(HttpRequestHeader.Authorization, $"Bearer {Convert.ToBase64String(this.SecurityTokenHeader.Token)}");
                webClient.Encoding = System.Text.Encoding.UTF8;

                // SecurityProtocol is process-wide: it is forced to TLS 1.2 for this download and
                // restored in finally, and other threads see TLS 1.2 while the call runs.
                var oldProtocol = ServicePointManager.SecurityProtocol;
                try {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    // The body is decoded as UTF-8 because Encoding was set above.
                    string response = webClient.DownloadString(uri);
                    if (IKConfig.Konfiguracija.LogirajZahtevkeInOdgovore) {
                        Log.Debug("GetDelavnice RESULT");
                        Log.Debug(response ?? "");
                    }
                    return response;
                }
                catch (WebException ex) {
                    // An HTTP error that carries a response has its body returned like a success,
                    // so callers cannot tell the two apart by the return value; failures with no
                    // response, such as connection errors, are rethrown.
                    if (ex.Response != null){
                        string response = new System.IO.StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                        if (IKConfig.Konfiguracija.LogirajZahtevkeInOdgovore){
                            Log.Debug("GetDelavnice RESULT (ERROR)");
                            Log.Debug(response ?? "");
                        }
                        return response;
                    }
                    else {
                        throw ex;
                    }
                }
                finally {
                    ServicePointManager.SecurityProtocol = oldProtocol;
                }
            }
        }

        /// <summary>
        /// A WebClient whose requests carry the proxy's client certificates and cookies, as set by
        /// InitConnection.
        /// </summary>
        private class ProxyWebClient : WebClient {
            /// <summary>
            /// The request gets the proxy's own certificate collection and cookie container
            /// objects, so values set later by InitConnection also apply.
            /// </summary>
            private readonly IPPO_Delavnice proxy;

            public ProxyWebClient(IPPO_Delavnice proxy) {
                this.proxy = proxy;
            }

            /// <summary>
            /// The cast assumes an http or https address.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address) {
                HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
                request.ClientCertificates = proxy.ClientCertificates;
                request.CookieContainer = proxy.CookieContainer;
                return request;
            }
        }
    }
}
