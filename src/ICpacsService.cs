using Bravinex.eHealthPlatform.IK.Services;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// The CPACS connection that OperationsCpacs signs in and reads the token from; implemented
    /// by CpacsService.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ICpacsService : ISecurityHeader<SecurityToken>
    {
    }
}
