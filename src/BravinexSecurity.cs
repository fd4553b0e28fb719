/*
 * Signs a document by creating a new IHSignImpl for each call and disposing it afterwards. Dispose
 * has nothing of its own to release.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Bravinex.eHealthPlatform.IK
{
    internal class BravinexSecurity : IBravinexSecurity, IDisposable
    {
        public byte[] SignIHDocument(X509Certificate2 cert, byte[] content, string documentUniqueId)
        {
            using (IIHSignImpl signImpl = new IHSignImpl())
            {
                return signImpl.SignIHDoc(cert, content, documentUniqueId);
            }
        }
        public void Dispose()
        {
        }
    }
}
