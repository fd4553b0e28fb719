/*
 * Stores the URL and certificate settings used for IPPO_Delavnice in a serializable form, exposed
 * to COM only through IKonfiguracijaIPPO_Delavnice.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.Konfiguracija
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3a15e29d-0315-41a3-b08d-ec8b5adb0624")]
    public class KonfiguracijaIPPO_Delavnice : IKonfiguracijaIPPO_Delavnice
    {
        public string UrlPoizvedbe { get; set; }

        public bool DisableClientCertificate { get; set; }

        /// <summary>
        /// XmlSerializer reads this as "DisableClientCertificate present". Left false, the property
        /// is not serialized at all.
        /// </summary>
        [XmlIgnore]
        public bool DisableClientCertificateSpecified { get; set; }

        public string SamlAvtZetonRazlicica { get; set; }
    }
}
