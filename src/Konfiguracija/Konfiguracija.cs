/*
 * Holds the settings read from XML: logging, certificate installation, the security-scheme URL,
 * nested sections for other services, and cloud folder options. Each value-type setting has a
 * [XmlIgnore] *Specified companion that XmlSerializer uses to tell whether the element was
 * present, so code such as Login checks the flag before trusting the value.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    /// <summary>
    /// ClassInterfaceType.None means COM generates no class interface, so COM clients reach this
    /// class through IKonfiguracija.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class Konfiguracija : IKonfiguracija
    {

        #region Splosne nastavitve

        public int NivoLogiranja { get; set; }

        /// <summary>
        /// Set by XmlSerializer when NivoLogiranja is in the XML; while false, the value is not
        /// serialized and its default 0 means nothing.
        /// </summary>
        [XmlIgnore]
        public bool NivoLogiranjaSpecified { get; set; }

        public bool LogirajZahtevkeInOdgovore { get; set; }

        [XmlIgnore]
        public bool LogirajZahtevkeInOdgovoreSpecified { get; set; }

        /// <summary>
        /// Strings need no Specified flag; null means the element was absent.
        /// </summary>
        public string ImenikLogiranja { get; set; }

        public bool CasovnaDiagnostika { get; set; }

        [XmlIgnore]
        public bool CasovnaDiagnostikaSpecified { get; set; }

        public bool NamestiVTKorenskaPotrdila { get; set; }

        [XmlIgnore]
        public bool NamestiVTKorenskaPotrdilaSpecified { get; set; }

        public bool NamestiPKKorenskaPotrdila { get; set; }

        [XmlIgnore]
        public bool NamestiPKKorenskaPotrdilaSpecified { get; set; }

        /// <summary>
        /// Login installs the smart-card certificate in the certificate store only when this and
        /// RegistrirajPKPotrdiloSpecified are both true.
        /// </summary>
        public bool RegistrirajPKPotrdilo { get; set; }

        [XmlIgnore]
        public bool RegistrirajPKPotrdiloSpecified { get; set; }


        /// <summary>
        /// GetVSAddress matches this text, lower-cased, against known production, test and
        /// development addresses.
        /// </summary>
        public string UrlVarnostnaShema { get; set; }

        #endregion Splosne nastavitve

        #region InformacijskaHramba

        public KonfiguracijaIH KonfiguracijaIH { get; set; }

        #endregion InformacijskaHramba

        #region Delavnice

        public KonfiguracijaIPPO_Delavnice KonfiguracijaIPPO_Delavnice { get; set; }

        #endregion Delavnice

        #region IHServices

        public KonfiguracijaIHServices KonfiguracijaIHServices { get; set; }
        #endregion IHServices


        #region CPACS
        public KonfiguracijaCpacs KonfiguracijaCPACS { get; set; }


        #endregion CPACS


        #region VSCloud
        public int CakajNaOdgovor { get; set; }

        [XmlIgnore]
        public bool CakajNaOdgovorSpecified { get; set; }

        public string LokalnaMapa { get; set; }
        public string OddaljenaMapa { get; set; }


        public bool IzbrisiDatotekoPoBranju { get; set; }

        [XmlIgnore]
        public bool IzbrisiDatotekoPoBranjuSpecified { get; set; }

        public bool OmogociOddaljenoDelo { get; set; }

        [XmlIgnore]
        public bool OmogociOddaljenoDeloSpecified { get; set; }
        #endregion VSCloud
    }

}
