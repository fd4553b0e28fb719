using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Reflection;
using System.Linq;
using System.Text;
using System.Security.Cryptography.Xml;

namespace Bravinex.eHealthPlatform.IK.VarnostnaShema
{
    /// Class is used to verify XML certificate based signatures.
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SignatureVerification
    {
        private static readonly log4net.ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Verifies a signatures on an xml document
        /// </summary>
        /// <param name="xml">The document</param>
        /// <param name="b64EncodedCert"></param>
        /// <param name="namespaceManager"></param>
        /// <returns>Returns true if signature was verified</returns>
        public static bool VerifyXmlSignature(XmlDocument xml, string b64EncodedCert, XmlNamespaceManager namespaceManager)
        {
            return VerifyXmlSignature(xml, new X509Certificate2(Convert.FromBase64String(b64EncodedCert)), namespaceManager);
        }

        /// <summary>
        /// Verifies a signature on an xml document
        /// </summary>
        /// <param name="xml">The document</param>
        /// <param name="cert">Certificate to test</param>
        /// <param name="namespaceManager"></param>
        /// <returns>Returns true if signature was verified</returns>
        public static bool VerifyXmlSignature(XmlDocument xml, X509Certificate2 cert, XmlNamespaceManager namespaceManager)
        {
            // The "dsig" prefix must already be registered in the caller's namespaceManager. The
            // query searches the whole document, so a nested signature also counts.
            XmlNodeList signatureNodes = xml.SelectNodes("//" + "dsig:Signature", namespaceManager);
            // No signature, or more than one, throws instead of returning false. Only a single
            // unambiguous signature is verified.
            if (signatureNodes.Count <= 0)
                throw new CryptographicException("Verification failed: No Signature was found in the document.");
            else if (signatureNodes.Count >= 2)
                throw new CryptographicException("Verification failed: More than one signature was found for the document.");

            return VerifyXmlSignature((XmlElement)signatureNodes[0], cert, namespaceManager, xml);
        }

        /// <summary>
        /// Verifies a signature on an xml document
        /// </summary>
        /// <param name="xml">The element to verify</param>
        /// <param name="cert">Certificate to test</param>
        /// <param name="namespaceManager"></param>
        /// <param name="xmlDocument"></param>
        /// <returns>Returns true if signature was verified</returns>
        public static bool VerifyXmlSignature(XmlElement xml, X509Certificate2 cert, XmlNamespaceManager namespaceManager, XmlDocument xmlDocument)
        {
            // Check arguments.
            if (xml == null)
                throw new ArgumentException("xml");
            if (cert == null)
                throw new ArgumentException("cert");

            // Create a new SignedXml object.
            SignedXml signedXml;

            // The owning document lets SignedXml resolve same-document references such as
            // URI="#id". Without it, only references that need no context can be checked.
            if (xmlDocument != null)
                signedXml = new SignedXml(xmlDocument);
            else
                signedXml = new SignedXml();

            // Load the signature node.
            signedXml.LoadXml(xml);

            // Check the signature and return the result.
            return signedXml.CheckSignature(cert, true);
        }

        /// <summary>
        /// Verifies a signature on an xml document
        /// </summary>
        /// <param name="xml">The element to verify</param>
        /// <param name="cert">Certificate to test</param>
        /// <param name="xmlDocument"></param>
        /// <param name="document"></param>
        /// <returns>Returns true if signature was verified</returns>
        public static bool VerifyXmlSignature(XmlElement xml, X509Certificate2 cert, XmlDocument xmlDocument, string document)
        {
            // Check arguments.
            if (xml == null)
                throw new ArgumentException("xml");
            if (cert == null)
                throw new ArgumentException("cert");

            // Create a new SignedXml object.
            SignedXml signedXml;

            if (xmlDocument != null)
                signedXml = new SignedXml(xmlDocument);
            else
                signedXml = new SignedXml();

            // Load the signature node.
            signedXml.LoadXml(xml);

            // Check main signature
            if (!signedXml.CheckSignature(cert, true))
            {
                Log.Error("Signature main reference verification failed.");
                Log.Error("Signature: " + xml.OuterXml);
                return false;
            }

            // The manifest reference is not covered by the check above. It is compared separately
            // against the raw document string.
            return VerifyManifestReferences(xml, document);
        }

        /// <summary>
        /// Verifies references in signature manifest 
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="document"></param>
        /// <returns></returns>
        private static bool VerifyManifestReferences(XmlElement xml, string document)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // Reparsing into a standalone document lets the query use its own "ds" prefix. The
            // element must itself be the ds:Signature root.
            xmlDoc.LoadXml(xml.OuterXml);

            XmlNamespaceManager namespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            namespaceManager.AddNamespace("ds", "http://www.w3.org/2000/09/xmldsig#");
            // Only the first manifest Reference's digest is compared.
            XmlNode referenceNode = xmlDoc.SelectSingleNode("//ds:Signature/ds:Object/ds:Manifest/ds:Reference/ds:DigestValue", namespaceManager);
            if (referenceNode == null)
                return false;
            string expectedHash = referenceNode.InnerXml;

            SHA1CryptoServiceProvider sha = new SHA1CryptoServiceProvider();
            // The document is hashed as UTF-8 text, so it must match the signed text exactly,
            // whitespace included.
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(document));
            var hashHex = string.Empty;

            hash.ToList().ForEach(hashByte => hashHex += (hashByte.ToString("x2")));
            // The expected value is Base64 of the lowercase hex text, not of the raw hash. For
            // example, 20 hash bytes give 40 hex characters, which give 56 Base64 characters. The
            // comparison is exact and case-sensitive.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(hashHex)) == expectedHash;
        }
    }
}
