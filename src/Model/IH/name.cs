/*
 * Holds a person's name as two first and two last name fields, each set with its own hyphen field.
 * Nothing here joins them into a display form.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("DD261824-D950-4566-AFBE-286CFB2C8F69")]
    public class name : iname
    {
        public string firstName1 { get; set; }

        public string firstName2 { get; set; }

        public string firstNameHyphen { get; set; }

        public string lastName1 { get; set; }

        public string lastName2 { get; set; }

        public string lastNameHyphen { get; set; }
    }
}
