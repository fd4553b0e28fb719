/*
 * Cpacs is an HTTP GET client proxy that keeps a SecurityToken and fills it from the security
 * scheme's OnAuthenticated event when that event is for the Cpacs application. The constructor
 * sets the URL from settings, creates the token and subscribes to the event. InitConnection then
 * supplies the client certificate and cookie container. GetWebRequest logs each request's
 * connection state and keeps connections alive.
 */
namespace Bravinex.eHealthPlatform.IK.Services.CpacsService {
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
    public partial class Cpacs : System.Web.Services.Protocols.HttpGetClientProtocol, ISecurityHeader<SecurityToken>{
        /// <summary>
        /// Created in the constructor and then filled in place by VarnostnaShema_OnAuthenticated,
        /// so a token assigned through the setter is the object that later authentications write
        /// into.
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
        /// The certificates are cleared first so that a repeated call drops the previous
        /// certificate; a null certificate or the CPACS DisableClientCertificate setting leaves the
        /// collection empty.
        /// </summary>
        public void InitConnection(X509Certificate2 certificate, CookieContainer cookieContainer) {
            Log.Debug("Entering method (CPACS)...");
            this.ClientCertificates.Clear();
            if (certificate != null && !IKConfig.Konfiguracija.KonfiguracijaCPACS.DisableClientCertificate) this.ClientCertificates.Add(certificate);
            this.CookieContainer = cookieContainer;
        }
        /// <summary>
        /// Logs the URI and the state of the service point, then turns keep-alive on, sets
        /// MaxIdleTime and enables TCP keep-alive probes. These settings apply to the service point
        /// that is shared by every request to the same host. The casts assume the request is an
        /// HttpWebRequest.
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
        /// Receives authentications for every application but changes the token only for Cpacs;
        /// ConnectionGroupName puts this proxy's later requests into that named connection group on
        /// the service point.
        /// </summary>
        private void VarnostnaShema_OnAuthenticated(Model.Application application, System.Security.SecureString samlTokenSignature, string samlTokenWOSignature, string idBPI, string idBPIOrganization, string organizationName, string connectionGroupName) {
            if (application == Model.Application.Cpacs) {
                this.securityTokenHeader.TokenSignature = samlTokenSignature;
                this.securityTokenHeader.SamlToken = samlTokenWOSignature;
                this.securityTokenHeader.IdBPI = idBPI;
                this.securityTokenHeader.IdBPIOrganization = idBPIOrganization;
                this.ConnectionGroupName = connectionGroupName;
            }
        }

        private static readonly log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The subscription keeps this proxy reachable for as long as the security scheme object
        /// lives.
        /// </summary>
        public Cpacs(VarnostnaShema.IVarnostnaShema varnostnaShema) {
            this.Url = global::Bravinex.eHealthPlatform.IK.Properties.Settings.Default.IKLib_Cpacs;

            this.securityTokenHeader = new SecurityToken();
            varnostnaShema.OnAuthenticated += this.VarnostnaShema_OnAuthenticated;
        }
    }
}
