using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using static Bravinex.eHealthPlatform.IK.VarnostnaShema.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.VarnostnaShema
{
    /// <summary>
    /// Permission names as enum members; IsAuthorized below takes a string, not this enum.
    /// </summary>
    public enum VSPraviceEnum
    {
        ODDAJA_RECEPTA,
        ISKANJE_RECEPTA,
        PREVERJANJE_INTERAKCIJ,
        IZDAJANJE_ZDRAVILA,
        RAZVELJAVITEV_RECEPTA,
        RAZVELJAVITEV_IZDAJE,
        SESTRA_ADMINISTRATOR_ZDRAVSTVENE_USTANOVE,
        ZAVRNITEV_RECEPTA,
        IPPOWS_DELAVNICE
    }

    /// <summary>
    /// Contract for the certificate-based authentication session: Authenticate takes the
    /// certificate, its source, institution and application, and the other members report the
    /// token, cookies, institution, roles and permissions or query user messages.
    /// </summary>
    [ComVisible(false)]
    public interface IVarnostnaShema
    {
        bool IsFarmacevt();

        bool IsSestraAdministrator();

        List<String> GetUserRoles();

        /// <summary>
        /// Authenticated is a delegate type brought in through the static using of VarnostnaShema.
        /// </summary>
        event Authenticated OnAuthenticated;

        S35VirCertifikata VrniVirCertifikata();

        String B64EncodedClientCert { get; }

        DateTime GetTokenExpirationDate();

        bool Authenticate(String b64EncodedClientCert, X509Certificate2 pkCertificate, S35VirCertifikata virCertifikata, Institucija institucija, Application application, int applicationVersion);

        bool Ping();

        X509Certificate2 GetClientCertificate();

        CookieContainer GetCookieContainer();

        Institucija VrniInstitucijo();

        String VrniIdBPI();

        String VrniId();

        String VrniVSId();

        String VrniNaziv();

        bool Logout();

        bool IsAuthorized(String permission);

        Boolean HasInstitutionAuthorization(String idBPI);

        /// <summary>
        /// Takes a margin in seconds, the same kind of value ICpacs.ZagotoviSamlZeton receives as
        /// varnostnaRezervaSekunde.
        /// </summary>
        bool IsSamlTokenValid(int bufferSeconds);

        /// <summary>
        /// This call and the two after it are each keyed by a base64 public-key string passed on
        /// every call.
        /// </summary>
        List<VSMessage> GetUserMessages(String b64EncodedCertPublicKey, Application application, int applicationVersion);

        void SubmitSignedMessage(String b64EncodedCertPublicKey, VSMessage message);

        void CloseUserMessagesConnections(String b64EncodedCertPublicKey);
    }
}
