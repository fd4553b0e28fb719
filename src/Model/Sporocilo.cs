using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki;

namespace Bravinex.eHealthPlatform.IK.Model
{
    /// <summary>
    /// One message of an answer: its own status, code (Sifra), text (Opis), the id of the entity
    /// it concerns and, for internal errors, the error details.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F3765F8A-A37D-4431-A4E9-BABDC5E79270")]
    public class Sporocilo : ISporocilo
    {
        public string Id { get; set; }

        public string Sifra { get; set; }

        public string Opis { get; set; }

        public S11StatusOperacije Status { get; set; }

        public string[] SeznamPodrobnostiNapake { get; set; }
    }
}
