/*
 * Signs PDF documents with a visible signature box and XML documents with an enveloped XML-DSig
 * signature, using a certificate from the current user's store. Every signing path reads the
 * static Cert property, which caches one certificate keyed by the static Thumbprint and falls back
 * to CertClass's selection dialog when no thumbprint is set. The PDF paths build a one-certificate
 * chain, sign with SHA-256 through iText, and return the signed bytes or their Base64 form.
 */
using System;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.X509;
using X509Certificate = Org.BouncyCastle.X509.X509Certificate;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Security.Cryptography;

namespace calneLio
{
    class PDFSignerHelper
    {
        /// <summary>
        /// Cached certificate behind Cert; the signing methods also read this field directly, which
        /// only works after Cert has been read earlier in the same call.
        /// </summary>
        static X509Certificate2 cert;

        protected static String Thumbprint { get; set; }

        protected static X509Certificate2 Cert
        {

            get
            {
                // The cache is reloaded when it is empty or when Thumbprint has changed; the
                // string comparison is ordinal and case-sensitive.
                if ((cert == null) || (cert.Thumbprint != Thumbprint))
                {
                    if (String.IsNullOrEmpty(Thumbprint))
                    {
                        // With no thumbprint, the dialog chooses a certificate and its thumbprint
                        // is stored, so later reads reuse it without prompting.
                        cert = CertClass.GetCertificate();
                        Thumbprint = cert.Thumbprint;
                    }
                    else
                        cert = CertClass.GetCertificate(Thumbprint);
                }
                // A thumbprint lookup that finds nothing leaves cert null, so the next read
                // searches the store again.
                return cert;
            }

        }

        internal static String SignPDFDocFile(calneLio.comVisible.ILocation location, String signReason, String pdfToSignFile)
        {
            X509CertificateParser certificateParser = new X509CertificateParser();
            // Reading Cert here loads the certificate that the next line uses through the field
            // cert; the chain holds only the signer certificate, parsed from its DER bytes.
            X509Certificate[] chain = new X509Certificate[] { certificateParser.ReadCertificate(Cert.RawData) };
            IExternalSignature externalSignature = new X509Certificate2Signature(cert, "SHA-256");

            PdfReader pdfReader = new PdfReader(pdfToSignFile);
            MemoryStream signatureMemStream = new MemoryStream();
            // The '\0' version character keeps the PDF version of the source document.
            PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader, signatureMemStream, '\0');
            PdfSignatureAppearance appearance = pdfStamper.SignatureAppearance;
            // The rectangle comes from the caller's two corners and is placed on the last page,
            // since NumberOfPages is the number of the final page.
            appearance.SetVisibleSignature(
            new iTextSharp.text.Rectangle(location.bottomLeftX, location.bottomLeftY, location.topRightX, location.topRightY),
            pdfReader.NumberOfPages, "Signature");


            // No CRL, OCSP or timestamp clients are given, and an estimated size of 0 lets iText
            // reserve its default space; the result is a detached CMS signature.
            MakeSignature.SignDetached(appearance, externalSignature, chain, null, null, null, 0, CryptoStandard.Cms);


            // The signed PDF is copied out of the stamper's stream and rewound, so ReadFully reads
            // it from the start.
            MemoryStream signedPdfStream = new MemoryStream(signatureMemStream.ToArray());
            signedPdfStream.Seek(0, SeekOrigin.Begin);

            pdfStamper.Close();

            return Convert.ToBase64String(ReadFully(signedPdfStream));
        }



        static byte[] ImageToByte(Image img)
        {
            ImageConverter converter = new ImageConverter();

            return (byte[])converter.ConvertTo(img, typeof(byte[]));



        }

