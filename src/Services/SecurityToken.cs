using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Bravinex.eHealthPlatform.IK.Helpers;

namespace Bravinex.eHealthPlatform.IK.Services
{
    /// <summary>
    /// The SAML token of the current session. The token text is kept with the placeholder
    /// "@SignatureValue" in place of its signature value, which is held apart in TokenSignature.
    /// As a SOAP header it is a WS-Security Security element holding the saml:Assertion.
    /// </summary>
    [ComVisible(false)]
    [XmlRoot("Security", Namespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")]
    public class SecurityToken : SecurityTokenBase
    {
        /// <summary>
        /// Signature value of the SAML token.
        /// </summary>
        [XmlIgnore]
        public SecureString TokenSignature { get; set; }

        /// <summary>
        /// SAML token with "@SignatureValue" in place of the signature value.
        /// </summary>
        [XmlIgnore]
        public string SamlToken { get; set; }

        [XmlIgnore]
        public string IdBPI { get; set; }

        [XmlIgnore]
        public string IdBPIOrganization { get; set; }

        /// <summary>
        /// The saml:Assertion (Token) as the content of the header; null when there is no token.
        /// </summary>
        [XmlAnyElement]
        public XmlElement Assertion
        {
            get
            {
                byte[] token = Token;
                if (token == null)
                {
                    return null;
                }
                var document = new XmlDocument { PreserveWhitespace = true };
                document.LoadXml(Encoding.UTF8.GetString(token));
                return document.DocumentElement;
            }
            set
            {
                SamlToken = value?.OuterXml;
            }
        }

        /// <summary>
        /// The whole token as UTF-8 text, with the signature value put back in place of the
        /// placeholder; null when there is no token.
        /// </summary>
        [XmlIgnore]
        public byte[] Token
        {
            get
            {
                if (SamlToken == null)
                {
                    return null;
                }

                if (TokenSignature == null)
                {
                    return Encoding.UTF8.GetBytes(SamlToken);
                }

                using (SecureStringToStringMarshaler signature = new SecureStringToStringMarshaler(TokenSignature))
                {
                    return Encoding.UTF8.GetBytes(SamlToken.Replace("@SignatureValue", signature.String));
                }
            }
        }
    }
}
