/*
 * Derives from SplosnaIzjema and differs only in the HResult its constructors set, so callers can
 * tell the two apart by type or by HResult.
 */
using System;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.Izjeme
{
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("1EF8C503-9014-4BB1-9F69-2F9155FF75D0")]
	public class KomunikacijskaIzjema : SplosnaIzjema
	{
		public KomunikacijskaIzjema()
		{
			// The hex literal is larger than int.MaxValue, so the cast needs unchecked to compile.
			unchecked
			{
				HResult = (int)0x80004001;
			}
		}

		public KomunikacijskaIzjema(string message) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004001;
			}
		}
		public KomunikacijskaIzjema(string message, string entityId) : base(message, entityId)
		{
			unchecked
			{
				HResult = (int)0x80004001;
			}
		}
	}
}
