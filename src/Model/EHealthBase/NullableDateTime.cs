/*
 * Wraps a DateTime in a reference type so that an absent value can be a null reference instead of
 * a sentinel date.
 */
using System;
using System.Runtime.InteropServices;


namespace Bravinex.eHealthPlatform.IK.Model.EHealthBase
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("92b650fe-d39d-40eb-bcd4-1a6b2ee9c1dd")]
    public class NullableDateTime : INullableDateTime
    {
        public DateTime Vrednost { get; set; }

        public override string ToString()
        {
            // Prints day.month.four-digit year, then 24-hour time with seconds.
            return String.Format("Vrednost: {0}", this.Vrednost.ToString("dd.MM.yyyy HH:mm:ss"));
        }
    }
}
