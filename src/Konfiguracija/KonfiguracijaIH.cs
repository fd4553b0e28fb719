/*
 * Holds the IH endpoint URL, the client-certificate switch and the SAML string, and is exposed to
 * COM only through IKonfiguracijaIH.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("68736180-2c7b-4e44-a42e-fa73114efd86")]
    public class KonfiguracijaIH : IKonfiguracijaIH
    {
        public string UrlPoizvedbe { get; set; }

        public bool DisableClientCertificate { get; set; }

        /// <summary>
        /// This is the XmlSerializer presence flag for DisableClientCertificate, and that element
        /// is written only when the flag is true.
        /// </summary>
        [XmlIgnore]
        public bool DisableClientCertificateSpecified { get; set; }

        public string SamlAvtZetonRazlicica { get; set; }

    }
}
