/*
 * Answer types of the library's operations: each is a subclass of Odgovor that adds the data one
 * operation returns to the inherited Status and SeznamSporocil. Each class is serializable and is
 * exposed to COM only through its own interface (ClassInterfaceType.None), so a property added
 * here stays invisible to COM clients until its interface declares it too. The fixed Guid
 * attributes give each class a stable COM identity, and changing one breaks clients registered
 * against the old value.
 */
using System;
using System.Runtime.InteropServices;
using Bravinex.eHealthPlatform.IK.Model.Delavnice;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Bravinex.eHealthPlatform.IK.Model.Vmesniki;

namespace Bravinex.eHealthPlatform.IK.Model
{
    /// <summary>
    /// Answer of IzbiraCertifikata: the chosen certificate, base64 encoded.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CF25B1E5-7722-41C0-90A9-2CEE35AF6F03")]
    public class IzbiraCertifikataOdgovor : Odgovor, IIzbiraCertifikataOdgovor
    {
        public string Base64RawData { get; set; }
    }

    /// <summary>
    /// Sign-in status that carries the token as SamlToken. VrniStatusPrijaveSamlZetonOdgovor below
    /// repeats the same six status fields and adds the token's expiry, so a field added to one
    /// class is not present in the other.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F187B3D8-6020-43D9-93DD-F537E7002B28")]
    public class VrniStatusPrijaveOdgovor : Odgovor, IVrniStatusPrijaveOdgovor
    {
        public bool JePrijavljen { get; set; }

        public string IdBPI { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string B64EncodedClientCert { get; set; }

        public S35VirCertifikata VirCertifikata { get; set; }

        public string SamlToken { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("54E6A972-7A6D-4A3F-BEED-0383698AAB34")]
    public class VrniStatusPrijaveSamlZetonOdgovor : Odgovor, IVrniStatusPrijaveSamlZetonOdgovor
    {
        public bool JePrijavljen { get; set; }

        public string IdBPI { get; set; }

        public string Id { get; set; }

        public string Name { get; set; }

        public string B64EncodedClientCert { get; set; }

        public S35VirCertifikata VirCertifikata { get; set; }

        /// <summary>
        /// Null when the token has no known expiry.
        /// </summary>
        public NullableDateTime SamlZetonVeljavnost { get; set; }

        /// <summary>
        /// The token text itself; its expiry, when known, is kept apart in SamlZetonVeljavnost.
        /// </summary>
        public string SamlZeton { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C7C263E0-9A0E-4E78-8F17-7D73B896DC92")]
    public class GetDelavniceOdgovor : Odgovor, IGetDelavniceOdgovor
    {
        /// <summary>
        /// Array of Delavnica objects, whose members the IDelavnica interface declares.
        /// </summary>
        public Delavnica[] SeznamDelavnic { get; set; }
    }

    /// <summary>
    /// The lower-case class and property names match the IH model types they wrap, such as
    /// catalogCode.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BFFB146B-C7F0-4A09-973D-499223212DA9")]
    public class catalogCodesOdgovor : Odgovor, IcatalogCodesOdgovor
    {
        public catalogCode[] catalogCodes { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C42C1334-BDB9-4697-9BBC-59450477730B")]
    public class documentNotificationResponseOdgovor : Odgovor, IdocumentNotificationResponseOdgovor
    {
        public documentNotificationResponse documentNotificationResponse { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("5AF5CB7D-1F3C-4F58-9BC5-D88D2DF1AB90")]
    public class signPdfOdgovor : Odgovor, IsignPdfOdgovor
    {
        /// <summary>
        /// The signed PDF as base64 text, not as bytes.
        /// </summary>
        public string signedPdfBase64 { get; set; }
    }

    /// <summary>
    /// The append, replace and store answers for signed documents each return an
    /// xdsSignedDocumentHandle under the same property name, so callers read the result the same
    /// way whichever of the three operations ran.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("4258AA3B-CE1B-4589-A1C5-ABE23C2B233D")]
    public class xdsAppendWithSignedDocumentOdgovor : Odgovor, IxdsAppendWithSignedDocumentOdgovor
    {
        public xdsSignedDocumentHandle xdsSignedDocumentHandle { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("CD57039F-DC98-4113-9CF8-58495F815A6C")]
    public class xdsReplaceWithSignedDocumentOdgovor : Odgovor, IxdsReplaceWithSignedDocumentOdgovor
    {
        public xdsSignedDocumentHandle xdsSignedDocumentHandle { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("789E1EEE-3DAB-4C9E-9355-ACE7F1A1477E")]
    public class xdsStoreSignedDocumentOdgovor : Odgovor, IxdsStoreSignedDocumentOdgovor
    {
        public xdsSignedDocumentHandle xdsSignedDocumentHandle { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FC5BA066-C9AF-4714-983A-4321DB9CB19B")]
    public class xdsDocumentContentOdgovor : Odgovor, IxdsDocumentContentOdgovor
    {
        public xdsDocumentContent xdsDocumentContent { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("71555BE3-3085-474B-BB7C-9D96CE706141")]
    public class xdsDocumentHandleOdgovor : Odgovor, IxdsDocumentHandleOdgovor
    {
        public xdsDocumentHandle xdsDocumentHandle { get; set; }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("FF090186-F10E-4C4F-B8A2-D8A906903228")]
    public class xdsQueryDocumentsResultOdgovor : Odgovor, IxdsQueryDocumentsResultOdgovor
    {
        /// <summary>
        /// The wrapped result holds one page of documents, and its queryId goes into
        /// queryDocumentsNextPage to fetch the following page.
        /// </summary>
        public xdsQueryDocumentsResult xdsQueryDocumentsResult { get; set; }
    }
}
