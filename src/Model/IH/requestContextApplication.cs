/*
 * Identifies the calling application by API key, host name, system name and vendor.
 * requestContext.application holds one of these.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("8033822F-6959-4263-A4B1-F1F138E57F96")]
	public class requestContextApplication : irequestContextApplication
	{
		public string apiKey { get; set; }

		public string hostname { get; set; }

		public string systemName { get; set; }

		public string vendor { get; set; }
	}
}
