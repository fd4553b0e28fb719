/*
 * Two address types, each pairing a display Description with an XmlValue code; Stalni is the zero
 * default.
 */
using System.ComponentModel;
using Bravinex.eHealthPlatform.IK.Model.Attributes;

namespace Bravinex.eHealthPlatform.IK.Model.Enum
{
    public enum S25TipNaslova
    {
        [Description("Stalni")]
        [XmlValue(Value = "at0011")]
        Stalni,
        [Description("Začasni")]
        [XmlValue(Value = "at0014")]
        Zacasni
    }
}
