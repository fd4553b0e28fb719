/*
 * Exception with an optional Code and EntityId that only the constructors set, and the same
 * HResult as SplosnaIzjema. It does not derive from SplosnaIzjema, so a catch for that type won't
 * catch it. ComVisible(false) keeps it out of COM.
 */
using System;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.Izjeme
{
	[ComVisible(false)]
	public class VlogaIzjema : Exception
	{
		public string EntityId { get; private set; }
		public string Code { get; private set; }

		public VlogaIzjema()
        {
            unchecked
            {
                HResult = (int)0x80004000;
            }
        }

		public VlogaIzjema(string message) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
		}
		public VlogaIzjema(string message, string code, string entityId) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
			Code = code;
			EntityId = entityId;
		}
		public VlogaIzjema(string message, string entityId) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
			EntityId = entityId;
		}
	}
}
