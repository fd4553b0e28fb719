/*
 * Declares the model interfaces that results and data objects expose, many with a fixed Guid so
 * COM clients can bind to them. Every result interface derives from IOdgovor, which carries an
 * overall S11StatusOperacije and an array of Sporocilo messages, and then adds its own payload.
 * Payloads include certificate raw data, document and signature strings, a Delavnica list, login
 * status and IH document handles. Each derived interface re-declares Status and SeznamSporocil
 * with new, and one public property on an implementing class satisfies both the base member and
 * the re-declared one.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using Bravinex.eHealthPlatform.IK.Model.Delavnice;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.IH;

namespace Bravinex.eHealthPlatform.IK.Model.Vmesniki
{
    /// <summary>
    /// The Guid fixes the COM interface ID. Changing it, or reordering members, breaks COM clients
    /// compiled against this layout, because COM calls members by vtable position.
    /// </summary>
    [Guid("6A9E3471-9AD3-4BB3-808A-68815050B6D1")]
    public interface IOdgovor
    {
        /// <summary>
        /// OK is the first member of S11StatusOperacije and so its zero value, which means a status
        /// left at default(S11StatusOperacije) reads as success.
        /// </summary>
        S11StatusOperacije Status { get; set; }
        Sporocilo[] SeznamSporocil { get; set; }
    }

    [Guid("33A7B687-FE0C-42FA-985B-A7F71AFCDBD0")]
    public interface IIzbiraCertifikataOdgovor : IOdgovor
    {
        /// <summary>
        /// COM interop exposes only an interface's own members, not inherited ones. These
        /// re-declarations are what place Status and SeznamSporocil in this interface for COM
        /// callers, and removing them drops both from its COM layout.
        /// </summary>
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        string Base64RawData { get; set; }
    }

    /// <summary>
    /// ComVisible(false) on a type overrides the assembly-level setting, so COM never sees this
    /// interface and its members serve .NET callers only.
    /// </summary>
    [ComVisible(false)]
    public interface IPodpisOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        string Dokument { get; set; }
        string Podpis { get; set; }
    }

    [Guid("598EF960-D395-4813-8F4D-9F30F496D0BA")]
    public interface IGetDelavniceOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        Delavnica[] SeznamDelavnic { get; set; }
    }

    [Guid("C88BDF7B-5EC7-45C6-8C90-795960DF0F69")]
    public interface ISporocilo
    {
        string Id { get; set; }
        string Sifra { get; set; }
        string Opis { get; set; }
        /// <summary>
        /// Each message has its own status, so one response can hold both errors and warnings under
        /// its single overall IOdgovor.Status.
        /// </summary>
        S11StatusOperacije Status { get; set; }
        string[] SeznamPodrobnostiNapake { get; set; }
    }

    [Guid("7F13D504-9FF8-45C0-9CC4-28921566E95F")]
    public interface IVrniStatusPrijaveOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        bool JePrijavljen { get; set; }
        string IdBPI { get; set; }
        string Id { get; set; }
        string Name { get; set; }
        string B64EncodedClientCert { get; set; }
        S35VirCertifikata VirCertifikata { get; set; }
        string SamlToken { get; set; }

    }
    /// <summary>
    /// Has the same login fields as IVrniStatusPrijaveOdgovor, but carries no Guid. The string
    /// SamlToken is replaced by SamlZeton, with its validity held as a NullableDateTime.
    /// </summary>
    public interface IVrniStatusPrijaveSamlZetonOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        bool JePrijavljen { get; set; }
        string IdBPI { get; set; }
        string Id { get; set; }
        string Name { get; set; }
        string B64EncodedClientCert { get; set; }
        S35VirCertifikata VirCertifikata { get; set; }
        Model.EHealthBase.NullableDateTime SamlZetonVeljavnost { get; set; }
        string SamlZeton { get; set; }

    }

    namespace IH
    {
        /// <summary>
        /// Has the same three members as the generated ihException class. Under the XmlSerializer
        /// Specified convention, reason is written only while reasonSpecified is true.
        /// </summary>
        public interface IIhException
        {
            string message { get; set; }
            ihExceptionReason reason { get; set; }
            bool reasonSpecified { get; set; }
        }

        public interface icatalogCode
        {
            string code { get; set; }
            string codingScheme { get; set; }
            string displayName { get; set; }
        }

        public interface ichosenDoctor
        {
            /// <summary>
            /// dateTime is a separate type named dateTime, not System.DateTime, since C# names are
            /// case-sensitive.
            /// </summary>
            dateTime choiceDate { get; set; }
            string code { get; set; }
            string doctorActivityCode { get; set; }
            string doctorActivityName { get; set; }
            Model.IH.name name { get; set; }
            Model.IH.address organizationAddress { get; set; }
            string organizationCode { get; set; }
            string organizationName { get; set; }
            string type { get; set; }
        }

        /// <summary>
        /// Holds a moment as six independent ints rather than one DateTime.
        /// </summary>
        public interface idatetime
        {
            int day { get; set; }
            int hour { get; set; }
            int minute { get; set; }
            int month { get; set; }
            int second { get; set; }
            int year { get; set; }
        }

        /// <summary>
        /// Mirrors IOperationsIH.getCatalogCodes: the request carries the same requestContext and
        /// codeType, and the response below holds the codes in returnField.
        /// </summary>
        public interface igetCatalogCodes
        {
            requestContext requestContext { get; set; }
            string codeType { get; set; }
        }
        public interface igetCatalogCodesResponse
        {
            Model.IH.catalogCode[] returnField { get; set; }
        }

        public interface iXDSDocumentContent
        {
            byte[] content { get; set; }
            string documentUniqueId { get; set; }
            string mimetype { get; set; }
            string repositoryUniqueId { get; set; }
        }

        /// <summary>
        /// Carries a plain documentSubmission, whereas IOperationsIH.appendWithSignedDocument takes
        /// a signedDocumentSubmission.
        /// </summary>
        public interface iappendDocument
        {
            requestContext requestContext { get; set; }
            patientId patientId { get; set; }
            documentSubmission document { get; set; }
            xdsDocumentHandle parentDocumentHandle { get; set; }
        }

        public interface iappendDocumentResponse
        {
            xdsDocumentHandle returnField { get; set; }
        }
    }

    namespace EHealthBase
    {
        [Guid("29DDDF4B-9F32-47B3-B615-EDE7CF87DF98")]
        public interface IInstitucija
        {
            /// <summary>
            /// Identifikator Poslovnega subjekta
            /// </summary>
            string IdBPI { get; set; }
            int Id { get; set; }
            string Naziv { get; set; }
            string SpletnaStranURL { get; set; }
            /// <summary>
            /// Oznaka izvajalca zavoda 
            /// </summary>
            string KodaLokacije { get; set; }
            string Telefon { get; set; }
            Model.EHealthBase.Naslov Naslov { get; set; }
            /// <summary>
            /// CelotenNaslov has only a getter here, so it cannot be set through this interface.
            /// </summary>
            string CelotenNaslov { get; }
            /// <summary>
            /// Dejavnost 1 IPS
            /// </summary>
            string SifraDejavnosti1 { get; set; }
            /// <summary>
            /// Dejavnost 2 IPS
            /// </summary>
            string SifraDejavnosti2 { get; set; }
        }

        [Guid("69BDD67A-E11A-435E-9871-567DB9880092")]
        public interface INaslov
        {
            /// <summary>
            /// Stalni is the zero value of S25TipNaslova, so an address type left at its default
            /// reads as Stalni.
            /// </summary>
            S25TipNaslova TipNaslova { get; set; }
            string Ulica { get; set; }
            string HisnaStevilka { get; set; }
            Model.EHealthBase.Posta Posta { get; set; }
            Model.EHealthBase.Drzava Drzava { get; set; }
            string SifraObcine { get; set; }
            string NazivObcine { get; set; }
            /// <summary>
            /// Koda regije iz IPS
            /// </summary>
            S34Regija Regija { get; set; }
        }

        [Guid("5AF18C8A-C5E1-4D45-BAF1-A281235915E5")]
        public interface IPosta
        {
            string Sifra { get; set; }
            string Naziv { get; set; }
        }

        [Guid("7B34F83F-B750-45F0-B735-AAAFDC36E430")]
        public interface IDrzava
        {
            string Sifra { get; set; }
            string Naziv { get; set; }
        }
    }

    /// <summary>
    /// This result interface and the ones after it carry no Guid, so this code gives them no fixed
    /// COM interface ID.
    /// </summary>
    public interface IcatalogCodesOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        catalogCode[] catalogCodes { get; set; }
    }

    public interface IdocumentNotificationResponseOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        documentNotificationResponse documentNotificationResponse { get; set; }
    }

    public interface IsignPdfOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        string signedPdfBase64 { get; set; }
    }

    /// <summary>
    /// The append, replace and store-signed results share the xdsSignedDocumentHandle payload,
    /// while IxdsDocumentHandleOdgovor returns a plain xdsDocumentHandle.
    /// </summary>
    public interface IxdsAppendWithSignedDocumentOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        xdsSignedDocumentHandle xdsSignedDocumentHandle { get; set; }
    }

    public interface IxdsDocumentContentOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        xdsDocumentContent xdsDocumentContent { get; set; }
    }

    public interface IxdsDocumentHandleOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        xdsDocumentHandle xdsDocumentHandle { get; set; }
    }

    public interface IxdsQueryDocumentsResultOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        xdsQueryDocumentsResult xdsQueryDocumentsResult { get; set; }
    }

    public interface IxdsReplaceWithSignedDocumentOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        xdsSignedDocumentHandle xdsSignedDocumentHandle { get; set; }
    }

    public interface IxdsStoreSignedDocumentOdgovor : IOdgovor
    {
        new S11StatusOperacije Status { get; set; }
        new Sporocilo[] SeznamSporocil { get; set; }
        xdsSignedDocumentHandle xdsSignedDocumentHandle { get; set; }
    }
}
