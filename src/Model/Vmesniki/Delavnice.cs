/*
 * COM interfaces IDelavnica and IUdelezenec, each with a fixed Guid as its COM identity;
 * IDelavnica holds its Udelezenec list as an array.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Delavnice;

namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki
{
    [Guid("B0823AE0-D219-4C76-A81A-6300BB13B3B4")]
    public interface IDelavnica
    {
        long Id { get; set; }
        long VzsSifra { get; set; }
        string ZzzsSifra { get; set; }
        string Koda { get; set; }
        string Naziv { get; set; }
        short Status { get; set; }
        string VodjaRIZDDZ { get; set; }
        string Vodja { get; set; }
        /// <summary>
        /// DateTime cannot be null, so DatumZacetkaDolocen and the similar flags next to the other
        /// dates tell whether each date is set; read each date together with its flag.
        /// </summary>
        DateTime DatumZacetka { get; set; }
        bool DatumZacetkaDolocen { get; set; }
        DateTime DatumZakljucka { get; set; }
        bool DatumZakljuckaDolocen { get; set; }
        Udelezenec[] SeznamUdelezencev { get; set; }
    }

    [Guid("9CDDECE2-5C7C-4697-94EC-C97BE0642050")]
    public interface IUdelezenec
    {
        string Ime { get; set; }
        string Priimek { get; set; }
        DateTime DatumRojstva { get; set; }
        bool DatumRojstvaDolocen { get; set; }
        string Emso { get; set; }
        string Kzz { get; set; }
        int PonovljenoSrecanje { get; set; }
    }
}
