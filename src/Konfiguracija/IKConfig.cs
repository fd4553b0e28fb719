/*
 * Holds the library's single active configuration in a static field, along with the rules for
 * replacing it. The field starts from application settings, where one production flag picks
 * between production and test endpoints for the security-token service and the four service
 * sections. Configure parses an XML string into a new configuration and gives it empty service
 * sections where the XML had none. It then copies every missing or unspecified value from the
 * previous configuration, and only then raises OnConfigurationChanged. The three GetConfig methods
 * only build and return ready-made configurations and never touch the active one.
 */
using Bravinex.eHealthPlatform.IK.Model;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Properties;
using Environment = Bravinex.eHealthPlatform.IK.Model.Environment;

namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    /// <summary>
    /// Konfiguracija klientske knjižnice. Na voljo so različne metode za dostop do različnih vrst konfiguracije,
    /// npr. za pridobivanje konfiguracije za produkcijsko ali razvojno okolje.
    /// </summary>
    [ComVisible(false)]
    public class IKConfig
    {
        /// <summary>
        /// Format string with a single {0} placeholder that the caller fills in; formatting it with
        /// "abc" gives "IK/abc".
        /// </summary>
        public const string UserAgent = "IK/{0}";
        /// <summary>
        /// Lookup table from an application and environment pair to the matching application
        /// setting value. It has eight entries, one Test and one Production entry for each of the
        /// four applications, and is built once when the class is initialized.
        /// </summary>
        public static readonly IDictionary<AppEnvironment, string> Deployments =
            new Dictionary<AppEnvironment, string>
            {
                {new AppEnvironment { Application = Application.IH, Environment = Environment.Test }, Settings.Default.IKLib_ihService_IhAdapter_Test_Application},
                {new AppEnvironment { Application = Application.IH, Environment = Environment.Production }, Settings.Default.IKLib_ihService_IhAdapter_Application},
                {new AppEnvironment { Application = Application.IPPO_Delavnice, Environment = Environment.Test }, Settings.Default.IKLib_IPPOWS_Delavnice_Test_Application},
                {new AppEnvironment { Application = Application.IPPO_Delavnice, Environment = Environment.Production }, Settings.Default.IKLib_IPPOWS_Delavnice_Application},
                {new AppEnvironment { Application = Application.IhServices, Environment = Environment.Test }, Settings.Default.IKLib_ihService_IhServices_Test_Application},
                {new AppEnvironment { Application = Application.IhServices, Environment = Environment.Production }, Settings.Default.IKLib_ihService_IhServices_Application},
                {new AppEnvironment { Application = Application.Cpacs, Environment = Environment.Test }, Settings.Default.IKLib_Cpacs_Test_Application},
                {new AppEnvironment { Application = Application.Cpacs, Environment = Environment.Production }, Settings.Default.IKLib_Cpacs_Application}
            };
        /// <summary>
        /// Logger for IKConfig itself. Inside this static initializer the current method's
        /// declaring type is this class, so no instance is needed.
        /// </summary>
        private static readonly ILog Log = Bravinex.eHealthPlatform.IK.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The active configuration, created at type initialization from application settings. When
        /// IKLib_Production is true it takes the production URLs and log level Zahtevki; otherwise
        /// it takes the test URLs and Informativno. Every Specified flag set here is true except
        /// the one for LogirajZahtevkeInOdgovore. CasovnaDiagnostika, RegistrirajPKPotrdilo and
        /// ImenikLogiranja are not set, so they keep the type's defaults. This object is the
        /// fallback source for the first Configure call, which replaces the reference wholesale.
        /// </summary>
        private static Konfiguracija konfiguracija = new Konfiguracija
        {
            NivoLogiranja = Settings.Default.IKLib_Production ? (int) NivoLogiranja.Zahtevki : (int) NivoLogiranja.Informativno,
            NivoLogiranjaSpecified = true,
            LogirajZahtevkeInOdgovore = false,
            LogirajZahtevkeInOdgovoreSpecified = false,
            UrlVarnostnaShema =
                Settings.Default.IKLib_Production ? Settings.Default.IKLIB_EueZVSSTSUrl : Settings.Default.IKLIB_EueZVSSTSUrl_Test,
            NamestiVTKorenskaPotrdila = true,
            NamestiVTKorenskaPotrdilaSpecified = true,
            NamestiPKKorenskaPotrdila = true,
            NamestiPKKorenskaPotrdilaSpecified = true,
            KonfiguracijaIH = new KonfiguracijaIH
            {
                UrlPoizvedbe = Settings.Default.IKLib_Production ? Settings.Default.IKLib_ihService_IhAdapter : Settings.Default.IKLib_ihService_IhAdapter_Test,
                DisableClientCertificate = Settings.Default.IKLib_ihService_IhAdapter_DisableClientCertificate,
                DisableClientCertificateSpecified = true,
                SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhAdapter_SamlAvtZetonRazlicica
            },
            KonfiguracijaIPPO_Delavnice = new KonfiguracijaIPPO_Delavnice
            {
                UrlPoizvedbe =
                    Settings.Default.IKLib_Production ? Settings.Default.IKLib_IPPOWS_Delavnice : Settings.Default.IKLib_IPPOWS_Delavnice_Test,
                DisableClientCertificate = Settings.Default.IKLib_IPPOWS_Delavnice_DisableClientCertificate,
                DisableClientCertificateSpecified = true,
                SamlAvtZetonRazlicica = Settings.Default.IKLib_IPPOWS_Delavnice_SamlAvtZetonRazlicica
            },
            KonfiguracijaIHServices = new KonfiguracijaIHServices
            {
                UrlPoizvedbe =
                    Settings.Default.IKLib_Production ? Settings.Default.IKLib_ihService_IhServices : Settings.Default.IKLib_ihService_IhServices_Test,
                DisableClientCertificate = Settings.Default.IKLib_ihService_IhServices_DisableClientCertificate,
                DisableClientCertificateSpecified = true,
                SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhServices_SamlAvtZetonRazlicica
            },
            KonfiguracijaCPACS = new KonfiguracijaCpacs
            {
                UrlPoizvedbe =
                    Settings.Default.IKLib_Production ? Settings.Default.IKLib_Cpacs : Settings.Default.IKLib_Cpacs_Test,
                DisableClientCertificate = Settings.Default.IKLib_Cpacs_DisableClientCertificate,
                DisableClientCertificateSpecified = true,
                SamlAvtZetonRazlicica = Settings.Default.IKLib_Cpacs_SamlAvtZetonRazlicica
            },
            CakajNaOdgovor = Settings.Default.FileWaitTimeoutMiliseconds,
            CakajNaOdgovorSpecified = true,
            LokalnaMapa = Settings.Default.LocalDirectory,
            OddaljenaMapa = Settings.Default.RemoteDirectory,
            IzbrisiDatotekoPoBranju = Settings.Default.DeleteFileAfterRead,
            IzbrisiDatotekoPoBranjuSpecified = true,
            OmogociOddaljenoDelo = Settings.Default.EnableRemote,
            OmogociOddaljenoDeloSpecified = true
        };

        /// <summary>
        /// Vrne razvojno konfiguracijo za vsa razvojna zakljucna mesta znotraj e-Recepta
        /// </summary>
        public static Konfiguracija GetConfig_Test()
        {
            // Builds a new object on every call and does not install it. The security-token URL
            // takes the first entry of VarnostnaShema.TestUrls and appends a fixed service path,
            // and every service URL comes from the _Test settings. This is the only builder here
            // that turns on CasovnaDiagnostika. Fields it does not name, such as the file-exchange
            // folders and the wait time, stay at the Konfiguracija defaults.
            return new Konfiguracija
            {
                NivoLogiranja = (int) NivoLogiranja.Informativno,
                NivoLogiranjaSpecified = true,
                LogirajZahtevkeInOdgovore = true,
                LogirajZahtevkeInOdgovoreSpecified = true,
                CasovnaDiagnostika = true,
                CasovnaDiagnostikaSpecified = true,
                UrlVarnostnaShema = $"https://{VarnostnaShema.VarnostnaShema.TestUrls[0]}/VS.wsAuthToken/services/PicketLinkSTS12",
                KonfiguracijaIH = new KonfiguracijaIH
                {
                    UrlPoizvedbe = Settings.Default.IKLib_ihService_IhAdapter_Test,
                    DisableClientCertificate = Settings.Default.IKLib_ihService_IhAdapter_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhAdapter_SamlAvtZetonRazlicica
                },
                KonfiguracijaIPPO_Delavnice = new KonfiguracijaIPPO_Delavnice
                {
                    UrlPoizvedbe = Settings.Default.IKLib_IPPOWS_Delavnice_Test,
                    DisableClientCertificate = Settings.Default.IKLib_IPPOWS_Delavnice_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_IPPOWS_Delavnice_SamlAvtZetonRazlicica
                },
                KonfiguracijaIHServices = new KonfiguracijaIHServices
                {
                    UrlPoizvedbe = Settings.Default.IKLib_ihService_IhServices_Test,
                    DisableClientCertificate =
                        Settings.Default.IKLib_ihService_IhServices_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhServices_SamlAvtZetonRazlicica
                },
                KonfiguracijaCPACS = new KonfiguracijaCpacs
                {
                    UrlPoizvedbe = Settings.Default.IKLib_Cpacs_Test,
                    DisableClientCertificate = Settings.Default.IKLib_Cpacs_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_Cpacs_SamlAvtZetonRazlicica
                }
            };
        }

        /// <summary>
        /// Vrne produkcijsko konfiguracijo za vsa produkcijska zakljucna mesta znotraj e-Recepta
        /// </summary>
        public static Konfiguracija GetConfig_Produkcija()
        {
            // Production counterpart of GetConfig_Test. It uses the first ProductionUrls entry for
            // the token service and the non-_Test settings for every service URL. Request and
            // response logging is off with its Specified flag false, the same pair the static
            // default uses.
            return new Konfiguracija
            {
                NivoLogiranja = (int) NivoLogiranja.Informativno,
                NivoLogiranjaSpecified = true,
                LogirajZahtevkeInOdgovore = false,
                LogirajZahtevkeInOdgovoreSpecified = false,
                UrlVarnostnaShema = $"https://{VarnostnaShema.VarnostnaShema.ProductionUrls[0]}/VS.wsAuthToken/services/PicketLinkSTS12",
                KonfiguracijaIH = new KonfiguracijaIH
                {
                    UrlPoizvedbe = Settings.Default.IKLib_ihService_IhAdapter,
                    DisableClientCertificate = Settings.Default.IKLib_ihService_IhAdapter_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhAdapter_SamlAvtZetonRazlicica
                },
                KonfiguracijaIPPO_Delavnice = new KonfiguracijaIPPO_Delavnice
                {
                    UrlPoizvedbe = Settings.Default.IKLib_IPPOWS_Delavnice,
                    DisableClientCertificate = Settings.Default.IKLib_IPPOWS_Delavnice_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_IPPOWS_Delavnice_SamlAvtZetonRazlicica
                },
                KonfiguracijaIHServices = new KonfiguracijaIHServices
                {
                    UrlPoizvedbe = Settings.Default.IKLib_ihService_IhServices,
                    DisableClientCertificate = Settings.Default.IKLib_ihService_IhServices_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhServices_SamlAvtZetonRazlicica
                },
                KonfiguracijaCPACS = new KonfiguracijaCpacs
                {
                    UrlPoizvedbe = Settings.Default.IKLib_Cpacs,
                    DisableClientCertificate = Settings.Default.IKLib_Cpacs_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_Cpacs_SamlAvtZetonRazlicica
                }
            };
        }

        /// <summary>
        ///     Vrne konfiguracijo z nastavitvami za razvojno okolje
        /// </summary>
        public static Konfiguracija GetConfig_Razvoj()
        {
            // Differs from GetConfig_Test only in two ways: the token-service host comes from
            // DevelopmentUrls, and CasovnaDiagnostika is left unset. The service URLs are the same
            // _Test settings, and request and response logging is on.
            return new Konfiguracija
            {
                NivoLogiranja = (int) NivoLogiranja.Informativno,
                NivoLogiranjaSpecified = true,
                LogirajZahtevkeInOdgovore = true,
                LogirajZahtevkeInOdgovoreSpecified = true,
                UrlVarnostnaShema =
                    $"https://{VarnostnaShema.VarnostnaShema.DevelopmentUrls[0]}/VS.wsAuthToken/services/PicketLinkSTS12",
                KonfiguracijaIH = new KonfiguracijaIH
                {
                    UrlPoizvedbe = Settings.Default.IKLib_ihService_IhAdapter_Test,
                    DisableClientCertificate = Settings.Default.IKLib_ihService_IhAdapter_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhAdapter_SamlAvtZetonRazlicica
                },
                KonfiguracijaIPPO_Delavnice = new KonfiguracijaIPPO_Delavnice
                {
                    UrlPoizvedbe = Settings.Default.IKLib_IPPOWS_Delavnice_Test,
                    DisableClientCertificate = Settings.Default.IKLib_IPPOWS_Delavnice_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_IPPOWS_Delavnice_SamlAvtZetonRazlicica
                },
                KonfiguracijaIHServices = new KonfiguracijaIHServices
                {
                    UrlPoizvedbe = Settings.Default.IKLib_ihService_IhServices_Test,
                    DisableClientCertificate =
                        Settings.Default.IKLib_ihService_IhServices_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_ihService_IhServices_SamlAvtZetonRazlicica
                },
                KonfiguracijaCPACS = new KonfiguracijaCpacs
                {
                    UrlPoizvedbe = Settings.Default.IKLib_Cpacs_Test,
                    DisableClientCertificate = Settings.Default.IKLib_Cpacs_DisableClientCertificate,
                    DisableClientCertificateSpecified = true,
                    SamlAvtZetonRazlicica = Settings.Default.IKLib_Cpacs_SamlAvtZetonRazlicica
                }
            };
        }

        /// <summary>
        ///     Event to be raised whenever the configuration changes.
        ///     <see cref="Konfiguracija" /> property will be set to the new configuration prior to the event being raised.
        /// </summary>
        public static event ConfigurationChanged OnConfigurationChanged;

        /// <summary>
        /// Manages all the configuration for the library.
        /// </summary>
        public static Konfiguracija Konfiguracija => konfiguracija;

        /// <summary>
        /// Load configuration XML string into memory
        /// </summary>
        /// <param name="configuration">Sets the configuration from a properly formatted XML configuration</param>
        public static void Configure(string configuration)
        {
            // The whole XML text is written to the Info log before parsing, so everything the
            // configuration contains appears in the log at that level.
            Log.Info("Receiving configuration data:");
            Log.Info(configuration);

            try
            {
                // Kept so that RestoreUnchangedConfiguration can copy in the values the new XML
                // leaves out.
                var oldConfig = konfiguracija;
                // Parses the XML into a fresh Konfiguracija and makes it the active object
                // immediately. A parse failure goes to the catch below.
                konfiguracija = Helpers.SerializationHelper.Deserialize<Konfiguracija>(configuration);

                // The XML may omit whole service sections, so each missing one becomes an empty
                // instance and the merge below can read and fill its fields instead of hitting
                // null. An empty section whose strings are empty and whose flags are unset then
                // takes all its values from the old configuration. For example, XML with no
                // KonfiguracijaCPACS element keeps the previous CPACS URL, certificate switch and
                // token version.
                if (konfiguracija.KonfiguracijaIH == null)
                {
                    konfiguracija.KonfiguracijaIH = new KonfiguracijaIH();
                }
                if (konfiguracija.KonfiguracijaIPPO_Delavnice == null)
                {
                    konfiguracija.KonfiguracijaIPPO_Delavnice = new KonfiguracijaIPPO_Delavnice();
                }
                if (konfiguracija.KonfiguracijaIHServices == null)
                {
                    konfiguracija.KonfiguracijaIHServices = new KonfiguracijaIHServices();
                }
                if (konfiguracija.KonfiguracijaCPACS == null)
                {
                    konfiguracija.KonfiguracijaCPACS = new KonfiguracijaCpacs();
                }

                // Must run after the null checks above because it reads every section of both
                // objects. The old object's sections are also non-null: the static default fills
                // all four, and every configuration installed here has had them filled.
                RestoreUnchangedConfiguration(oldConfig);

                // Raised only after the merge, so handlers receive the finished configuration, the
                // same object the Konfiguracija property now returns. With no subscribers the
                // null-conditional call does nothing. An exception thrown by a handler is caught
                // below and reported as a configuration error.
                OnConfigurationChanged?.Invoke(konfiguracija);
            }
            catch (Exception ex)
            {
                // Any failure, whether in parsing, merging or a handler, is logged with its
                // message and stack trace. It is then rethrown as SplosnaIzjema carrying only the
                // message text, so callers see that one exception type.
                Log.Error("Error while handling configuration request: " + ex.Message);
                Log.Error(ex.StackTrace);
                throw new Model.Izjeme.SplosnaIzjema("Napaka pri izvedbi konfiguracije: " + ex.Message);
            }
        }

        /// <summary>
        /// Na mestih, kjer se konfiguracija ob prireditvi ni navedena, nastavi tako, da ohrani staro konfiguracijo.
        /// </summary>
        private static void RestoreUnchangedConfiguration(Konfiguracija prejsnjaKonfiguracija)
        {
            if (String.IsNullOrEmpty(konfiguracija.UrlVarnostnaShema))
            {
                konfiguracija.UrlVarnostnaShema = prejsnjaKonfiguracija.UrlVarnostnaShema;
                Log.Debug("Restoring VS URL to " + konfiguracija.UrlVarnostnaShema);
            }
            // Each of the four service sections gets the same three checks. The URL and the token
            // version follow the empty-string rule, and the certificate switch follows its
            // Specified flag.
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaIH.UrlPoizvedbe))
            {
                konfiguracija.KonfiguracijaIH.UrlPoizvedbe = prejsnjaKonfiguracija.KonfiguracijaIH.UrlPoizvedbe;
            }
            // Rule for value settings: the Specified flag, not the value, tells whether the XML
            // gave the setting, since false or zero is a legal value. When it is unspecified, both
            // the value and the flag are copied, so an old unspecified flag stays unspecified. For
            // example, with old DisableClientCertificate true and specified and the new XML
            // silent, the result is true and specified; XML giving false and specified keeps
            // false.
            if (!konfiguracija.KonfiguracijaIH.DisableClientCertificateSpecified)
            {
                konfiguracija.KonfiguracijaIH.DisableClientCertificate = prejsnjaKonfiguracija.KonfiguracijaIH.DisableClientCertificate;
                konfiguracija.KonfiguracijaIH.DisableClientCertificateSpecified = prejsnjaKonfiguracija.KonfiguracijaIH.DisableClientCertificateSpecified;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaIH.SamlAvtZetonRazlicica))
            {
                konfiguracija.KonfiguracijaIH.SamlAvtZetonRazlicica = prejsnjaKonfiguracija.KonfiguracijaIH.SamlAvtZetonRazlicica;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe))
            {
                konfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe = prejsnjaKonfiguracija.KonfiguracijaIPPO_Delavnice.UrlPoizvedbe;
            }
            if (!konfiguracija.KonfiguracijaIPPO_Delavnice.DisableClientCertificateSpecified)
            {
                konfiguracija.KonfiguracijaIPPO_Delavnice.DisableClientCertificate = prejsnjaKonfiguracija.KonfiguracijaIPPO_Delavnice.DisableClientCertificate;
                konfiguracija.KonfiguracijaIPPO_Delavnice.DisableClientCertificateSpecified = prejsnjaKonfiguracija.KonfiguracijaIPPO_Delavnice.DisableClientCertificateSpecified;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaIPPO_Delavnice.SamlAvtZetonRazlicica))
            {
                konfiguracija.KonfiguracijaIPPO_Delavnice.SamlAvtZetonRazlicica = prejsnjaKonfiguracija.KonfiguracijaIPPO_Delavnice.SamlAvtZetonRazlicica;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaIHServices.UrlPoizvedbe))
            {
                konfiguracija.KonfiguracijaIHServices.UrlPoizvedbe = prejsnjaKonfiguracija.KonfiguracijaIHServices.UrlPoizvedbe;
            }
            if (!konfiguracija.KonfiguracijaIHServices.DisableClientCertificateSpecified)
            {
                konfiguracija.KonfiguracijaIHServices.DisableClientCertificate = prejsnjaKonfiguracija.KonfiguracijaIHServices.DisableClientCertificate;
                konfiguracija.KonfiguracijaIHServices.DisableClientCertificateSpecified = prejsnjaKonfiguracija.KonfiguracijaIHServices.DisableClientCertificateSpecified;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaIHServices.SamlAvtZetonRazlicica))
            {
                konfiguracija.KonfiguracijaIHServices.SamlAvtZetonRazlicica = prejsnjaKonfiguracija.KonfiguracijaIHServices.SamlAvtZetonRazlicica;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaCPACS.UrlPoizvedbe))
            {
                konfiguracija.KonfiguracijaCPACS.UrlPoizvedbe = prejsnjaKonfiguracija.KonfiguracijaCPACS.UrlPoizvedbe;
            }
            if (!konfiguracija.KonfiguracijaCPACS.DisableClientCertificateSpecified)
            {
                konfiguracija.KonfiguracijaCPACS.DisableClientCertificate = prejsnjaKonfiguracija.KonfiguracijaCPACS.DisableClientCertificate;
                konfiguracija.KonfiguracijaCPACS.DisableClientCertificateSpecified = prejsnjaKonfiguracija.KonfiguracijaCPACS.DisableClientCertificateSpecified;
            }
            if (String.IsNullOrEmpty(konfiguracija.KonfiguracijaCPACS.SamlAvtZetonRazlicica))
            {
                konfiguracija.KonfiguracijaCPACS.SamlAvtZetonRazlicica = prejsnjaKonfiguracija.KonfiguracijaCPACS.SamlAvtZetonRazlicica;
            }
            // The top-level settings follow, using the same two rules. XML that omits the log
            // level keeps the previous one, for example Zahtevki from the static default in
            // production.
            if (!konfiguracija.NivoLogiranjaSpecified)
            {
                konfiguracija.NivoLogiranja = prejsnjaKonfiguracija.NivoLogiranja;
                konfiguracija.NivoLogiranjaSpecified = prejsnjaKonfiguracija.NivoLogiranjaSpecified;
            }
            // In the static default this flag is false, so copying it forward leaves the setting
            // marked unspecified until some XML sets it explicitly.
            if (!konfiguracija.LogirajZahtevkeInOdgovoreSpecified)
            {
                konfiguracija.LogirajZahtevkeInOdgovore = prejsnjaKonfiguracija.LogirajZahtevkeInOdgovore;
                konfiguracija.LogirajZahtevkeInOdgovoreSpecified = prejsnjaKonfiguracija.LogirajZahtevkeInOdgovoreSpecified;
            }
            // Neither the static default nor GetConfig_Produkcija or GetConfig_Razvoj sets
            // CasovnaDiagnostika. Unless an XML specifies it, this keeps carrying the type's
            // default forward.
            if (!konfiguracija.CasovnaDiagnostikaSpecified)
            {
                konfiguracija.CasovnaDiagnostika = prejsnjaKonfiguracija.CasovnaDiagnostika;
                konfiguracija.CasovnaDiagnostikaSpecified = prejsnjaKonfiguracija.CasovnaDiagnostikaSpecified;
            }
            // The two root-certificate install switches are true and specified in the static
            // default, so they stay on through configurations that do not mention them.
            if (!konfiguracija.NamestiVTKorenskaPotrdilaSpecified)
            {
                konfiguracija.NamestiVTKorenskaPotrdila = prejsnjaKonfiguracija.NamestiVTKorenskaPotrdila;
                konfiguracija.NamestiVTKorenskaPotrdilaSpecified = prejsnjaKonfiguracija.NamestiVTKorenskaPotrdilaSpecified;
            }
            if (!konfiguracija.NamestiPKKorenskaPotrdilaSpecified)
            {
                konfiguracija.NamestiPKKorenskaPotrdila = prejsnjaKonfiguracija.NamestiPKKorenskaPotrdila;
                konfiguracija.NamestiPKKorenskaPotrdilaSpecified = prejsnjaKonfiguracija.NamestiPKKorenskaPotrdilaSpecified;
            }
            // The static default does not set RegistrirajPKPotrdilo. It gains a specified value
            // only once some XML gives one, and then keeps it through later calls that omit it.
            if (!konfiguracija.RegistrirajPKPotrdiloSpecified)
            {
                konfiguracija.RegistrirajPKPotrdilo = prejsnjaKonfiguracija.RegistrirajPKPotrdilo;
                konfiguracija.RegistrirajPKPotrdiloSpecified = prejsnjaKonfiguracija.RegistrirajPKPotrdiloSpecified;
            }
            // The static default leaves ImenikLogiranja unset, so it stays at the type's default
            // until an XML provides a non-empty value.
            if (String.IsNullOrEmpty(konfiguracija.ImenikLogiranja))
            {
                konfiguracija.ImenikLogiranja = prejsnjaKonfiguracija.ImenikLogiranja;
            }
            // CakajNaOdgovor starts from the FileWaitTimeoutMiliseconds setting. A specified zero
            // is kept as given, because only the flag is checked here.
            if (!konfiguracija.CakajNaOdgovorSpecified)
            {
                konfiguracija.CakajNaOdgovor = prejsnjaKonfiguracija.CakajNaOdgovor;
                konfiguracija.CakajNaOdgovorSpecified = prejsnjaKonfiguracija.CakajNaOdgovorSpecified;
            }
            // The local and remote folder paths follow the text rule, so Configure cannot reset
            // either path to empty; the previous path is kept instead.
            if (String.IsNullOrEmpty(konfiguracija.LokalnaMapa))
            {
                konfiguracija.LokalnaMapa = prejsnjaKonfiguracija.LokalnaMapa;
            }
            if (String.IsNullOrEmpty(konfiguracija.OddaljenaMapa))
            {
                konfiguracija.OddaljenaMapa = prejsnjaKonfiguracija.OddaljenaMapa;
            }
            // The delete-after-read and remote-work switches both start out specified from
            // settings, so they persist until an XML sets them differently.
            if (!konfiguracija.IzbrisiDatotekoPoBranjuSpecified)
            {
                konfiguracija.IzbrisiDatotekoPoBranju = prejsnjaKonfiguracija.IzbrisiDatotekoPoBranju;
                konfiguracija.IzbrisiDatotekoPoBranjuSpecified = prejsnjaKonfiguracija.IzbrisiDatotekoPoBranjuSpecified;
            }
            if (!konfiguracija.OmogociOddaljenoDeloSpecified)
            {
                konfiguracija.OmogociOddaljenoDelo = prejsnjaKonfiguracija.OmogociOddaljenoDelo;
                konfiguracija.OmogociOddaljenoDeloSpecified = prejsnjaKonfiguracija.OmogociOddaljenoDeloSpecified;
            }
        }

        /// <summary>
        /// Signature of OnConfigurationChanged handlers; the argument is the merged configuration
        /// that was just installed.
        /// </summary>
        [ComVisible(false)]
        public delegate void ConfigurationChanged(Konfiguracija konfiguracija);
    }
}
