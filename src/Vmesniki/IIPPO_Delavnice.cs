using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using System;
using System.Runtime.InteropServices;
using static Bravinex.eHealthPlatform.IK.VarnostnaShema.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.Vmesniki
{
    /// <summary>
    /// Razred, ki vzpostavi povezavo z IPPO_DELAVNICE
    /// </summary>
    [Guid("D945772D-A50E-4916-A54A-9BFADB0FBDF8")]
    public interface IIPPO_Delavnice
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


        // Klici spletnih storitev
        GetDelavniceOdgovor GetDelavnice(String ckzRizddzIdIzv, String ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek);
        /// <summary>
        /// Same signature as GetDelavnice so either one can be called.
        /// </summary>
        GetDelavniceOdgovor GetDelavnice_MOCK(String ckzRizddzIdIzv, String ckzRizddzIdLok, DateTime radDtmZacetek, DateTime radDtmZakljucek);
    }
}