        internal static byte[] SignPDFDocFileByteArray(ref String thumbprint, calneLio.comVisible.ILocation location, String signLocation, String signReason, Byte[] byteArrayPdf, String imageName)
        {

            // An empty thumbprint makes Cert open the selection dialog; a set one selects that
            // certificate from the store.
            Thumbprint = thumbprint;

            X509CertificateParser certificateParser = new X509CertificateParser();
            if (Cert == null)
            {
                if (!String.IsNullOrEmpty(Thumbprint))
                {
                    throw new Exception("Na postaji ni izbranega certifikata za podpisovanje!");
                }
                else throw new Exception("Na postaji ni nobenega certifikata za podpisovanje!");
            }
            X509Certificate[] chain = new X509Certificate[] { certificateParser.ReadCertificate(Cert.RawData) };
            // The thumbprint actually used is written back to the caller, so passing it on the
            // next call signs without showing the dialog.
            thumbprint = Cert.Thumbprint;
            IExternalSignature externalSignature = new X509Certificate2Signature(cert, "SHA-256");

            PdfReader pdfReader = new PdfReader(byteArrayPdf);
            MemoryStream signatureMemStream = new MemoryStream();
            PdfStamper pdfStamper = PdfStamper.CreateSignature(pdfReader, signatureMemStream, '\0');
            PdfSignatureAppearance appearance = pdfStamper.SignatureAppearance;

            appearance.Reason = signReason;
            appearance.Location = signLocation;
            // The box is a fixed 150 by 80 area anchored at the bottom-left corner on page 1; for
            // example, a corner at (50, 100) gives the rectangle (50, 100) to (200, 180).
            appearance.SetVisibleSignature(
                new iTextSharp.text.Rectangle(location.bottomLeftX, location.bottomLeftY,
                location.bottomLeftX + 150, location.bottomLeftY + 80),
                1, "Podpis");

            String text = @"Podpisnik: " + Cert.GetNameInfo(X509NameType.SimpleName, false) + Environment.NewLine
                + "Izdajatelj: " + Cert.GetNameInfo(X509NameType.SimpleName, true) + Environment.NewLine
                + "Številka certifikata: " + Cert.SerialNumber + Environment.NewLine
                + "Potek veljavnosti: " + Convert.ToString(Cert.NotAfter) + Environment.NewLine
                + "Podpisano: " + Convert.ToString(DateTime.Now);

            if (!string.IsNullOrEmpty(signReason)) text += Environment.NewLine + "Namen: " + signReason;
            if (!string.IsNullOrEmpty(signLocation)) text += Environment.NewLine + "Podpisano v: " + signLocation;

            // Code page 1250 covers the Central European letters, such as Š, used in the label
            // text.
            iTextSharp.text.Font myfont = new iTextSharp.text.Font(BaseFont.CreateFont(BaseFont.HELVETICA, BaseFont.CP1250, BaseFont.NOT_EMBEDDED));
            myfont.Size = 6;
            appearance.Layer2Font = myfont;
            appearance.Acro6Layers = true;

            appearance.Layer2Text = text;

            MakeSignature.SignDetached(appearance, externalSignature, chain, null, null, null, 0, CryptoStandard.Cms);


            MemoryStream signedPdfStream = new MemoryStream(signatureMemStream.ToArray());
            signedPdfStream.Seek(0, SeekOrigin.Begin);

            pdfStamper.Close();

            return ReadFully(signedPdfStream);
        }



        internal static String SignXMLEnveloped(String xmlToSign, String certThumbprint)
        {
            Thumbprint = certThumbprint;
            XmlDocument doc = new XmlDocument();
            // Whitespace is kept so that the signed content matches the serialized output returned
            // at the end.
            doc.PreserveWhitespace = true;
            doc.LoadXml(xmlToSign);

            // Create a SignedXml object.
            SignedXml signedXml = new SignedXml(doc);

            Convert.ToBase64String(Cert.GetPublicKey());

            // The private key must be a CryptoAPI RSA provider, or the cast throws; a new provider
            // is opened on the same key container with the same key number, exchange or signature,
            // and is used as the signing key.
            RSACryptoServiceProvider oldrsa = (RSACryptoServiceProvider)cert.PrivateKey;
            RSACryptoServiceProvider newrsa = new RSACryptoServiceProvider(
                new CspParameters
                {
                    KeyContainerName =
                        oldrsa.CspKeyContainerInfo.KeyContainerName,
                    KeyNumber = oldrsa.CspKeyContainerInfo.KeyNumber
                        == KeyNumber.Exchange ? (int)KeyNumber.Exchange : (int)KeyNumber.Signature
                }
            );

            // Add the key to the SignedXml document.
            signedXml.SigningKey = newrsa;

            // Add an RSAKeyValue KeyInfo (optional; helps recipient find key to validate).
            KeyInfo keyInfo = new KeyInfo();
            KeyInfoX509Data clause = new KeyInfoX509Data();
            clause.AddSubjectName(cert.SubjectName.Name);
            clause.AddIssuerSerial(cert.Issuer, cert.SerialNumber);

            // The Subject Key Identifier is added only when the certificate carries that
            // extension, which is matched by its friendly name.
            X509ExtensionEnumerator enumerator = cert.Extensions.GetEnumerator();
            X509Extension currentExtension;

            while (enumerator.MoveNext())
            {
                currentExtension = enumerator.Current;
                if (currentExtension.Oid.FriendlyName == "Subject Key Identifier")
                {
                    X509SubjectKeyIdentifierExtension subjectKeyExtension = (X509SubjectKeyIdentifierExtension)currentExtension;
                    clause.AddSubjectKeyId(subjectKeyExtension.SubjectKeyIdentifier);
                }
            }





            clause.AddCertificate(cert);

            keyInfo.AddClause(clause);

            // KeyInfo ends up with two clauses: the X509Data (subject, issuer and serial, optional
            // key identifier and the certificate) and the RSA public key value.
            keyInfo.AddClause(new RSAKeyValue((RSACryptoServiceProvider)cert.PublicKey.Key));
            signedXml.KeyInfo = keyInfo;


            Reference reference = new Reference();
            // An empty URI references the whole document; the enveloped transform leaves the
            // Signature element out of the digest, and C14N then canonicalizes the rest.
            reference.Uri = "";

            reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());

            reference.AddTransform(new XmlDsigC14NTransform());
            signedXml.AddReference(reference);


            // Compute the signature.
            signedXml.ComputeSignature();

            // Get the XML representation of the signature and save
            // it to an XmlElement object.
            XmlElement xmlDigitalSignature = signedXml.GetXml();

            // Append the element to the XML document.
            doc.DocumentElement.AppendChild(doc.ImportNode(xmlDigitalSignature, true));


            // The returned string includes the Signature element, appended as the last child of
            // the root element.
            return doc.OuterXml;
        }




        private static byte[] ReadFully(Stream input)
        {
            // Copies from the current stream position to the end in 16 KiB chunks; a Read that
            // returns 0 ends the loop.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }



    }


}
