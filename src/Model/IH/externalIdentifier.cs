using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	/// <summary>
	/// An identifier issued outside the service: id within the scheme named by classCode.
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("C1B0E0BC-447D-4523-9310-E38BB2F1BB14")]
	public class externalIdentifier : iexternalIdentifier
	{
		public string classCode { get; set; }

		public string id { get; set; }
	}
}
