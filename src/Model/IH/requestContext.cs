/*
 * Describes who sends a request and in what setting: the API version, the calling application,
 * organization and user, the language, and the practice setting and care team as catalogCode
 * values. Each request type here carries one.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("06F5EADB-75AE-4367-B8C6-91A6CD38A497")]
	public class requestContext : irequestContext
	{
		public int apiVersion { get; set; }

		public requestContextApplication application { get; set; }

		public requestContextOrganization organization { get; set; }

		public requestContextUser user { get; set; }

		public string languageCode { get; set; }

		public catalogCode practiceSetting { get; set; }

		public catalogCode careTeamId { get; set; }
	}
}
