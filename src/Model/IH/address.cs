/*
 * Holds one address as flat strings: country, municipality and post office each as a code and name
 * pair, plus street, type and a foreign post office field. It has no behavior or validation.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [System.Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("31C549F3-9852-46CD-8EB7-E75BD7CA4D96")]
    public class address : iaddress
    {

        public string countryCode { get; set; }

        public string countryName { get; set; }

        public string foreignPostOffice { get; set; }

        public string municipalityCode { get; set; }

        public string municipalityName { get; set; }

        public string postOfficeCode { get; set; }

        public string postOfficeName { get; set; }

        public string street { get; set; }

        public string type { get; set; }
    }
}
