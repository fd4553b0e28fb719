using System.Security.Cryptography.X509Certificates;

namespace Bravinex.eHealthPlatform.IK
{
    /// <summary>
    /// Signs IH documents; implemented by BravinexSecurity.
    /// </summary>
    internal interface IBravinexSecurity
    {
        byte[] SignIHDocument(X509Certificate2 cert, byte[] content, string documentUniqueId);
    }
}
