/*
 * Identifies the requesting user by an external identifier, a user name and a display name. The
 * user group is given as a code with its coding scheme. An instance fills requestContext.user.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("33EF526B-D43A-4282-B85D-71367EC365EC")]
	public class requestContextUser : irequestContextUser
	{
		public externalIdentifier externalIdentifier { get; set; }

		public string userDisplayName { get; set; }

		public string userGroupCode { get; set; }

		public string userGroupCodingScheme { get; set; }

		public string userName { get; set; }
	}
}
