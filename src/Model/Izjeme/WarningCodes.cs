using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.Izjeme
{
	/// <summary>
	/// Warning codes. Unlike ErrorCodes, the values are Slovene words and differ from the constant
	/// names.
	/// </summary>
	[ComVisible(false)]
	public class WarningCodes
	{
		/// <summary>
		/// Sifra opozorila, ki nastopi, kadar farmacevt/pacient skenira predpisan recept iz dispenzacijske vloge in ni aktivnih interakcij
		/// </summary>
		public const string NoInteraction = "NiInterakcij";

		/// <summary>
		/// Sifra opozorila, ki nastopi, kadar je šifrant že ažuren in ne potrebuje osveževanja
		/// </summary>
		public const string CodelistUpToDate = "SifrantJeAzuren";
	}
}
