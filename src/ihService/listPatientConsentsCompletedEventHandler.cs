using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.ihService
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9221.0")]
    public delegate void listPatientConsentsCompletedEventHandler(object sender, listPatientConsentsCompletedEventArgs e);
}
