/*
 * Exposes a COM class whose configuration calls go to ConfigCommon and whose session, status and
 * SAML token calls go to an operations proxy. The parameterless constructor builds one
 * VarnostnaShema for Application.IH, wraps it in a CpacsService, and hands both to CpacsSetup,
 * which stores them and logs startup diagnostics. OperationsFactory builds a fresh proxy on every
 * call, so the stored scheme and service are what carries state between calls. Certificate
 * selection opens a GUI picker inside Execution.ExecuteAndHandleErrors and returns the chosen
 * certificate's raw bytes as Base64.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.IKServer;
using log4net;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Vmesniki;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using System.Diagnostics;
using Bravinex.eHealthPlatform.IK.Konfiguracija;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identity, and ClassInterfaceType.None means
    /// they reach the class only through the ICpacs interface.
    /// </summary>
    [Guid("37B361C1-977A-42B3-AE59-5C19DF4384DD")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Cpacs : ICpacs
    {
        /// <summary>
        /// These readonly fields are assigned through the ref parameters of CpacsSetup. C# allows a
        /// readonly field to be passed by ref only inside a constructor, so CpacsSetup can set them
        /// only when a constructor calls it.
        /// </summary>
        private readonly bool testMode;
        private readonly IVarnostnaShema varnostnaShema;
        private readonly ICpacsService cpacsService;

        /// <summary>
        /// The logger is named after the declaring type, found through reflection, so log output is
        /// grouped under Cpacs.
        /// </summary>
        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        /// <summary>
        /// Provides public default parameterless constructor.
        /// </summary>
        public Cpacs()
        {
            // The same scheme instance goes both into the CpacsService and into the varnostnaShema
            // field, so the web-service client and every proxy share one security scheme object.
            VarnostnaShema.VarnostnaShema vs = new VarnostnaShema.VarnostnaShema(Application.IH);
            CpacsSetup(ref testMode, false, ref cpacsService, new CpacsService(vs), ref varnostnaShema, vs);
        }

        /// <summary>
        /// Takes the values to store as separate arguments from the fields they go into. Code in
        /// the same assembly can therefore supply its own service and scheme, while the public
        /// constructor always passes testMode as false.
        /// </summary>
        internal void CpacsSetup(ref bool testModeField, bool testMode, ref ICpacsService cpacsServiceField, ICpacsService cpacsService, ref IVarnostnaShema varnostnaShemaField, IVarnostnaShema varnostnaShema)
        {
            testModeField = testMode;
            cpacsServiceField = cpacsService;
            varnostnaShemaField = varnostnaShema;

            // The cast assumes log4net's hierarchy repository. The level is raised to All so the
            // startup lines below are written whatever threshold is configured, and the finally
            // block restores the saved level even if logging throws.
            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)Log.Logger;
            var savedLogLevel = logger.Level;
            logger.Level = log4net.Core.Level.All;
            try
            {
                Log.Info("CPACS");

                // A failure while reading assembly metadata or file times is logged as an error
                // and does not stop construction.
                try
                {
                    // Logs the executing assembly's name, first with its version and then with its
                    // file's last write time.
                    if ((null != Assembly.GetExecutingAssembly())
                        && (Assembly.GetExecutingAssembly().GetName() != null))
                    {
                        if ((null != Assembly.GetExecutingAssembly().GetName().Version))
                        {
                            Log.Info(Assembly.GetExecutingAssembly().GetName().Name + ", " +
                                Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }

                        Log.Info(Assembly.GetExecutingAssembly().GetName().Name + ", " +
                            new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime.ToString());
                    }
                    // GetEntryAssembly returns null when the process was started by unmanaged
                    // code, such as a COM host, and in that case this block is skipped.
                    if ((null != Assembly.GetEntryAssembly())
                        && (Assembly.GetEntryAssembly().GetName() != null))
                    {
                        if ((null != Assembly.GetEntryAssembly().GetName().Version))
                        {
                            Log.Info(Assembly.GetEntryAssembly().GetName().Name + ", " +
                                Assembly.GetEntryAssembly().GetName().Version.ToString());
                        }

                        Log.Info(Assembly.GetEntryAssembly().GetName().Name + ", " +
                            new FileInfo(Assembly.GetEntryAssembly().Location).LastWriteTime.ToString());
                    }
                    // FileVersionInfo needs a file path, and Location is empty for an assembly
                    // loaded from bytes, hence the extra check. ProductVersion comes from the
                    // file's version resource and can differ from the assembly version logged
                    // above.
                    if ((null != Assembly.GetExecutingAssembly())
                            && (Assembly.GetExecutingAssembly().GetName() != null)
                            && (!String.IsNullOrEmpty(Assembly.GetExecutingAssembly().Location)))
                    {
                        var fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                        Log.Info(Assembly.GetExecutingAssembly().GetName().Name + ", " +
                            fvi.ProductVersion);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Logiranje osnovnih MileTra informacij je bilo neuspešno: ", ex);
                }

                // This check sits outside the inner try, so an exception here leaves the
                // constructor once the finally block has restored the log level.
                if (OperationsHelper.RunningRemote())
                {
                    Log.Info("Remote session detected.");
                    Log.Info("Client IP:" + OperationsHelper.GetClientAddress());
                }
            }
            finally
            {
                logger.Level = savedLogLevel;
            }
        }

        #endregion

        #region ICpacs

        /// <summary>
        /// Configuration does not depend on the security scheme or the service, so it is handed
        /// straight to ConfigCommon.
        /// </summary>
        public Odgovor KonfigurirajOkolje(String okolje)
        {
            return ConfigCommon.KonfigurirajOkolje(okolje);
        }

        public Odgovor Konfiguriraj(string konfiguracija)
        {
            return ConfigCommon.Konfiguriraj(konfiguracija);
        }

        public Odgovor Login(String b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija)
        {
            // The proxy is built from the stored scheme and service on every call, so Login and
            // Logout act on the same shared scheme object.
            return OperationsFactory.GetOperationsProxy(varnostnaShema, cpacsService).Login(b64EncodedCertPublicKey, virCertifikata, institucija);
        }

        public Odgovor Logout()
        {
            return OperationsFactory.GetOperationsProxy(varnostnaShema, cpacsService).Logout();
        }

        public IzbiraCertifikataOdgovor IzbiraCertifikata()
        {
            // The first lambda's result arrives as cert in the second lambda, together with the
            // response object being filled.
            return Execution.ExecuteAndHandleErrors<IzbiraCertifikataOdgovor>(() =>
            {
                return DigSigHelper.SelectCertificateGUI();
            },
                (object cert, IzbiraCertifikataOdgovor odg) =>
                {
                    // When no certificate is chosen, a SplosnaIzjema is thrown inside the
                    // callback. ExecuteAndHandleErrors therefore sees it as an error instead of
                    // returning an empty Base64RawData.
                    if (cert != null)
                    {
                        odg.Base64RawData = Convert.ToBase64String((cert as System.Security.Cryptography.X509Certificates.X509Certificate2).RawData);
                    }
                    else
                    {
                        throw new SplosnaIzjema("Digitalno potrdilo ni izbrano.");
                    }
                });
        }

        #endregion

        #region Napredni (blocking)

        public VrniStatusPrijaveOdgovor VrniStatusPrijave()
        {
            Log.Info("Entering method...");

            return OperationsFactory.GetOperationsProxy(varnostnaShema, cpacsService).VrniStatusPrijave();
        }

        #endregion Napredni (blocking)

        #region SAML

        public VrniStatusPrijaveSamlZetonOdgovor ZagotoviSamlZeton(int varnostnaRezervaSekunde)
        {
            Log.Info("Entering method...");

            // The reserve in seconds is passed to the proxy unchanged.
            return OperationsFactory.GetOperationsProxy(varnostnaShema, cpacsService).ZagotoviSamlZeton(varnostnaRezervaSekunde);
        }

        #endregion SAML
    }
}
