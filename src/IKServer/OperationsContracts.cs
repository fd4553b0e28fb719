/*
 * Declares four WCF service contracts, IOperationsIH, IOperationsIHServices,
 * IOperationsIPPO_Delavnice and IOperationsCpacs, through which a caller passes a configuration
 * string, logs in with a certificate and then queries the session. Each contract repeats the same
 * seventeen session members instead of inheriting them from a shared interface, so a change to any
 * of them has to be made in all four. WCF publishes only members marked OperationContract. The
 * other members, including every IH document call, remain plain .NET interface methods that
 * in-process code can call through the interface.
 */
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.IH;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Xsl;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using System.Data.Common;
using Microsoft.Win32;


namespace Bravinex.eHealthPlatform.IK.IKServer
{
    /// <summary>
    /// Adds eleven document calls to the shared session members: a paged query, catalog lookup,
    /// retrieve, revoke, PDF signing, patient consent store and revoke, and three signed-document
    /// submissions. None of them carries OperationContract, so none is part of this contract as WCF
    /// publishes it.
    /// </summary>
    [ServiceContract]
    public interface IOperationsIH
    {
        [OperationContract]
        void Configure(string configuration);

        /// <summary>
        /// The certificate arrives as its base64-encoded public key, together with an
        /// S35VirCertifikata saying whether it came from the Windows store or is a KDP or NDP card
        /// certificate, and the Institucija being logged in for.
        /// </summary>
        [OperationContract]
        Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);

        [OperationContract]
        Odgovor Logout();

        /// <summary>
        /// Starts a paged query. Later pages go through QueryDocumentsNextPage, which takes only
        /// the request context and a queryId, not the patient, filter or page size again.
        /// </summary>
        xdsQueryDocumentsResultOdgovor QueryDocuments(requestContext requestContext, patientId patientId, xdsDocumentMetadataFilter filter, int pageSize);

        xdsQueryDocumentsResultOdgovor QueryDocumentsNextPage(requestContext requestContext, string queryId);

        catalogCodesOdgovor getCatalogCodes(requestContext requestContext, string codeType);

        Odgovor revokeDocument(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle, string reason);

        /// <summary>
        /// This is the only IH call without a requestContext. The signature rectangle is given by
        /// its bottom-left and top-right corners as integers, and the PDF travels as a base64
        /// string.
        /// </summary>
        signPdfOdgovor signPdfDocument(int bottomLeftX, int bottomLeftY, int topRightX, int topRightY, string signLocation, string signReason, string base64Pdf, string imageName);

        xdsDocumentContentOdgovor retrieveDocument(requestContext requestContext, patientId patientId, xdsDocumentHandle documentHandle);

        xdsDocumentHandleOdgovor storePatientConsent(requestContext requestContext, patient patient, documentSubmission documentSubmission);

        /// <summary>
        /// Needs both a new revocationDocument to submit and the handle of the consent being
        /// revoked, plus a reason.
        /// </summary>
        xdsDocumentHandleOdgovor revokePatientConsent(requestContext requestContext, patientId patientId, documentSubmission revocationDocument, xdsDocumentHandle revokedConsentHandle, string reason);

        xdsStoreSignedDocumentOdgovor storeSignedDocument(requestContext requestContext, patient patient, signedDocumentSubmission signedDocumentSubmission);

        /// <summary>
        /// Replace and append both take a signed submission and an existing handle. Replace also
        /// takes a reason; append names its handle parentDocumentHandle and takes no reason.
        /// </summary>
        xdsReplaceWithSignedDocumentOdgovor replaceWithSignedDocument(requestContext requestContext, patientId patientId, signedDocumentSubmission document, xdsDocumentHandle documentHandle, string reason);

        xdsAppendWithSignedDocumentOdgovor appendWithSignedDocument(requestContext requestContext, patientId patientId, signedDocumentSubmission signedDocument, xdsDocumentHandle parentDocumentHandle);

        [OperationContract]
        Institucija VrniInstitucijo();

        [OperationContract]
        string VrniIdBPI();

        [OperationContract]
        string VrniId();

        [OperationContract]
        string VrniNaziv();

        [OperationContract]
        bool IsFarmacevt();

        [OperationContract]
        bool IsSestraAdministrator();

        [OperationContract]
        List<string> VrniVloge();

        [OperationContract]
        S35VirCertifikata VrniVirCertifikata();

        [OperationContract]
        string GetClientCertificatePublicKey();

        [OperationContract]
        DateTime GetTokenExpirationDate();

        /// <summary>
        /// In all four contracts this member and GetSamlToken lack OperationContract, so WCF does
        /// not publish them and a service proxy built from the contract cannot reach them.
        /// </summary>
        bool HasInstitutionAuthorization(string idBPI);

