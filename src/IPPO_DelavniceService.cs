/*
 * Wraps the IPPO_Delavnice web service client for the rest of the program. The constructor points
 * the client at the configured UrlPoizvedbe with a user agent that includes the assembly version.
 * GetDelavnice forwards its arguments unchanged and returns the service's string. Configuration
 * changes move the client to a new URL until Dispose detaches the handler.
 */
using System;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using System.Diagnostics;

namespace Bravinex.eHealthPlatform.IK
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IPPO_DelavniceService : BaseServiceAdapter<Bravinex.eHealthPlatform.IK.Services.IPPO_DelavniceService.IPPO_Delavnice>, IIPPO_DelavniceService, Services.ISecurityHeader<Services.SecurityToken>, IDisposable
    {
        private readonly Stopwatch stopwatch;

        #region Constructor
        public IPPO_DelavniceService(VarnostnaShema.IVarnostnaShema varnostnaShema)
        {
            var version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
            ws = new Bravinex.eHealthPlatform.IK.Services.IPPO_DelavniceService.IPPO_Delavnice(varnostnaShema)
            {
                Url = IKConfig.Konfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe,
                UserAgent = string.Format(IKConfig.UserAgent, version)
            };
            stopwatch = new Stopwatch();
            IKConfig.OnConfigurationChanged += OnConfigurationChanged;
        }
        /// <summary>
        /// Detaches the configuration handler added in the constructor.
        /// </summary>
        public void Dispose()
        {
            IKConfig.OnConfigurationChanged -= OnConfigurationChanged;
        }
        #endregion

        #region ISecurityHeader<SecurityToken> Members
        /// <summary>
        /// The setter ignores any value, so the token can only be read from the wrapped client.
        /// </summary>
        public Services.SecurityToken SecurityTokenHeader
        {
            get { return ws.SecurityTokenHeader; }
            set { }
        }
        #endregion

        #region Interface implementations
        /// <summary>
        /// mock reaches the service as given, with no local handling.
        /// </summary>
        public string GetDelavnice(string ckzRizddzIdIzv, string ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek, bool mock)
        {
            return ws.GetDelavnice(ckzRizddzIdIzv, ckzRizddzIdLok, radDtmZacetek, radDtmZakljucek, mock);
        }
        #endregion

        #region Konfiguracija
        /// <summary>
        /// A null configuration, a missing IPPO_Delavnice section or an empty URL keeps the current
        /// address.
        /// </summary>
        private void OnConfigurationChanged(Konfiguracija.Konfiguracija konfiguracija)
        {
            if (konfiguracija != null)
            {
                if (konfiguracija.KonfiguracijaIPPO_Delavnice != null && !String.IsNullOrEmpty(konfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe))
                {
                    ws.Url = konfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe;
                }
            }
        }
        #endregion

        private readonly static log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
