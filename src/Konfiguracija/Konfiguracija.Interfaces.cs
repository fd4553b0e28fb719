/*
 * Describes the settings tree. IKonfiguracija holds the general logging, certificate, folder and
 * remote-work settings, plus one section for each application that has a service contract: IH,
 * IPPO_Delavnice, IHServices and CPACS. The four section interfaces declare the same four members
 * but share no base type, so code that handles every section alike cannot treat them as one type.
 */
namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    public interface IKonfiguracija
    {
        int NivoLogiranja { get; set; }
        bool LogirajZahtevkeInOdgovore { get; set; }
        string ImenikLogiranja { get; set; }
        bool CasovnaDiagnostika { get; set; }
        bool NamestiVTKorenskaPotrdila { get; set; }
        bool NamestiPKKorenskaPotrdila { get; set; }
        bool RegistrirajPKPotrdilo { get; set; }
        string UrlVarnostnaShema { get; set; }
        /// <summary>
        /// The sections are typed as the concrete Konfiguracija classes, not as the section
        /// interfaces below, so code reading them depends on those classes.
        /// </summary>
        KonfiguracijaIH KonfiguracijaIH { get; set; }
        KonfiguracijaIPPO_Delavnice KonfiguracijaIPPO_Delavnice { get; set; }
        KonfiguracijaIHServices KonfiguracijaIHServices { get; set; }
        KonfiguracijaCpacs KonfiguracijaCPACS { get; set; }
        int CakajNaOdgovor { get; set; }
        string LokalnaMapa { get; set; }
        string OddaljenaMapa { get; set; }
        bool IzbrisiDatotekoPoBranju { get; set; }
        bool OmogociOddaljenoDelo { get; set; }
    }
    public interface IKonfiguracijaIH
    {
        string UrlPoizvedbe { get; set; }
        bool DisableClientCertificate { get; set; }
        /// <summary>
        /// Follows the XmlSerializer Specified convention, also used by reasonSpecified in the IH
        /// model. When an implementing class is XML-serialized, this flag rather than the value
        /// decides whether DisableClientCertificate is written, and it is set when that element was
        /// read.
        /// </summary>
        bool DisableClientCertificateSpecified { get; set; }
        string SamlAvtZetonRazlicica { get; set; }
    }
    public interface IKonfiguracijaCpacs
    {
        string UrlPoizvedbe { get; set; }
        bool DisableClientCertificate { get; set; }
        bool DisableClientCertificateSpecified { get; set; }
        string SamlAvtZetonRazlicica { get; set; }
    }

    public interface IKonfiguracijaIHServices
    {
        string UrlPoizvedbe { get; set; }
        bool DisableClientCertificate { get; set; }
        bool DisableClientCertificateSpecified { get; set; }
        string SamlAvtZetonRazlicica { get; set; }
    }

    public interface IKonfiguracijaIPPO_Delavnice
    {
        string UrlPoizvedbe { get; set; }
        bool DisableClientCertificate { get; set; }
        bool DisableClientCertificateSpecified { get; set; }
        string SamlAvtZetonRazlicica { get; set; }
    }

}
