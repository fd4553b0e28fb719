/*
 * Identifies a patient by an id together with a classCode. Each request type here carries one
 * beside its requestContext.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("5A7C1889-9982-4BDC-B8EE-7BB66E82063D")]
	public class patientId : ipatientId
	{

		public string classCode { get; set; }

		public string id { get; set; }
	}
}
