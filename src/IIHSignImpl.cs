using System;
using System.Security.Cryptography.X509Certificates;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// Builds the XML signature of an IH document; implemented by IHSignImpl.
    /// </summary>
    internal interface IIHSignImpl : IDisposable
    {
        byte[] SignIHDoc(X509Certificate2 cert, byte[] content, string documentUniqueId);
    }
}
