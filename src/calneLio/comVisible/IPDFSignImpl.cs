/*
 * PDF and XML signing contract. The SignPDFDocFileByteArray overloads differ in whether they take
 * and return raw bytes or base64 text.
 */
using System;

namespace calneLio.comVisible
{
    /// <summary>
    /// Signs PDF documents and XML; implemented by PDFSignImpl.
    /// </summary>
    public interface IPDFSignImpl
    {
        String SignPDFDocFile(ILocation location, String signReason, String pdfToSignFile);

        /// <summary>
        /// thumbprint is passed by ref, so the implementation can write a value back to the caller.
        /// </summary>
        byte[] SignPDFDocFileByteArray(ref String thumbprint, ILocation location, String signLocation, String signReason, Byte[] byteArrayPdf, String imageName);

        String SignPDFDocFileByteArray(ref String thumbprint, ILocation location, String signLocation, String signReason, String base64Pdf);

        String SignPDFDocFileByteArray(ref String thumbprint, ILocation location, String signLocation, String signReason, String base64Pdf, String imageName);

        string SignXMLEnveloped(string xmlToSign, string certThumbprint);
    }
}
