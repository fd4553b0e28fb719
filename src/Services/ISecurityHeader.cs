/*
 * Generic contract for an object that exposes a security token of a type derived from
 * SecurityTokenBase and is set up with a client certificate and a cookie container.
 */
using System.Security.Cryptography.X509Certificates;
using System.Net;
using Bravinex.eHealthPlatform.IK.ihServices;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Services
{
    /// <summary>
    /// ComVisible(false) keeps the interface out of COM type export; COM cannot expose generic
    /// interfaces.
    /// </summary>
    [ComVisible(false)]
    public interface ISecurityHeader<T> where T : SecurityTokenBase
    {
        T SecurityTokenHeader { get; }

        void InitConnection(X509Certificate2 certificate, CookieContainer cookieContainer);
    }
}
