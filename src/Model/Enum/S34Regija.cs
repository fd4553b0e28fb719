/*
 * Lists twelve regions numbered 1 to 12. Each has a display name and an XmlValue that is its
 * number as a two-digit string, for example Gorenjska = 9 with "09" and ObalnoKraska = 12 with
 * "12".
 */
using System;
using System.ComponentModel;
using Bravinex.eHealthPlatform.IK.Model.Attributes;

namespace Bravinex.eHealthPlatform.IK.Model.Enum
{
    public enum S34Regija
    {
        /// <summary>
        /// Null is 0, the enum's default, so default(S34Regija) and any S34Regija field that was
        /// never assigned hold Null, not a region.
        /// </summary>
        [Description("")]
        [XmlValue(Value = "")]

        Null = 0,

        [Description("Pomurska")]
        [XmlValue(Value = "01")]
        Pomurska = 1,

        [Description("Podravska")]
        [XmlValue(Value = "02")]
        Podravska = 2,

        [Description("Koroška")]
        [XmlValue(Value = "03")]
        Koroska = 3,

        [Description("Savinjska")]
        [XmlValue(Value = "04")]
        Savinjska = 4,

        [Description("Zasavska")]
        [XmlValue(Value = "05")]
        Zasavska = 5,

        [Description("Posavska")]
        [XmlValue(Value = "06")]
        Posavska = 6,

        [Description("Jugovzhodna Slovenija")]
        [XmlValue(Value = "07")]
        JugovzhodnaSlovenija = 7,

        [Description("Osrednjeslovenska")]
        [XmlValue(Value = "08")]
        Osrednjeslovenska = 8,

        [Description("Gorenjska")]
        [XmlValue(Value = "09")]
        Gorenjska = 9,

        [Description("Primorsko-notranjska")]
        [XmlValue(Value = "10")]
        PrimorskoNotranjska = 10,

        [Description("Goriška")]
        [XmlValue(Value = "11")]
        Goriska = 11,

        [Description("Obalno-kraška")]
        [XmlValue(Value = "12")]
        ObalnoKraska = 12
    }
}
