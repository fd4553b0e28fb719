using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
	/// <summary>
	/// Date and time as separate integer parts, as the document services exchange them.
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("F71FEDDD-BFFA-4DD9-A043-5888071D250A")]
	public class dateTime : idatetime
	{
		public int day { get; set; }

		public int hour { get; set; }

		public int minute { get; set; }

		public int month { get; set; }

		public int second { get; set; }

		public int year { get; set; }
	}
}
