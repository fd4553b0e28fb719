/*
 * Bundles what an append request takes: the request context, the patient, the new document
 * submission, and the handle of the existing document it attaches to as parent.
 */
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("15C3962E-E93D-4AF7-B7D3-AC32CEC83709")]
	public class appendDocument : iappendDocument
	{
		public requestContext requestContext { get; set; }
		public patientId patientId { get; set; }
		public documentSubmission document { get; set; }
		public xdsDocumentHandle parentDocumentHandle { get; set; }
	}
}
