/*
 * Holds Ulica and HisnaStevilka, nested Posta and Drzava objects, two Obcine strings and two enum
 * values. Institucija.CelotenNaslov reads only Ulica, HisnaStevilka, Posta and Drzava, and it
 * checks both nested objects for null.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.EHealthBase;


namespace Bravinex.eHealthPlatform.IK.Model.EHealthBase
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("aefd9f64-4a71-4fbd-9ec3-a8d4c3dcf09e")]
    public class Naslov : INaslov
    {

        public S25TipNaslova TipNaslova { get; set; }

        public string Ulica { get; set; }

        public string HisnaStevilka { get; set; }

        public Posta Posta { get; set; }

        public Drzava Drzava { get; set; }

        public string SifraObcine { get; set; }

        public string NazivObcine { get; set; }

        public S34Regija Regija { get; set; }

    }
}
