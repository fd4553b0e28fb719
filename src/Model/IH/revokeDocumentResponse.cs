/*
 * Result type with no members, so it serializes as an empty element and any two instances carry
 * the same data.
 */
using System;
using System.Runtime.InteropServices;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("d44d07bc-110f-4b4d-a918-37d9c3f7bc30")]
    public class revokeDocumentResponse
    {
        // response is empty
    }
}
