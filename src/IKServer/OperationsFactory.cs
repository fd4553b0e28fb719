using Bravinex.eHealthPlatform.IK.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.IKServer {
    /// <summary>
    /// A class instantiating all required Operations services for exposure via SOAP.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class OperationsFactory {
        /// <summary>
        /// Each overload returns a new instance built around the given security scheme, so
        /// instances that share a security scheme also share its login state.
        /// </summary>
        public static IOperationsIH GetOperationsProxy(IVarnostnaShema varnostnaShema, IIHAdapterService ihAdapterService) {
            return new OperationsIH(varnostnaShema, ihAdapterService);
        }

        /// <summary>
        /// Overloads differ only by the service parameter type, so a null argument passed without a
        /// cast is ambiguous at compile time.
        /// </summary>
        public static IOperationsIPPO_Delavnice GetOperationsProxy(IVarnostnaShema varnostnaShema, IIPPO_DelavniceService ippo_DelavniceService) {
            return new OperationsIPPO_Delavnice(varnostnaShema, ippo_DelavniceService);
        }

        public static IOperationsIHServices GetOperationsProxy(IVarnostnaShema varnostnaShema, IIHServicesService ihServicesService) {
            return new OperationsIHServices(varnostnaShema, ihServicesService);
        }

        public static IOperationsCpacs GetOperationsProxy(IVarnostnaShema varnostnaShema, ICpacsService cpacsService) {
            return new OperationsCpacs(varnostnaShema, cpacsService);
        }
    }
}
