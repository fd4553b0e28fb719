//------------------------------------------------------------------------------
// Application settings of the library. Defaults: the security-token service URLs that the
// configuration presets name, and local service URLs (127.0.0.1) for the services whose
// real addresses the library does not show; a host changes them with Konfiguriraj.
//------------------------------------------------------------------------------

namespace Bravinex.eHealthPlatform.IK.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IKLib_Production {
            get {
                return ((bool)(this["IKLib_Production"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://euez.ezdrav.si/VS.wsAuthToken/services/PicketLinkSTS12")]
        public string IKLIB_EueZVSSTSUrl {
            get {
                return ((string)(this["IKLIB_EueZVSSTSUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://euez-test.ezdrav.si/VS.wsAuthToken/services/PicketLinkSTS12")]
        public string IKLIB_EueZVSSTSUrl_Test {
            get {
                return ((string)(this["IKLIB_EueZVSSTSUrl_Test"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/VS.webservices/services/announcements")]
        public string IKLib_MessagesService_messagesService {
            get {
                return ((string)(this["IKLib_MessagesService_messagesService"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihAdapter")]
        public string IKLib_ihService_IhAdapter {
            get {
                return ((string)(this["IKLib_ihService_IhAdapter"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihAdapter")]
        public string IKLib_ihService_IhAdapter_Test {
            get {
                return ((string)(this["IKLib_ihService_IhAdapter_Test"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihAdapter")]
        public string IKLib_ihService_IhAdapter_Application {
            get {
                return ((string)(this["IKLib_ihService_IhAdapter_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihAdapter")]
        public string IKLib_ihService_IhAdapter_Test_Application {
            get {
                return ((string)(this["IKLib_ihService_IhAdapter_Test_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IKLib_ihService_IhAdapter_DisableClientCertificate {
            get {
                return ((bool)(this["IKLib_ihService_IhAdapter_DisableClientCertificate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IKLib_ihService_IhAdapter_SamlAvtZetonRazlicica {
            get {
                return ((string)(this["IKLib_ihService_IhAdapter_SamlAvtZetonRazlicica"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihServices")]
        public string IKLib_ihService_IhServices {
            get {
                return ((string)(this["IKLib_ihService_IhServices"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihServices")]
        public string IKLib_ihService_IhServices_Test {
            get {
                return ((string)(this["IKLib_ihService_IhServices_Test"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihServices")]
        public string IKLib_ihService_IhServices_Application {
            get {
                return ((string)(this["IKLib_ihService_IhServices_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ihServices")]
        public string IKLib_ihService_IhServices_Test_Application {
            get {
                return ((string)(this["IKLib_ihService_IhServices_Test_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IKLib_ihService_IhServices_DisableClientCertificate {
            get {
                return ((bool)(this["IKLib_ihService_IhServices_DisableClientCertificate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IKLib_ihService_IhServices_SamlAvtZetonRazlicica {
            get {
                return ((string)(this["IKLib_ihService_IhServices_SamlAvtZetonRazlicica"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ippo/delavnice")]
        public string IKLib_IPPOWS_Delavnice {
            get {
                return ((string)(this["IKLib_IPPOWS_Delavnice"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ippo/delavnice")]
        public string IKLib_IPPOWS_Delavnice_Test {
            get {
                return ((string)(this["IKLib_IPPOWS_Delavnice_Test"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ippo/delavnice")]
        public string IKLib_IPPOWS_Delavnice_Application {
            get {
                return ((string)(this["IKLib_IPPOWS_Delavnice_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/ippo/delavnice")]
        public string IKLib_IPPOWS_Delavnice_Test_Application {
            get {
                return ((string)(this["IKLib_IPPOWS_Delavnice_Test_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IKLib_IPPOWS_Delavnice_DisableClientCertificate {
            get {
                return ((bool)(this["IKLib_IPPOWS_Delavnice_DisableClientCertificate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IKLib_IPPOWS_Delavnice_SamlAvtZetonRazlicica {
            get {
                return ((string)(this["IKLib_IPPOWS_Delavnice_SamlAvtZetonRazlicica"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/cpacs")]
        public string IKLib_Cpacs {
            get {
                return ((string)(this["IKLib_Cpacs"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/cpacs")]
        public string IKLib_Cpacs_Test {
            get {
                return ((string)(this["IKLib_Cpacs_Test"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/cpacs")]
        public string IKLib_Cpacs_Application {
            get {
                return ((string)(this["IKLib_Cpacs_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://127.0.0.1:8080/cpacs")]
        public string IKLib_Cpacs_Test_Application {
            get {
                return ((string)(this["IKLib_Cpacs_Test_Application"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IKLib_Cpacs_DisableClientCertificate {
            get {
                return ((bool)(this["IKLib_Cpacs_DisableClientCertificate"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string IKLib_Cpacs_SamlAvtZetonRazlicica {
            get {
                return ((string)(this["IKLib_Cpacs_SamlAvtZetonRazlicica"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("30000")]
        public int FileWaitTimeoutMiliseconds {
            get {
                return ((int)(this["FileWaitTimeoutMiliseconds"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LocalDirectory {
            get {
                return ((string)(this["LocalDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string RemoteDirectory {
            get {
                return ((string)(this["RemoteDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DeleteFileAfterRead {
            get {
                return ((bool)(this["DeleteFileAfterRead"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool EnableRemote {
            get {
                return ((bool)(this["EnableRemote"]));
            }
        }
    }
}
