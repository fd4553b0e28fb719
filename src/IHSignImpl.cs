/*
 * Builds an XML-DSig signature document that covers an external byte payload through a Manifest
 * instead of signing the payload bytes directly. SignIHDoc hashes the payload and the certificate.
 * It then builds a Signature root whose KeyInfo and Object hold the certificate, the XAdES signed
 * properties and a Manifest that references the payload id. SignDocument signs only that Manifest,
 * found by its Id. The resulting SignedInfo and SignatureValue are copied back into the same root,
 * and the whole document is returned as UTF-8 bytes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK
{
    internal class IHSignImpl : IIHSignImpl, IDisposable
    {
        private const string SignaturePolicyIdentifier = "IHEITIDigitalSignatureContentProfile";
        /// <summary>
        /// SignDocument references this as "#IHEManifest", so the Manifest Id and the reference
        /// must stay equal.
        /// </summary>
        private const string ManifestId = "IHEManifest";
        private const string DigestMethodAlg = "http://www.w3.org/2000/09/xmldsig#sha1";
        private const string xmlDsig = "http://www.w3.org/2000/09/xmldsig#";
        private const string etsi = "http://uri.etsi.org/01903/v1.1.1#";
        private const string SignaturePurposeOid = "1.2.840.10065.1.12.1.14";
        private const string sigPropValue = "Source";
        private const string sigString = "Signature";

        public void Dispose() { }


        /// <summary>
        /// Converts hex text of any length to decimal text without overflow. res holds decimal
        /// digits, least significant first; each hex digit multiplies the number by 16 and adds
        /// itself, and carries become new digits. For "1F": '1' gives [1], then 1*16+15 = 31 gives
        /// [1,3], which is reversed to "31". An empty string yields "0", and a non-hex character
        /// makes Convert.ToInt32 throw.
        /// </summary>
        private static string HexToDecimal(string hex)
         {
            var res = new List<int> { 0 };
            foreach (var ch in hex)
            {
                var carry = Convert.ToInt32(ch.ToString(), 16);
                for (var i = 0; i < res.Count; i++)
                {
                    var tmp = (res[i]*16) + carry;
                    res[i] = tmp%10;
                    carry = tmp/10;
                }
                while (carry > 0)
                {
                    res.Add(carry%10);
                    carry = carry/10;
                }
            }
            return new string(res.Select(x => (char) ('0' + x)).Reverse().ToArray());
        }

        private static byte[] GetBytes(string str)
        {
            var bytes = new byte[str.Length*2];
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }



        /// <summary>
        /// documentUniqueId becomes the root Id, the manifest Reference URI and the
        /// SignatureProperty Target. A certificate without a private key leads to an exception
        /// naming its subject.
        /// </summary>
        public byte[] SignIHDoc(X509Certificate2 cert, byte[] content, string documentUniqueId)
        {
            var xmlDocument = new XmlDocument();

            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "UTF-8", null));
            xmlDocument.PreserveWhitespace = false;

            try
            {
                if (cert.HasPrivateKey)
                {
                    var rsaKey = cert.GetRSAPrivateKey();

                    var sha1 = new SHA1Managed();
                    var textencoding = Encoding.UTF8;
                    string signingTime = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local);

                    var certRawData = cert.GetRawCertData();
                    string certString = Convert.ToBase64String(certRawData);
                    // Base64 of the raw SHA-1 bytes, unlike the payload digest built by
                    // CreateHash.
                    string certDigest = Convert.ToBase64String(sha1.ComputeHash(certRawData));
                    // Escaped because the issuer name is spliced into InnerXml as text, where
                    // characters such as & or < would break parsing.
                    string certIssuer = System.Security.SecurityElement.Escape(cert.IssuerName.Name);
                    string certSerial = HexToDecimal(cert.SerialNumber);
                    string hashDoc = CreateHash(content, sha1);

                    XmlElement docRoot = xmlDocument.CreateElement(sigString, xmlDsig);
                    xmlDocument.AppendChild(docRoot);
                    //Set the Id attribute to the signed Xml document
                    docRoot.SetAttribute("Id", documentUniqueId);
                    
                    // Object declares dsig as its default namespace, so SignatureProperties and
                    // Manifest land in it. The Manifest must be in the document before
                    // SignDocument runs, because its Reference is resolved by Id.
                    docRoot.InnerXml =
                        "<KeyInfo xmlns=\"" + xmlDsig + "\"><X509Data><X509Certificate>" + certString +
                        "</X509Certificate></X509Data></KeyInfo>" +
                        "<Object Id=\"object\" xmlns=\"" + xmlDsig + "\"><xad:QualifyingProperties xmlns:xad=\"" + etsi + "\">" +
                        "<xad:SignedProperties>" +
                        "<xad:SignedSignatureProperties>" +
                        "<xad:SigningTime>" + signingTime +  "</xad:SigningTime>" + 
                        "<xad:SigningCertificate>" +
                        "<xad:Cert><xad:CertDigest><xad:DigestMethod Algorithm=\"" + DigestMethodAlg + "\"/><xad:DigestValue>" + certDigest +
                        "</xad:DigestValue></xad:CertDigest><xad:IssuerSerial><xad:X509IssuerName>" + certIssuer +"</xad:X509IssuerName>" +
                        "<xad:X509SerialNumber>" + certSerial + "</xad:X509SerialNumber></xad:IssuerSerial></xad:Cert>" +
                        "</xad:SigningCertificate>" +
                        "<xad:SignaturePolicyIdentifier>" + SignaturePolicyIdentifier +
                        "</xad:SignaturePolicyIdentifier>" +
                        "</xad:SignedSignatureProperties>" +
                        "</xad:SignedProperties>" +
                        "</xad:QualifyingProperties>" +
                        "<SignatureProperties>" +
                        "<SignatureProperty Id=\"" + SignaturePurposeOid + "\" Target=\"" + documentUniqueId + "\">" + sigPropValue + 
                        "</SignatureProperty>" +
                        "</SignatureProperties>" +
                        "<Manifest Id=\"" + ManifestId + "\">" +
                        "<Reference URI=\"" + documentUniqueId + "\">" +
                        "<DigestMethod Algorithm=\"" + DigestMethodAlg + "\"/><DigestValue>" + hashDoc +
                        "</DigestValue>" +
                        "</Reference>" +
                        "</Manifest>" +
                        "</Object>";

                    // The signature covers only the Manifest, which carries hashDoc, so a changed
                    // payload changes the signed data.
                    var signedXml = SignDocument(xmlDocument, rsaKey);
                    var signedInfo = (XmlElement)signedXml.GetXml().FirstChild;
                    var signatureValue = (XmlElement)signedXml.GetXml().LastChild;
                    // SignatureValue goes in first, then SignedInfo in front of it. This yields
                    // SignedInfo, SignatureValue, KeyInfo, Object, the order XML-DSig requires.
                    xmlDocument.GetElementsByTagName(sigString)[0].InsertBefore(
                       xmlDocument.ImportNode(signatureValue, true),xmlDocument.GetElementsByTagName(sigString)[0].FirstChild);
                     xmlDocument.GetElementsByTagName(sigString)[0].InsertBefore(
                        xmlDocument.ImportNode(signedInfo, true), xmlDocument.GetElementsByTagName(sigString)[0].FirstChild);
                    
                    return textencoding.GetBytes(xmlDocument.OuterXml);
                }
                throw new Exception("Certifikat " + cert.Subject + " nima privatnega ključa za podpis dokumenta!");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns Base64 of the lowercase hex text of the digest, not of the digest bytes. The 20
        /// SHA-1 bytes become 40 hex characters, which encode to 56 Base64 characters, and a
        /// verifier must rebuild the value the same way.
        /// </summary>
        private static string CreateHash(byte[] content, SHA1Managed sha1)
        {
            var binary_hash = sha1.ComputeHash(content);
            var hashVal = string.Empty;
            for (int i = 0; i < binary_hash.Length; i++)
            {
                hashVal += binary_hash[i].ToString("x2");
            }
            hashVal = Convert.ToBase64String(Encoding.ASCII.GetBytes(hashVal));
            return hashVal;
        }

        /// <summary>
        /// Signs the element whose Id is IHEManifest and declares it as a Manifest. sigXml itself
        /// is left unchanged, so SignIHDoc copies the signature elements in afterwards.
        /// </summary>
        private static SignedXml SignDocument(XmlDocument sigXml, RSA rsaKey)
        {
            var signedXml = new SignedXml(sigXml);
            try
            {
                signedXml.SigningKey = rsaKey;
                var signatureReference = new Reference();
                signatureReference.Uri = "#" + ManifestId;
                signatureReference.Type = xmlDsig + "Manifest";
                signedXml.AddReference(signatureReference);
                signedXml.ComputeSignature();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return signedXml;
        }
    }
}
