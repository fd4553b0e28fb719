/*
 * Points to one stored document by id, uniqueId, repository and home community. The request types
 * use it to name the document they act on.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("FDAFB376-F907-43E8-9DCF-25EC6AA20C24")]
	public class xdsDocumentHandle : ixdsDocumentHandle
	{
		public string homeCommunityId { get; set; }

		public string id { get; set; }

		public string repositoryUniqueId { get; set; }

		public string uniqueId { get; set; }

		/// <summary>
		/// Shows only id and uniqueId. For example, id "a" and uniqueId "b" give "ID: a; UniqueId:
		/// b". A null part becomes empty text.
		/// </summary>
		public override string ToString()
		{
			return "ID: " + id + "; UniqueId: " + uniqueId;
		}
	}
}
