/*
 * Stores the settings for the IHServices endpoint in a serializable form, and COM clients reach it
 * through IKonfiguracijaIHServices alone.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("56190456-a45e-4be5-ac2c-43d6deaa94f8")]
    public class KonfiguracijaIHServices : IKonfiguracijaIHServices
    {
        public string UrlPoizvedbe { get; set; }

        public bool DisableClientCertificate { get; set; }

        /// <summary>
        /// XmlSerializer pairs this with DisableClientCertificate: when it is false, that element
        /// is omitted on write, and the attribute keeps it from being an element itself.
        /// </summary>
        [XmlIgnore]
        public bool DisableClientCertificateSpecified { get; set; }

        public string SamlAvtZetonRazlicica { get; set; }

    }
}
