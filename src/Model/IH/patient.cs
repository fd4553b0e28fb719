/*
 * Aggregates one patient's data: citizenship, gender, birth date, name, and a lastReadTimestamp.
 * Addresses, chosen doctors and identifiers are arrays, so each can hold several entries.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("3533E12B-B8F9-4D32-94CC-FEEB60768FAF")]
	public class patient : ipatient
	{
		public address[] addresses { get; set; }

		public dateTime birthDate { get; set; }

		public chosenDoctor[] chosenDoctors { get; set; }

		public string citizenshipCountryCode { get; set; }

		public string citizenshipCountryName { get; set; }

		public string genderCode { get; set; }

		public dateTime lastReadTimestamp { get; set; }

		public name name { get; set; }

		public patientId[] patientIds { get; set; }
	}
}
