using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	/// <summary>
	/// A document to store together with its separate digital signature and the signature purpose.
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("304563DB-C893-4C1C-ACE0-CF5F7706640A")]
	public class signedDocumentSubmission : isignedDocumentSubmission
	{
		public byte[] digitalSignatureField { get; set; }

		public documentSubmission documentField { get; set; }

		public catalogCode signaturePurposeField { get; set; }
	}
}
