/*
 * Exposes a COM class that follows the same pattern as Cpacs, but builds its security scheme for
 * Application.IhServices and wraps it in an IHServicesService. In addition, it runs an
 * OperationsFolderServer for each logged-in session and forwards document-notification polling.
 * Login starts the folder server with the same proxy that performed the login and the login
 * response. Logout, or a repeated Login, disposes the server that is running. Every other call
 * builds a fresh proxy from the stored scheme and service.
 */
using System;
using System.Diagnostics;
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
using Bravinex.eHealthPlatform.IK.Model.IH;
using Bravinex.eHealthPlatform.IK.Konfiguracija;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identity, and ClassInterfaceType.None means
    /// they reach the class only through iIHServices.
    /// </summary>
    [Guid("44B21C6B-42B4-4E3D-9CFA-5CF6C32122B9")]
    [ClassInterface(ClassInterfaceType.None)]
    public class IHServices : iIHServices
    {
        /// <summary>
        /// These readonly fields are assigned through the ref parameters of IHServicesSetup, which
        /// therefore must be called from a constructor.
        /// </summary>
        private readonly bool testMode;
        private readonly IVarnostnaShema varnostnaShema;
        private readonly IIHServicesService ihServices;
        /// <summary>
        /// Answers the remote session's requests from Login until Logout (remote work).
        /// </summary>
        private OperationsFolderServer folderServer;

        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors

        /// <summary>
        /// Provides public default parameterless constructor.
        /// </summary>
        public IHServices()
        {
            VarnostnaShema.VarnostnaShema vs = new VarnostnaShema.VarnostnaShema(Application.IhServices);
            // One scheme instance is shared by the service adapter and the varnostnaShema field.
            IHServicesSetup(ref testMode, false, ref ihServices, new IHServicesService(vs), ref varnostnaShema, vs);
        }

        /// <summary>
        /// Stores the given values, then logs the assembly name, version, file time and product
        /// version, and any remote-session client address, with the log level temporarily forced to
        /// All.
        /// </summary>
        internal void IHServicesSetup(ref bool testModeField, bool testMode, ref IIHServicesService ihServicesField, IIHServicesService ihServices, ref IVarnostnaShema varnostnaShemaField, IVarnostnaShema varnostnaShema)
        {
            testModeField = testMode;
            ihServicesField = ihServices;
            varnostnaShemaField = varnostnaShema;

            log4net.Repository.Hierarchy.Logger logger = (log4net.Repository.Hierarchy.Logger)Log.Logger;
            var savedLogLevel = logger.Level;
            // The log level is raised only for the duration of the startup lines and is restored
            // in the finally block.
            logger.Level = log4net.Core.Level.All;
            try
            {
                Log.Info("IHServices");

                // Metadata failures are logged and swallowed, so they cannot prevent construction.
                try
                {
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
                    // When a COM host starts the process, there is no managed entry assembly and
                    // this block is skipped.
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
                    // FileVersionInfo needs a real file path, and Location is empty for an
                    // assembly loaded from bytes.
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

                // This check is outside the inner try, so an exception here propagates after the
                // log level has been restored.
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

        #region IIHServices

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
            // The proxy is kept in a local so that the object that performed the login is the same
            // one the folder server later uses.
            IOperationsIHServices operations = OperationsFactory.GetOperationsProxy(varnostnaShema, ihServices);
            Odgovor odgovor = operations.Login(b64EncodedCertPublicKey, virCertifikata, institucija);
            // Any previous server is disposed first, so calling Login twice does not leave two
            // servers running. Start receives the login response whatever it contains, so any
            // check of login success is left to OperationsFolderServer.
            folderServer?.Dispose();
            folderServer = OperationsFolderServer.Start(Application.IhServices, operations, odgovor);
            return odgovor;
        }

        public Odgovor Logout()
        {
            // The folder server is stopped before the logout request is sent. The field keeps the
            // disposed instance, so a later Logout or Login calls Dispose on it again.
            folderServer?.Dispose();
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihServices).Logout();
        }

        public IzbiraCertifikataOdgovor IzbiraCertifikata()
        {
            return Execution.ExecuteAndHandleErrors<IzbiraCertifikataOdgovor>(() =>
            {
                return DigSigHelper.SelectCertificateGUI();
            },
                (object cert, IzbiraCertifikataOdgovor odg) =>
                {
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

        public VrniStatusPrijaveOdgovor VrniStatusPrijave()
        {
            Log.Info("Entering method...");

            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihServices).VrniStatusPrijave();
        }

        public documentNotificationResponseOdgovor pollDocumentNotifications(requestContext requestContext, documentNotificationRequest request)
        {
            Log.Info("Entering method...");
            // The request context and the request are passed to the proxy unchanged.
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ihServices).pollDocumentNotifications(requestContext, request);
        }

        /// <summary>
        /// Returns defaultValue for null, empty or undefined input. Enum.IsDefined with a string
        /// matches names only and is case-sensitive, so with an enum member named Red, "Red" parses
        /// to that member but "red" or "0" returns the default. TEnum must be an enum type, or
        /// Enum.IsDefined throws.
        /// </summary>
        protected static TEnum ToEnum<TEnum>(string strEnumValue, TEnum defaultValue)
        {
            if (String.IsNullOrEmpty(strEnumValue) || !Enum.IsDefined(typeof(TEnum), strEnumValue))
            {
                return defaultValue;
            }
            return (TEnum)Enum.Parse(typeof(TEnum), strEnumValue);
        }

        #endregion IIHServices
    }
}
