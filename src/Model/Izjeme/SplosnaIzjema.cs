/*
 * Base exception that carries an optional Code and EntityId beside the message. Each constructor
 * sets the same HResult, and KomunikacijskaIzjema derives from it to set a different one. Code and
 * EntityId have private setters, so they are fixed at construction and stay null in constructors
 * that don't take them.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.Izjeme
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("99883EC0-23D0-4E66-94F7-265B01DABB40")]
	public class SplosnaIzjema : Exception
	{
		public string EntityId { get; private set; }
		public string Code { get; private set; }

		public SplosnaIzjema()
		{
			// unchecked is required because the hex literal exceeds int.MaxValue; the cast keeps
			// its bit pattern, which gives a negative int.
			unchecked
			{
				HResult = (int)0x80004000;
			}
		}
		public SplosnaIzjema(string message) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
		}
		public SplosnaIzjema(string message, Exception innerException) : base(message, innerException)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
		}
		/// <summary>
		/// code comes before entityId here, while the two-string overload takes only entityId, so
		/// argument order decides which field gets a value.
		/// </summary>
		public SplosnaIzjema(string message, string code, string entityId) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
			Code = code;
			EntityId = entityId;
		}
		public SplosnaIzjema(string message, Exception innerException, string code, string entityId) : base(message, innerException)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
			Code = code;
			EntityId = entityId;
		}
		public SplosnaIzjema(string message, string entityId) : base(message)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
			EntityId = entityId;
		}
		public SplosnaIzjema(string message, Exception innerException, string entityId) : base(message, innerException)
		{
			unchecked
			{
				HResult = (int)0x80004000;
			}
			EntityId = entityId;
		}
	}
}
