using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	/// <summary>
	/// A document to store: its content bytes, the content type and its metadata.
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("5FE0B05F-FF7D-42D4-B0BD-83D70705DDF2")]
	public class documentSubmission : idocumentSubmission
	{
		public byte[] content { get; set; }

		public catalogCode contentTypeCode { get; set; }

		public xdsDocumentMetadata metadata { get; set; }
	}
}
