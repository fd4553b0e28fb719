/*
 * Exposes the contents of a SecureString as a managed string whose memory this object controls.
 * Setting SecureString first wipes any earlier copy. It then allocates a zero-filled string of the
 * same length, pins it, and copies the characters into it from a BSTR. Dispose zeroes that pinned
 * string and releases the pin.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Bravinex.eHealthPlatform.IK.Helpers
{
    [ClassInterface(ClassInterfaceType.None), Guid("14CFD0DB-67E5-4F61-B904-199A7411EC23")]
    public class SecureStringToStringMarshaler : IDisposable
    {
        private string _String;
        private SecureString _SecureString;
        /// <summary>
        /// Pin on _String: while it is allocated the string cannot move, so the characters written
        /// through its address are the same ones later zeroed.
        /// </summary>
        private GCHandle _GCH;

        public SecureString SecureString { get { return _SecureString; } set { _SecureString = value; UpdateStringValue(); } }

        public string String { get { return _String; } protected set { _String = value; } }

        public SecureStringToStringMarshaler() { }

        public SecureStringToStringMarshaler(SecureString ss) { this.SecureString = ss; }

        private unsafe void UpdateStringValue()
        {
            Deallocate();

            if (this.SecureString != null)
            {
                int len = this.SecureString.Length;
                // A fresh string of len null characters, which is then overwritten in place
                // through its pinned address.
                String = new String('\0', len);

                _GCH = new GCHandle();

                // Allocating in the finally of an empty try after PrepareConstrainedRegions keeps
                // a thread abort from landing between the allocation and the assignment to _GCH.
                RuntimeHelpers.PrepareConstrainedRegions();
                try
                {
                }
                finally
                {
                    _GCH = GCHandle.Alloc(this.String, GCHandleType.Pinned);
                }

                IntPtr stringPtr = IntPtr.Zero;

                // A plain try/finally: Mono's ExecuteCodeWithGuaranteedCleanup never runs its code,
                // which left the string all '\0'.
                try
                {
                    RuntimeHelpers.PrepareConstrainedRegions();
                    try
                    {
                    }
                    finally
                    {
                        stringPtr = Marshal.SecureStringToBSTR(this.SecureString);
                    }
                    char* stringChars = (char*)stringPtr.ToPointer();
                    char* thisChars = (char*)_GCH.AddrOfPinnedObject().ToPointer();
                    // Copies exactly len characters, the count the BSTR holds, so no terminator is
                    // read.
                    for (int i = 0; i < len; i++)
                    {
                        thisChars[i] = stringChars[i];
                    }
                }
                finally
                {
                    // The BSTR is zeroed and freed even if copying fails.
                    if (stringPtr != IntPtr.Zero)
                    {
                        Marshal.ZeroFreeBSTR(stringPtr);
                    }
                }
            }
        }

        private unsafe void Deallocate()
        {
            if (_GCH.IsAllocated)
            {
                // Overwrites the characters in place before unpinning. String keeps referring to
                // the now all-'\0' string.
                int len = this.String.Length;
                char* ptr = (char*)_GCH.AddrOfPinnedObject().ToPointer();
                for (int i = 0; i < len; i++)
                {
                    ptr[i] = '\0';
                }

                // Free clears the handle in this field, so a second call finds it unallocated and
                // does nothing.
                _GCH.Free();
            }
        }

        #region IDisposable

        /// <summary>
        /// Callers must dispose to wipe and unpin the copy; no finalizer does it.
        /// </summary>
        public void Dispose()
        {
            Deallocate();
        }
        #endregion IDisposable
    }
}
