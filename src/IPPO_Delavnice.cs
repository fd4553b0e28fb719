/*
 * COM-visible entry point for IPPO_Delavnice queries. The constructor builds a security scheme and
 * service adapter, stores them, and logs assembly and remote-session details. Each business call
 * asks OperationsFactory for an operations proxy over those two objects and forwards to it, while
 * the configuration calls go to ConfigCommon. Login also starts an OperationsFolderServer for the
 * session, replacing any earlier one, and Logout stops it before logging out.
 */
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.IKServer;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using Bravinex.eHealthPlatform.IK.Vmesniki;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented IIPPO_Delavnice interface to COM, and
    /// the fixed Guid keeps the class identity the same for clients that use it.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.Guid("7CA24000-C18A-42D8-A873-CE8A5D064B5F")]
    public class IPPO_Delavnice : IIPPO_Delavnice
    {
        private readonly static log4net.ILog Log = Logger.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Set through IPPO_DelavniceSetup; the parameterless constructor passes false.
        /// </summary>
        private readonly bool testMode;
        private readonly IVarnostnaShema varnostnaShema;
        private readonly IIPPO_DelavniceService ippo_DelavniceService;
        /// <summary>
        /// Answers the remote session's requests from Login until Logout (remote work).
        /// </summary>
        private OperationsFolderServer folderServer;

        #region Constructor
        /// <summary>
        /// COM activation uses this parameterless constructor. The scheme is created for
        /// Application.IH, and the same instance goes both to the service adapter and to the field.
        /// </summary>
        public IPPO_Delavnice()
        {
            var varShema = new VarnostnaShema.VarnostnaShema(Application.IH);
            IPPO_DelavniceSetup(ref testMode, false, ref ippo_DelavniceService, new IPPO_DelavniceService(varShema), ref varnostnaShema, varShema);
        }

        /// <summary>
        /// Writes the three fields through ref parameters; the constructor passes its readonly
        /// fields, which C# allows only inside a constructor. All three are assigned before any
        /// logging starts.
        /// </summary>
        internal void IPPO_DelavniceSetup(
            ref bool testModeField,
            bool testMode,
            ref IIPPO_DelavniceService ippo_DelavniceServiceField,
            IIPPO_DelavniceService ippo_DelavniceService,
            ref IVarnostnaShema varnostnaShemaField,
            IVarnostnaShema varnostnaShema
        )
        {
            testModeField = testMode;
            ippo_DelavniceServiceField = ippo_DelavniceService;
            varnostnaShemaField = varnostnaShema;

            // The cast expects a log4net hierarchy logger. The level is raised to All so the
            // startup entries are written whatever the configured level, and the finally block
            // restores the saved level even if logging throws.
            var logger = (log4net.Repository.Hierarchy.Logger)Log.Logger;
            var savedLogLevel = logger.Level;

            logger.Level = log4net.Core.Level.All;

            try
            {
                Log.Info("IPPO_Delavnice");

                #region Podatki o assamblyju
                // A failure while reading assembly details is logged and not rethrown, so
                // construction continues.
                try
                {
                    if (null != System.Reflection.Assembly.GetExecutingAssembly() && null != System.Reflection.Assembly.GetExecutingAssembly().GetName())
                    {
                        if (null != System.Reflection.Assembly.GetExecutingAssembly().GetName().Version)
                        {
                            Log.Info(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ", " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());
                        }

                        Log.Info(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ", " + new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).LastWriteTime.ToString());
                    }

                    // GetEntryAssembly can return null, for example when unmanaged code such as a
                    // COM client started the process, so it is checked before use.
                    if (null != System.Reflection.Assembly.GetEntryAssembly() && null != System.Reflection.Assembly.GetEntryAssembly().GetName())
                    {
                        if (null != System.Reflection.Assembly.GetEntryAssembly().GetName().Version)
                        {
                            Log.Info(System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ", " + System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString());
                        }

                        Log.Info(System.Reflection.Assembly.GetEntryAssembly().GetName().Name + ", " + new System.IO.FileInfo(System.Reflection.Assembly.GetEntryAssembly().Location).LastWriteTime.ToString());
                    }

                    // FileVersionInfo needs a non-empty file path, and it reads the product
                    // version from that file's version resource.
                    if (null != System.Reflection.Assembly.GetExecutingAssembly() && null != System.Reflection.Assembly.GetExecutingAssembly().GetName()
                        && !string.IsNullOrEmpty(System.Reflection.Assembly.GetExecutingAssembly().Location))
                    {
                        FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
                        Log.Info(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + ", " + fvi.ProductVersion);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Logiranje osnovnih MileTra informacij je bilo neuspešno: ", ex);
                }
                #endregion

                #region Podatki o remote servisu
                // The client address is logged only in a remote session.
                if (OperationsHelper.RunningRemote())
                {
                    Log.Info("Remote session detected.");
                    Log.Info("Client IP:" + OperationsHelper.GetClientAddress());
                }
                #endregion
            }
            finally
            {
                logger.Level = savedLogLevel;
            }
        }
        #endregion

        #region IIPPO_Delavnice Members
        public Odgovor KonfigurirajOkolje(string okolje)
        {
            return ConfigCommon.KonfigurirajOkolje(okolje);
        }
        public Odgovor Konfiguriraj(string konfiguracija)
        {
            return ConfigCommon.Konfiguriraj(konfiguracija);
        }
        #endregion
        #region Login: Zunanji certifikat
        /// <summary>
        /// Prijava uporabnika z zunanjim certifikatom.
        /// </summary>
        /// <param name="b64EncodedCertPublicKey">Base64 javni kljuc uporabnikovega certifikata</param>
        /// <param name="virCertifikata">Identifikator vira certifikata, npr CA_APP</param>
        /// <param name="institucija">Institucija uporabnika.</param>
        /// <returns>Prijavljen uporabnik (v primeru uspesne prijave) ali napaka (v primeru neuspesne prijave).</returns>
        public Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija)
        {
            // A proxy is requested on each call rather than kept, and the same proxy is handed to
            // the folder server.
            IOperationsIPPO_Delavnice operations = OperationsFactory.GetOperationsProxy(varnostnaShema, ippo_DelavniceService);
            Odgovor odgovor = operations.Login(b64EncodedCertPublicKey, virCertifikata, institucija);
            // Any server from an earlier Login is disposed first, so this instance runs at most
            // one at a time.
            folderServer?.Dispose();
            folderServer = OperationsFolderServer.Start(Model.Application.IPPO_Delavnice, operations, odgovor);
            return odgovor;
        }

        /// <summary>
        /// Odjavi uporabnika.
        /// </summary>
        public Odgovor Logout()
        {
            // The server is stopped before logout; the field keeps the disposed object until the
            // next Login replaces it.
            folderServer?.Dispose();
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ippo_DelavniceService).Logout();
        }

        /// <summary>
        /// Pozove uporabnika, da izbere svoj certifikat
        /// </summary>
        public IzbiraCertifikataOdgovor IzbiraCertifikata()
        {
            // ExecuteAndHandleErrors runs the certificate picker and then fills the answer from
            // its result; null is passed as the last argument.
            return Helpers.Execution.ExecuteAndHandleErrors<IzbiraCertifikataOdgovor>(
                ()=>
                {
                    return DigSigHelper.SelectCertificateGUI();
                },
                (cert, odg) =>
                {
                    if (cert != null)
                    {
                        // RawData is the whole encoded certificate, so Base64RawData carries the
                        // full certificate and not only its public key.
                        odg.Base64RawData = System.Convert.ToBase64String((cert as System.Security.Cryptography.X509Certificates.X509Certificate2).RawData);
                    }
                    else
                    {
                        // When no certificate is selected, an exception with this message is
                        // raised inside the handling delegate.
                        throw new Model.Izjeme.SplosnaIzjema("Digitalno potrdilo ni izbrano.");
                    }
                },
                null
                );
        }

        public VrniStatusPrijaveOdgovor VrniStatusPrijave()
        {
            Log.Info("Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ippo_DelavniceService).VrniStatusPrijave();
        }
        #endregion

        #region SPLOSNO
        public GetDelavniceOdgovor GetDelavnice(string ckzRizddzIdIzv, string ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek)
        {
            Log.Info("Entering method...");
            // Doubled braces print literal braces, so values A and B appear as {A}, {B} in the
            // debug entry.
            Log.DebugFormat("{{{0}}}, {{{1}}}, {{{2}}}, {{{3}}}", ckzRizddzIdIzv, ckzRizddzIdLok, radDtmZacetek, radDtmZakljucek);
            // mock is false here; GetDelavnice_MOCK makes the same call with true.
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ippo_DelavniceService).GetDelavnice(ckzRizddzIdIzv, ckzRizddzIdLok, radDtmZacetek, radDtmZakljucek, false);
        }
        public GetDelavniceOdgovor GetDelavnice_MOCK(string ckzRizddzIdIzv, string ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek)
        {
            Log.Info("Entering method...");
            return OperationsFactory.GetOperationsProxy(varnostnaShema, ippo_DelavniceService).GetDelavnice(ckzRizddzIdIzv, ckzRizddzIdLok, radDtmZacetek, radDtmZakljucek, true);
        }
        #endregion
    }
}
