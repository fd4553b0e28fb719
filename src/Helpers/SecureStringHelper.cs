/*
 * Converts between plain strings and SecureString in both directions.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Bravinex.eHealthPlatform.IK.Helpers
{
    [ClassInterface(ClassInterfaceType.None), Guid("12C2D6E9-6951-40DC-AC79-F209F440B416")]
    public static class SecureStringHelper
    {
        /// <summary>
        /// Copies each character into a new, writable SecureString. An empty string gives an empty
        /// one, and a null string throws at str.Length.
        /// </summary>
        public static SecureString ToSecureString(this String str)
        {
            SecureString ss = new SecureString();
            if (str.Length > 0)
            {
                foreach (char ch in str.ToCharArray())
                {
                    ss.AppendChar(ch);
                }
            }

            return ss;
        }

        /// <summary>
        /// Copies the secret into unmanaged memory and builds a managed string from it, then zeroes
        /// and frees that buffer in finally. The returned string itself is not wiped.
        /// </summary>
        public static string ConvertFromSecureString(this SecureString secureString)
        {
            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(secureString);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }
    }
}
