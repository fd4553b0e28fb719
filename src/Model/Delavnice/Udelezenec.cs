/*
 * Per-person record held in Delavnica.SeznamUdelezencev and exposed to COM through IUdelezenec.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki;


namespace Bravinex.eHealthPlatform.IK.Model.Delavnice
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("d089c4e0-d90f-47d9-a52b-1a3c6de537b6")]
    public class Udelezenec : IUdelezenec
    {
        public string Ime { get; set; }
        public string Priimek { get; set; }
        /// <summary>
        /// Non-nullable, so an unassigned value is DateTime.MinValue, and DatumRojstvaDolocen is
        /// kept beside it.
        /// </summary>
        public DateTime DatumRojstva { get; set; }
        public bool DatumRojstvaDolocen { get; set; }
        public string Emso { get; set; }
        public string Kzz { get; set; }
        public int PonovljenoSrecanje { get; set; }
    }
}
