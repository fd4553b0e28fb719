using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using System;
using System.Runtime.InteropServices;
using static Bravinex.eHealthPlatform.IK.VarnostnaShema.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.Vmesniki
{
    using IH = Bravinex.eHealthPlatform.IK.Model.IH;

    /// <summary>
    /// Razred, ki vzpostavi povezavo z iH osebnimi storitvami
    /// </summary>
    [Guid("8511A90A-2DA2-45BE-A5D9-919E392EF091")]
    public interface iIHServices
    {
        // Konfiguracija DLLja
        Odgovor KonfigurirajOkolje(String okolje);
        /// <summary>
        /// Same configuration and login set as the other service interfaces.
        /// </summary>
        Odgovor Konfiguriraj(String konfiguracija);

        // Interne metode, ki uporabljajo obstojeco avtentikacijo in ne vsiljujejo nove
        Odgovor Login(String b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);
        Odgovor Logout();
        IzbiraCertifikataOdgovor IzbiraCertifikata();

        // Pridobivanje statusa
        VrniStatusPrijaveOdgovor VrniStatusPrijave();

        /// <summary>
        /// Poll repeatedly, sending the position returned each time, until hasMoreResults is false.
        /// </summary>
        documentNotificationResponseOdgovor pollDocumentNotifications(IH.requestContext requestContext, IH.documentNotificationRequest request);

    }
}