        [OperationContract]
        bool IsAuthorized(string permission);

        [OperationContract]
        VrniStatusPrijaveOdgovor VrniStatusPrijave();
        string GetSamlToken(bool checkValidity);
    }

    /// <summary>
    /// The shared session members plus pollDocumentNotifications, which also lacks
    /// OperationContract and so is not a published WCF operation.
    /// </summary>
    [ServiceContract]
    public interface IOperationsIHServices
    {
        [OperationContract]
        void Configure(string configuration);

        [OperationContract]
        Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);

        [OperationContract]
        Odgovor Logout();

        documentNotificationResponseOdgovor pollDocumentNotifications(requestContext requestContext, documentNotificationRequest request);

        [OperationContract]
        Institucija VrniInstitucijo();

        [OperationContract]
        string VrniIdBPI();

        [OperationContract]
        string VrniId();

        [OperationContract]
        string VrniNaziv();

        [OperationContract]
        bool IsFarmacevt();

        [OperationContract]
        bool IsSestraAdministrator();

        [OperationContract]
        List<string> VrniVloge();

        [OperationContract]
        S35VirCertifikata VrniVirCertifikata();

        [OperationContract]
        string GetClientCertificatePublicKey();

        [OperationContract]
        DateTime GetTokenExpirationDate();

        bool HasInstitutionAuthorization(string idBPI);

        [OperationContract]
        bool IsAuthorized(string permission);

        [OperationContract]
        VrniStatusPrijaveOdgovor VrniStatusPrijave();
        string GetSamlToken(bool checkValidity);
    }

    [ServiceContract]
    public interface IOperationsIPPO_Delavnice
    {
        [OperationContract]
        void Configure(string configuration);

        [OperationContract]
        Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);

        [OperationContract]
        Odgovor Logout();


        [OperationContract]
        Institucija VrniInstitucijo();

        [OperationContract]
        string VrniIdBPI();

        [OperationContract]
        string VrniId();

        [OperationContract]
        string VrniNaziv();

        [OperationContract]
        bool IsFarmacevt();

        [OperationContract]
        bool IsSestraAdministrator();

        [OperationContract]
        List<string> VrniVloge();

        [OperationContract]
        S35VirCertifikata VrniVirCertifikata();

        [OperationContract]
        string GetClientCertificatePublicKey();

        [OperationContract]
        DateTime GetTokenExpirationDate();

        bool HasInstitutionAuthorization(string idBPI);

        [OperationContract]
        bool IsAuthorized(string permission);

        [OperationContract]
        VrniStatusPrijaveOdgovor VrniStatusPrijave();
        string GetSamlToken(bool checkValidity);
        /// <summary>
        /// The only member beyond the shared set. It takes two string identifiers, a start and an
        /// end DateTime, and a mock flag; without OperationContract it is not published over WCF.
        /// </summary>
        GetDelavniceOdgovor GetDelavnice(string ckzRizddzIdIzv, string ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek, bool mock);
    }

    /// <summary>
    /// This contract serves CPACS: the shared login members plus ZagotoviSamlZeton, which hands
    /// out a SAML token valid for at least the given number of seconds.
    /// </summary>
    [ServiceContract]
    public interface IOperationsCpacs
    {
        [OperationContract]
        void Configure(string configuration);

        [OperationContract]
        Odgovor Login(string b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);

        [OperationContract]
        Odgovor Logout();

        [OperationContract]
        Institucija VrniInstitucijo();

        [OperationContract]
        string VrniIdBPI();

        [OperationContract]
        string VrniId();

        [OperationContract]
        string VrniNaziv();

        [OperationContract]
        bool IsFarmacevt();

        [OperationContract]
        bool IsSestraAdministrator();

        [OperationContract]
        List<string> VrniVloge();

        [OperationContract]
        S35VirCertifikata VrniVirCertifikata();

        [OperationContract]
        string GetClientCertificatePublicKey();

        [OperationContract]
        DateTime GetTokenExpirationDate();

        bool HasInstitutionAuthorization(string idBPI);

        [OperationContract]
        bool IsAuthorized(string permission);

        [OperationContract]
        VrniStatusPrijaveOdgovor VrniStatusPrijave();

        /// <summary>
        /// Of all the members outside the shared set in the four contracts, this is the only one
        /// WCF publishes. The margin is a whole number of seconds as an int.
        /// </summary>
        [OperationContract]
        VrniStatusPrijaveSamlZetonOdgovor ZagotoviSamlZeton(int varnostnaRezervaSekunde);

        string GetSamlToken(bool checkValidity);
    }
}
