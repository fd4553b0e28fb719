using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	/// <summary>
	/// Request for the next page of an earlier document query.
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("104009B2-7030-4FBB-9E9C-3E76889C3FD5")]
	public class queryDocumentsNextPage : iqueryDocumentsNextPage
	{
		public requestContext requestContext { get; set; }

		public string queryId { get; set; }
	}
}
