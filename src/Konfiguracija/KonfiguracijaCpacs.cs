/*
 * Holds the Cpacs endpoint URL and client-certificate settings for XML configuration, and COM sees
 * it only through IKonfiguracijaCpacs.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("d23dabd5-cbf1-4f56-bd81-41e5d7fd4bf5")]
    public class KonfiguracijaCpacs : IKonfiguracijaCpacs
    {
        public string UrlPoizvedbe { get; set; }

        public bool DisableClientCertificate { get; set; }

        /// <summary>
        /// Follows XmlSerializer's Specified convention: while this is false,
        /// DisableClientCertificate is left out of the written XML.
        /// </summary>
        [XmlIgnore]
        public bool DisableClientCertificateSpecified { get; set; }

        public string SamlAvtZetonRazlicica { get; set; }

    }
}
