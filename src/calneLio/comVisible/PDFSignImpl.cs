/*
 * Exposes the PDF and XML signing operations through IPDFSignImpl by passing each call to
 * PDFSignerHelper, adding Base64 decoding and encoding for the string-based PDF overloads.
 */
using System;


namespace calneLio.comVisible
{
    class PDFSignImpl : IPDFSignImpl
    {
        public String SignPDFDocFile(ILocation location, String signReason, String pdfToSignFile)
        {
            return PDFSignerHelper.SignPDFDocFile(location, signReason, pdfToSignFile);
        }

        /// <summary>
        /// The ref thumbprint passes straight through, so the caller receives the thumbprint of the
        /// certificate actually used.
        /// </summary>
        public byte[] SignPDFDocFileByteArray(ref String thumbprint, ILocation location, String signLocation, String signReason, Byte[] byteArrayPdf, String imageName)
        {
            return PDFSignerHelper.SignPDFDocFileByteArray(ref thumbprint, location, signLocation, signReason, byteArrayPdf, imageName);
        }

        public String SignPDFDocFileByteArray(ref String thumbprint, ILocation location, String signLocation, String signReason, String base64Pdf)
        {
            // Invalid Base64 makes FromBase64String throw a FormatException before any certificate
            // is loaded; the image name is passed as an empty string.
            Byte[] byteArrayPdf = Convert.FromBase64String(base64Pdf);
            return Convert.ToBase64String(PDFSignerHelper.SignPDFDocFileByteArray(ref thumbprint, location, signLocation, signReason, byteArrayPdf, ""));
        }


        public String SignPDFDocFileByteArray(ref String thumbprint, ILocation location, String signLocation, String signReason, String base64Pdf, String imageName)
        {
            // Same as the overload above, but forwards the caller's image name.
            Byte[] byteArrayPdf = Convert.FromBase64String(base64Pdf);
            return Convert.ToBase64String(PDFSignerHelper.SignPDFDocFileByteArray(ref thumbprint, location, signLocation, signReason, byteArrayPdf, imageName));
        }

        public string SignXMLEnveloped(string xmlToSign, string certThumbprint)
        {
            return PDFSignerHelper.SignXMLEnveloped(xmlToSign, certThumbprint);
        }
    }
}
