/*
 * Holds a document's raw bytes with its MIME type and the unique ids of the document and of its
 * repository. The byte array is handed out by reference, not copied.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("22C6A76D-1398-4D5B-8C8A-6B7758039B34")]
	public class xdsDocumentContent : iXDSDocumentContent
	{
		public byte[] content { get; set; }
        public string documentUniqueId { get; set; }

        public string mimetype { get; set; }

        public string repositoryUniqueId { get; set; }
	}
}
