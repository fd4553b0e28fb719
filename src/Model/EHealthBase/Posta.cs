/*
 * Code-and-name pair held by Naslov.Posta. Institucija.CelotenNaslov prints Sifra and then Naziv,
 * and leaves both blank when Posta is null.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.EHealthBase;


namespace Bravinex.eHealthPlatform.IK.Model.EHealthBase
{

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("58067e50-ab01-4945-a851-bb521f789a20")]
    public class Posta : IPosta
    {
        public string Sifra { get; set; }

        public string Naziv { get; set; }

    }
}
