/*
 * Holds query criteria for queryDocuments: arrays of authors, coded values and statuses, plus a
 * creation time range. Each array can list several accepted values.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("945C44D8-1727-4438-9658-967D5B19D3E7")]
	public class xdsDocumentMetadataFilter : ixdsDocumentMetadataFilter
	{

		public string[] author { get; set; }

		public catalogCode[] classCode { get; set; }

		public catalogCode[] confidentialityCode { get; set; }

		/// <summary>
		/// creationTimeFrom and creationTimeTo are independent; nothing here checks that From comes
		/// before To.
		/// </summary>
		public dateTime creationTimeFrom { get; set; }

		public dateTime creationTimeTo { get; set; }

		public catalogCode[] formatCode { get; set; }

		public catalogCode[] healthcareFacilityTypeCode { get; set; }

		public catalogCode[] practiceSettingCode { get; set; }

		public xdsStatus[] status { get; set; }

		public catalogCode[] typeCode { get; set; }
	}
}
