/*
 * Carries an exception's message and reason as settable properties. ClassInterfaceType.None
 * generates no class interface, so COM clients reach it only through IIhException.
 */
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;
using System.Runtime.InteropServices;

namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [System.Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("78D6B46A-4EA9-4672-B095-C4D56D6D94CC")]
    public class IhException : IIhException
    {

        public string message { get; set; }

        public ihExceptionReason reason { get; set; }

        public bool reasonSpecified { get; set; }
    }
}
