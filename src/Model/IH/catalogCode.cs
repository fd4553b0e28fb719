/*
 * Holds one coded value as a code, the coding scheme it belongs to, and a display name. Many
 * request and metadata types reuse it.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("0B2A3D55-D934-45FF-9A3C-B1595D97DBDA")]
	public class catalogCode : icatalogCode
	{
		public string code { get; set; }

		public string codingScheme { get; set; }

		public string displayName { get; set; }
	}
}
