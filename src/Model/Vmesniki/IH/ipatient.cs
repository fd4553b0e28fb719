/*
 * Contract for a patient record: addresses, chosen doctors and identifiers as arrays, birth and
 * last-read times in the model's own dateTime type, a nested name object, and gender and
 * citizenship as plain strings.
 */
namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH
{

    /// <remarks/>
    public interface ipatient
    {
        Bravinex.eHealthPlatform.IK.Model.IH.address[] addresses { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime birthDate { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.chosenDoctor[] chosenDoctors { get; set; }
        string citizenshipCountryCode { get; set; }
        string citizenshipCountryName { get; set; }
        string genderCode { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.dateTime lastReadTimestamp { get; set; }
        Bravinex.eHealthPlatform.IK.Model.IH.name name { get; set; }
        /// <summary>
        /// An array, so one record can carry more than one identifier.
        /// </summary>
        Bravinex.eHealthPlatform.IK.Model.IH.patientId[] patientIds { get; set; }
    }

}
