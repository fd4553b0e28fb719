/*
 * Bundles a replacement request: the request context, the patient, the new document submission,
 * the handle of the document being replaced, and a free-text reason. appendDocument names a parent
 * handle instead.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("D26EC46B-3F40-4DAC-B90C-72E56E772005")]
	public class replaceDocument : ireplaceDocument
	{
		public requestContext requestContext { get; set; }

		public patientId patientId { get; set; }

		public documentSubmission document { get; set; }

		public xdsDocumentHandle replacedDocumentHandle { get; set; }

		public string reason { get; set; }
	}
}
