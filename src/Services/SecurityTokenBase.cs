using System.Runtime.InteropServices;
using System.Web.Services.Protocols;

namespace Bravinex.eHealthPlatform.IK.Services
{
    /// <summary>
    /// SOAP header that carries the sign-in token; the proxies name it in
    /// [SoapHeader("SecurityTokenHeader")].
    /// </summary>
    [ComVisible(false)]
    public abstract class SecurityTokenBase : SoapHeader
    {
    }
}
