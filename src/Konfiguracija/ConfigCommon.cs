/*
 * Switches the library's active configuration, either by picking a built-in preset from an
 * environment name or by taking an XML configuration string directly. Both methods run their work
 * inside Execution.ExecuteAndHandleErrors and return the Odgovor it builds, so exceptions thrown
 * in the delegates, including the one for an unknown name, reach the caller through that wrapper.
 * The preset path serializes the chosen Konfiguracija object and passes the string to
 * IKConfig.Configure, the same call Konfiguriraj makes with caller-supplied XML.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Helpers;


namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9f239541-266b-493a-8c12-d2e1c02a00ea")]
    public class ConfigCommon
    {
        /// <summary>
        /// Logger named after the declaring type, ConfigCommon, and shared by every call of both
        /// static methods.
        /// </summary>
        private static readonly log4net.ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Konfigurira knjižnico na podlagi okolja 
        /// </summary>
        /// <param name="okolje">Možne vrednosti: 'Pilot', 'Produkcija', 'Test'</param>
        public static Odgovor KonfigurirajOkolje(String okolje)
        {
            Log.Info(String.Format("Receiving configuration environment data: {0}", okolje));
            return Execution.ExecuteAndHandleErrors
            (
                delegate
                {
                    // A null or empty name applies nothing, and the delegate returns false.
                    if (!String.IsNullOrEmpty(okolje))
                    {
                        Konfiguracija novaKonf = null;
                        // A C# string switch matches exactly and case-sensitively, so "test" or "
                        // Test" falls through to default and throws.
                        switch (okolje)
                        {
                            case "Pilot":
                                novaKonf = IKConfig.GetConfig_Test();
                                break;

                            case "Produkcija":
                                novaKonf = IKConfig.GetConfig_Produkcija();
                                    break;
                            case "Test":
                                novaKonf = IKConfig.GetConfig_Test();
                                break;

                            default:
                                Log.Error(String.Format("Unknown environment specification '{0}'! Supported variable values are: 'Pilot','Produkcija','Test'.", okolje));
                                throw new SplosnaIzjema(String.Format("Unknown environment specification '{0}'! Supported variable values are: 'Pilot','Produkcija','Test'.", okolje));
                        }

                        // If the IKConfig preset getter returned null, nothing is applied and
                        // false is returned.
                        if (novaKonf != null)
                        {
                            IKConfig.Configure(Helpers.SerializationHelper.Serialize(novaKonf));
                            return true;
                        }
                    }
                    return false;
                },
                delegate(Object result, Odgovor odg) { },
                null
            );
        }

        /// <summary>
        /// Konfigurira knjižnico na podlagi poljubne konfiguracije
        /// </summary>
        /// <param name="konfiguracija">Konfiguracija (XML dokument) s serializiranim objektom Konfiguracija, katerega je izdal program Konfiguracija</param>
        public static Odgovor Konfiguriraj(string konfiguracija)
        {
            return Execution.ExecuteAndHandleErrors
            (
                delegate
                {
                    // The string is passed on as given, and any error raised by IKConfig.Configure
                    // comes back through the Odgovor.
                    IKConfig.Configure(konfiguracija);
                    return true;
                },
                delegate(Object result, Odgovor odg) { },
                null
            );
        }
    }
}
