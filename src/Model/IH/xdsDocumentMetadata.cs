/*
 * Describes one stored document without its content. It covers authorship, coded classifications
 * as catalogCode values, creation and service times, status, size, and the ids of the document,
 * patient and repository. It also holds a summary of relations to other documents and an access
 * type. It has no logic: every value is whatever the filler sets.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("CB70CE73-770A-40DF-915D-4A750EE2036F")]
	public class xdsDocumentMetadata : ixdsDocumentMetadata
	{

		public string authorInstitution { get; set; }

		public string authorPerson { get; set; }

		public string authorRole { get; set; }

		public string authorSpecialty { get; set; }

		public catalogCode classCode { get; set; }

		public catalogCode confidentialityCode { get; set; }

		public dateTime creationTime { get; set; }

		public string description { get; set; }

		/// <summary>
		/// eventCodeList can hold several codes, while each of the other coded fields holds a
		/// single catalogCode.
		/// </summary>
		public catalogCode[] eventCodeList { get; set; }

		public catalogCode formatCode { get; set; }

		public catalogCode healthcareFacilityTypeCode { get; set; }

		public string homeCommunityId { get; set; }

		public string id { get; set; }

		public string languageCode { get; set; }

		public string legalAuthenticator { get; set; }

		public string mimetype { get; set; }

		/// <summary>
		/// Here patientId is a plain string, unlike the patientId class the requests use;
		/// sourcePatientId is a second string beside it.
		/// </summary>
		public string patientId { get; set; }

		public catalogCode practiceSettingCode { get; set; }

		public xdsDocumentRelationsSummary relationsSummary { get; set; }

		public string repositoryUniqueId { get; set; }

		public dateTime serviceStartTime { get; set; }

		public dateTime serviceStopTime { get; set; }

		/// <summary>
		/// size is an int, so it is 0 when unset and cannot exceed int.MaxValue.
		/// </summary>
		public int size { get; set; }

		public string sourcePatientId { get; set; }

		public xdsStatus status { get; set; }

		/// <summary>
		/// Kept apart from status; this class never links the two, so each one is set on its own.
		/// </summary>
		public bool statusSpecified { get; set; }

		public string title { get; set; }

		public catalogCode typeCode { get; set; }

		public string uniqueId { get; set; }

		public string version { get; set; }

		public accessType accessType { get; set; }

		public string referralUniqueId { get; set; }
	}
}
