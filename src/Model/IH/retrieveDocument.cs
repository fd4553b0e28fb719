/*
 * Bundles a retrieval request: the request context, the patient, and the handle of the document to
 * fetch. Unlike queryDocuments, it has no filter or page size.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("CE4193FF-6F38-482C-8386-6ED20E2146FD")]
	public class retrieveDocument : iretrieveDocument
	{
		public requestContext requestContext { get; set; }
		public patientId patientId { get; set; }
		public xdsDocumentHandle documentHandle { get; set; }
	}
}
