/*
 * Record carrying identifiers, contact strings and a Naslov, with CelotenNaslov flattening that
 * Naslov into one display line that ToString also uses.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.EHealthBase;


namespace Bravinex.eHealthPlatform.IK.Model.EHealthBase
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("dfd179cc-4ddc-4755-866b-f229c97fedc6")]
    public class Institucija : IInstitucija
    {

        public string IdBPI { get; set; }

        public int Id { get; set; }

        public string Naziv { get; set; }

        public string SpletnaStranURL { get; set; }

        public string KodaLokacije { get; set; }

        public string Telefon { get; set; }

        public Naslov Naslov { get; set; }

        /// <summary>
        /// This is a read-only computed property, so XmlSerializer skips it, and it is rebuilt from
        /// Naslov on every read.
        /// </summary>
        public string CelotenNaslov
        {
            get
            {
                if (this.Naslov != null)
                {
                    // Null parts print as empty: with Ulica "A", HisnaStevilka "1", Posta Sifra
                    // "2" and Naziv "B", and no Drzava, the result is "A 1, 2 B, ".
                    return String.Format("{0} {1}, {2} {3}, {4}"
                        , this.Naslov.Ulica
                        , this.Naslov.HisnaStevilka
                        , this.Naslov.Posta == null ? null : this.Naslov.Posta.Sifra
                        , this.Naslov.Posta == null ? null : this.Naslov.Posta.Naziv
                        , this.Naslov.Drzava == null ? null : this.Naslov.Drzava.Naziv);
                }
                else
                {
                    return null;
                }
            }
        }

        public string SifraDejavnosti1 { get; set; }

        public string SifraDejavnosti2 { get; set; }

        public override string ToString()
        {
            // Without a Naslov, CelotenNaslov is null and prints as empty, so Naziv X and IdBPI Y
            // give "X,  (Y)".
            return String.Format("{0}, {1} ({2})", Naziv, CelotenNaslov, IdBPI);
        }
    }
}
