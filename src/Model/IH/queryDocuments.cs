/*
 * Bundles a document query: the request context and patient, an xdsDocumentMetadataFilter that
 * narrows the results, and pageSize. As an int, pageSize is 0 when left unset.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("0F1312BA-2BDF-4A1D-8D79-48DD5066F999")]
	public class queryDocuments : iqueryDocuments
	{
		public requestContext requestContext { get; set; }

		public patientId patientId { get; set; }

		public xdsDocumentMetadataFilter filter { get; set; }

		public int pageSize { get; set; }
	}
}
