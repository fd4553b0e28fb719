/*
 * Request body that groups three nested objects: a requestContext, the patient and a
 * signedDocumentSubmission.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Attributes;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("a5f870c8-9a64-46e0-b68f-62a4dfb1af5c")]
    public class storeSignedDocument
    {

        public requestContext requestContext { get; set; }

        public patient patient { get; set; }

        public signedDocumentSubmission document { get; set; }

    }
}
