using System;
using System.Runtime.InteropServices;


namespace Bravinex.eHealthPlatform.IK.Model.Attributes
{
    /// <summary>
    /// Omogoča specifikacijo vrednosti XML elementa
    /// </summary>
    [ComVisible(false)]
    public class XmlValue : System.Attribute
    {
        public string Value { get; set; }
    }
}
