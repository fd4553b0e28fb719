using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.Izjeme
{
	/// <summary>
	/// String codes that go into SplosnaIzjema.Code and VlogaIzjema.Code. Callers compare them by
	/// value, so changing a value breaks existing checks.
	/// </summary>
	[ComVisible(false)]
	public class ErrorCodes
	{
		/// <summary>
		/// Sifra izjeme, ki nastopi pri dodajanju nove vloge osebi ali zdravstveni ustanovi
		/// </summary>
		public const string AddNewRole = "AddNewRole";

		/// <summary>
		/// The values of the following codes are the same as their names, except UnknownDocType,
		/// which contains spaces.
		/// </summary>
		public const string RemoteFileTimeout = "RemoteFileTimeout";
		public const string UnknownDocType = "Unknown doc type";
		public const string NoPrescriptionItems = "NoPrescriptionItems";
		public const string NoDispenseItems = "NoDispenseItems";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neuspesnem podpisu dokumenta ob neuspesnem vnosu PIN-a ali prekinitvi dialoga
		/// </summary>
		public const string SignatureCanceled = "SignatureCanceled";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neuspesnem podpisu dokumenta, ki ga je izdal prvi zdravnik
		/// </summary>
		public const string UserNotLoggedIn = "UserNotLoggedIn";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neuspesnem podpisu dokumenta, ki ga je izdala organizacija, ki ni izdajatelj
		/// </summary>
		public const string InstitutionNotAuthorized = "InstitutionNotAuthorized";
		/// <summary>
		/// Revocation codes are kept apart from the signature codes. Each value matches its name.
		/// </summary>
		public const string DocumentAlreadyRevoked = "DocumentAlreadyRevoked";
		public const string RevokeNotAllowed = "RevokeNotAllowed";
		/// <summary>
		/// Sifra izjeme, ki nastopi kadar razlicne institucije pokusajo podpisati isti ePregled ali eIzvid
		/// </summary>
		public const string SignatureMismatch = "SignatureMismatch";
		/// <summary>
		/// Sifra izjeme, ki nastopi ko se izvaja LRI dostop , ponudniki pa indicirajo neprocesirano uporabnisko obvestilo.
		/// </summary>
		public const string UserMessagesNotHandled = "UserMessagesNotHandled";

		/// <summary>
		/// Sifra izjeme, ki nastopi pri splosni napaki na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_GeneralError = "COS_GeneralError";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri napaki komunikacije na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_CommunicationError = "COS_CommunicationError";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neodgovorjenem facade servisu
		/// </summary>
		public const string COS_CommunicationServiceNotAvailable = "COS_CommunicationServiceNotAvailable";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neodgovorjenem IH servisu
		/// </summary>
		public const string COS_IHCommunicationServiceNotAvailable = "COS_IHCommunicationServiceNotAvailable";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri napačnem XML formatu na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_XMLSchemaError = "COS_XMLSchemaError";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri napaki validacije na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_DataValidationError = "COS_DataValidationError";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri manjkajocem obveznem atributu na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_RequiredFieldEmpty = "COS_RequiredFieldEmpty";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri napacnem formatu atributa na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_DataFormatError = "COS_DataFormatError";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri napaki v medicinski validaciji na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_MedicalDataValidationError = "COS_MedicalDataValidationError";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neustrezni starosti pacienta pri predpisovanju na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_AgeRestriction = "COS_AgeRestriction";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neustrezni diagnozi pri predpisovanju na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_DiagnosisRestriction = "COS_DiagnosisRestriction";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neustreznem spolu pri predpisovanju na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_GenderRestriction = "COS_GenderRestriction";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri nedopustni storitvi eNaročanja pri predpisovanju na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_EOrderingNotAllowed = "COS_EOrderingNotAllowed";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri nedopustni nujnosti storitve eNaročanja pri predpisovanju na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_EOrderingUrgencyCodeNotAllowed = "COS_EOrderingUrgencyCodeNotAllowed";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri nedopustni neaktivni MZ na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_MedicalProcedureNotActive = "COS_MedicalProcedureNotActive";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neustreznem statusu napotitve na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_InvalidReferralStatus = "COS_InvalidReferralStatus";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neustreznem statusu termina na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_InvalidAppointmentStatus = "COS_InvalidAppointmentStatus";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri neustrezni izvajalnici v terminu na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_InvalidAppointmentMedicalFacility = "COS_InvalidAppointmentMedicalFacility";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri nedopustni storitvi eNaročanja ob zagonu asinhronega postopka, če je bila storitev že enkrat izvedena, na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_EOrderingAfterFirstRealisationNotAllowed = "COS_EOrderingAfterFirstRealisationNotAllowed";
		/// <summary>
		/// Sifra izjeme, ki nastopi pri pomanjkanju pooblastila na Centralnem asinhronem servisu OperacijaOnStrežniku
		/// </summary>
		public const string COS_PermissionError = "COS_PermissionError";

		/// <summary>
		/// Sifra izjeme, ki nastopi pri splosni napaki na Autentikacijskem servisu
		/// </summary>
		public const string VS_AuthenticateError = "VS_AuthenticateError";

		/// <summary>
		/// Sifra izjeme, ki nastopi ko uporabnik ne izbere nobenega digitalnega potrdila
		/// </summary>
		public const string CERT_NoSelection = nameof(CERT_NoSelection);

		/// <summary>
		/// Sifra izjeme, ki nastopi ko izbrano digitalno potrdilo ali sploh ni na voljo na uporabnikovem racunalniku
		/// </summary>
		public const string CERT_NotFound = nameof(CERT_NotFound);

		/// <summary>
		/// Sifra izjeme, ki nastopi ko izbrano digitalno potrdilo ni veljavno
		/// </summary>
		public const string CERT_NotValid = nameof(CERT_NotValid);

		/// <summary>
		/// Sifra izjeme, ki nastopi ko izdajatelj izbranega digitalnega potrdila ni kvalificiran
		/// </summary>
		public const string CERT_IssuerNotQualified = nameof(CERT_IssuerNotQualified);

		/// <summary>
		/// Sifra izjeme, ki nastopi ko na uporabnikovem racunalniku ni moznosti dostopa do privatnega kljuca izbranega digitalnega potrdila
		/// </summary>
		public const string CERT_NoPrivateKey = nameof(CERT_NoPrivateKey);
	}
}
