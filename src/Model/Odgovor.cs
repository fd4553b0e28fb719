using System;
using System.Linq;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki;

namespace Bravinex.eHealthPlatform.IK.Model
{
    /// <summary>
    /// Answer of an operation: the status of the whole operation and its messages. The answers
    /// with data derive from it, so Execution.ExecuteAndHandleErrors can fill any of them.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("B9AA0F3A-63BF-4B50-8E84-CEE073CB65CA")]
    public class Odgovor : IOdgovor
    {
        public S11StatusOperacije Status { get; set; }

        public Sporocilo[] SeznamSporocil { get; set; }

        /// <summary>
        /// The descriptions (Opis) of all messages, joined with "; ". Empty when there are none.
        /// </summary>
        public string GetSporocilo()
        {
            if (SeznamSporocil == null)
            {
                return String.Empty;
            }
            return String.Join("; ", SeznamSporocil.Where(s => s != null && !String.IsNullOrEmpty(s.Opis)).Select(s => s.Opis));
        }

        /// <summary>
        /// The code (Sifra) of the first message that has one, or null.
        /// </summary>
        public string GetSporociloCode()
        {
            if (SeznamSporocil == null)
            {
                return null;
            }
            return SeznamSporocil.Where(s => s != null && !String.IsNullOrEmpty(s.Sifra)).Select(s => s.Sifra).FirstOrDefault();
        }
    }
}
