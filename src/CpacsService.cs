/*
 * Adapts the generated Cpacs web-service client, held in the base class's ws field, to
 * ICpacsService and ISecurityHeader. The constructor points the client at the configured query
 * URL, sets a user agent that carries the assembly version, and subscribes to the static
 * IKConfig.OnConfigurationChanged event so that later configuration changes repoint the client.
 * Dispose removes that subscription. Because the event is static, an instance that is never
 * disposed stays referenced by it.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Services;
using log4net;
using Bravinex.eHealthPlatform.IK.Vmesniki;
using Konfiguracija = Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK
{
    [ComVisible(false)]
    public class CpacsService : BaseServiceAdapter<Services.CpacsService.Cpacs>, ICpacsService, ISecurityHeader<SecurityToken>, IDisposable
    {
        private readonly Stopwatch stopwatch;
        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        public CpacsService(IVarnostnaShema varnostnaShema)
        {
            String version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

            ws = new Services.CpacsService.Cpacs(varnostnaShema)
            {
                Url = Konfiguracija.IKConfig.Konfiguracija.KonfiguracijaCPACS.UrlPoizvedbe,
                UserAgent = string.Format(Konfiguracija.IKConfig.UserAgent, version)
            };

            stopwatch = new Stopwatch();
            Konfiguracija.IKConfig.OnConfigurationChanged += new Konfiguracija.IKConfig.ConfigurationChanged(OnConfigurationChanged);
        }

        #endregion

        #region IDisposable members

        public void Dispose()
        {
            // A new delegate built for the same instance and method compares equal to the one
            // added in the constructor, so this removes that subscription.
            Konfiguracija.IKConfig.OnConfigurationChanged -= new Konfiguracija.IKConfig.ConfigurationChanged(OnConfigurationChanged);
        }

        #endregion

        public SecurityToken SecurityTokenHeader
        {
            get
            {
                // The token is read directly from the web-service client.
                return ws.SecurityTokenHeader;
            }
            set
            {
                // Service connections do not support passing parameters. 
            }
        }

        private void OnConfigurationChanged(Konfiguracija.Konfiguracija konfiguracija)
        {
            // A null configuration, a missing CPACS section or an empty URL leaves the client's
            // current URL in place.
            if (konfiguracija != null
                   && konfiguracija.KonfiguracijaCPACS != null
                   && !string.IsNullOrEmpty(konfiguracija.KonfiguracijaCPACS.UrlPoizvedbe))
            {
                ws.Url = konfiguracija.KonfiguracijaCPACS.UrlPoizvedbe;
            }
        }
    }
}
