/*
 * Data class holding identifiers, a Status code, two Vodja strings, start and end DateTime values
 * and an array of Udelezenec entries, exposed to COM through IDelavnica.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki;


namespace Bravinex.eHealthPlatform.IK.Model.Delavnice
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("9337c9be-d06f-4b96-b7a2-c6ce1cb8f5d3")]
    public class Delavnica : IDelavnica
    {
        public long Id { get; set; }
        public long VzsSifra { get; set; }
        public string ZzzsSifra { get; set; }
        public string Koda { get; set; }
        public string Naziv { get; set; }
        public short Status { get; set; }
        public string VodjaRIZDDZ { get; set; }
        public string Vodja { get; set; }
        /// <summary>
        /// DateTime is non-nullable, so an unassigned date reads as DateTime.MinValue, and each
        /// date has its own bool property right after it.
        /// </summary>
        public DateTime DatumZacetka { get; set; }
        public bool DatumZacetkaDolocen { get; set; }
        public DateTime DatumZakljucka { get; set; }
        public bool DatumZakljuckaDolocen { get; set; }
        /// <summary>
        /// Stays null until assigned, because no empty array is created by default.
        /// </summary>
        public Udelezenec[] SeznamUdelezencev { get; set; }
    }
}
