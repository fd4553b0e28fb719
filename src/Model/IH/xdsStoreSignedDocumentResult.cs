/*
 * Result wrapper whose only member is a public field rather than a property, holding an
 * xdsSignedDocumentHandle.
 */
using System;
using System.Runtime.InteropServices;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("e91ad265-f84a-4fb5-8ab6-cc5d03d0363d")]
    public class xdsStoreSignedDocumentResult
    {

        public xdsSignedDocumentHandle returnField;

    }
}
