/*
 * Code-and-name pair referenced by Naslov.Drzava, of which Institucija.CelotenNaslov prints only
 * Naziv.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.EHealthBase;


namespace Bravinex.eHealthPlatform.IK.Model.EHealthBase
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("833944d0-013e-47c3-8aaa-2353ac56152d")]
    public class Drzava : IDrzava
    {
        public string Sifra { get; set; }

        public string Naziv { get; set; }
    }
}
