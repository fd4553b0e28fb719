/*
 * Describes one chosen doctor: the doctor's code, name and activity; the organization's code, name
 * and address; the choice date; and a type string. patient holds an array of these.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [System.Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6C95C7F2-BE48-4146-9391-154484BD571E")]
    public class chosenDoctor : ichosenDoctor
    {

        public dateTime choiceDate { get; set; }

        public string code { get; set; }

        public string doctorActivityCode { get; set; }

        public string doctorActivityName { get; set; }

        public name name { get; set; }

        public address organizationAddress { get; set; }

        public string organizationCode { get; set; }

        public string organizationName { get; set; }

        public string type { get; set; }
    }
}
