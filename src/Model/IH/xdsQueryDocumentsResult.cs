using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	/// <summary>
	/// One page of a document query. queryId asks for the next page.
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("38CB18CF-0DBE-4741-B28C-C2D53039DB5F")]
	public class xdsQueryDocumentsResult : ixdsQueryDocumentsResult
	{
		public xdsDocumentMetadata[] documents { get; set; }

		public string queryId { get; set; }

		public int totalCount { get; set; }
	}
}
