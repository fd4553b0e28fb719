/*
 * Bundles a revoke request: the request context, the patient, the handle of the document to
 * revoke, and a free-text reason. Apart from reason, it has the same shape as retrieveDocument.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("4CFA7F09-4E9B-494B-B0EB-6A3CB1BEFB55")]
	public class revokeDocument : irevokeDocument
	{

		public requestContext requestContext { get; set; }

		public patientId patientId { get; set; }

		public xdsDocumentHandle documentHandle { get; set; }

		public string reason { get; set; }
	}
}
