/*
 * COM-facing contract for configuration by environment name or configuration string, login with a
 * base64 public key, certificate source and institution, logout, certificate choice, and login
 * status checks including one that takes a time reserve in seconds.
 */
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using System;
using System.Runtime.InteropServices;
using static Bravinex.eHealthPlatform.IK.VarnostnaShema.VarnostnaShema;

namespace Bravinex.eHealthPlatform.IK.Vmesniki
{
    /// <summary>
    /// The fixed Guid gives the interface a stable COM identity; changing it breaks clients
    /// registered against the old one.
    /// </summary>
    [Guid("401F8BA4-B8B4-4A7E-8B4E-7BB65FB5C7A3")]
    public interface ICpacs
    {
        // Konfiguracija DLLja
        Odgovor KonfigurirajOkolje(String okolje);
        Odgovor Konfiguriraj(String konfiguracija);

        // Interne metode, ki uporabljajo obstojeco avtentikacijo in ne vsiljujejo nove
        Odgovor Login(String b64EncodedCertPublicKey, S35VirCertifikata virCertifikata, Institucija institucija);
        Odgovor Logout();
        IzbiraCertifikataOdgovor IzbiraCertifikata();

        // Pridobivanje statusa
        VrniStatusPrijaveOdgovor VrniStatusPrijave();
        /// <summary>
        /// Takes the reserve as an Int32 so it marshals to COM as a 32-bit integer.
        /// </summary>
        VrniStatusPrijaveSamlZetonOdgovor ZagotoviSamlZeton(Int32 varnostnaRezervaSekunde);
    }
}
