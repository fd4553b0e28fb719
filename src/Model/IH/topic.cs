/*
 * Id and label strings of a topic, referenced by documentNotification.topic and exposed to COM
 * through iTopic.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IHService;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("804dbeca-1e2f-4db3-9257-e3c6b0a21005")]
    public class topic : iTopic
    {
        public string idField { get; set; }

        public string labelField { get; set; }

    }
}
