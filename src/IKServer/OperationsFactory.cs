using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.IKServer {
    /// <summary>
    /// A class instantiating all required Operations services for exposure via SOAP.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class OperationsFactory {
        /// <summary>
        /// Each overload returns a new instance built around the given security scheme, so
        /// instances that share a security scheme also share its login state. Asked without a
        /// service in a remote session with remote work on, it returns the Operations of the
        /// user's own computer, reached through the shared folder.
        /// </summary>
        public static IOperationsIH GetOperationsProxy(IVarnostnaShema varnostnaShema, IIHAdapterService ihAdapterService) {
            return Remote<IOperationsIH>(ihAdapterService, Model.Application.IH) ?? new OperationsIH(varnostnaShema, ihAdapterService);
        }

        /// <summary>
        /// Overloads differ only by the service parameter type, so a null argument passed without a
        /// cast is ambiguous at compile time.
        /// </summary>
        public static IOperationsIPPO_Delavnice GetOperationsProxy(IVarnostnaShema varnostnaShema, IIPPO_DelavniceService ippo_DelavniceService) {
            return Remote<IOperationsIPPO_Delavnice>(ippo_DelavniceService, Model.Application.IPPO_Delavnice) ??
                new OperationsIPPO_Delavnice(varnostnaShema, ippo_DelavniceService);
        }

        public static IOperationsIHServices GetOperationsProxy(IVarnostnaShema varnostnaShema, IIHServicesService ihServicesService) {
            return Remote<IOperationsIHServices>(ihServicesService, Model.Application.IhServices) ?? new OperationsIHServices(varnostnaShema, ihServicesService);
        }

        public static IOperationsCpacs GetOperationsProxy(IVarnostnaShema varnostnaShema, ICpacsService cpacsService) {
            return Remote<IOperationsCpacs>(cpacsService, Model.Application.Cpacs) ?? new OperationsCpacs(varnostnaShema, cpacsService);
        }

        private static T Remote<T>(object service, Model.Application application) where T : class {
            return service == null && IKConfig.Konfiguracija.OmogociOddaljenoDelo && OperationsHelper.RunningRemote() ? OperationsFolderProxy.Create<T>(application) : null;
        }
    }
}
