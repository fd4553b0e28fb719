/*
 * Pairs two xdsDocumentHandle references, one for the document and one for its signature, and is
 * the type that xdsStoreSignedDocumentResult.returnField holds.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki.IH;


namespace Bravinex.eHealthPlatform.IK.Model.IH
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("f2d7d07e-649a-49a1-8200-5cde23a5e5ec")]
    public class xdsSignedDocumentHandle : ixdsSignedDocumentHandle
    {

        public xdsDocumentHandle documentField { get; set; }

        public xdsDocumentHandle signatureField { get; set; }

    }
}
