using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Xml.Serialization;
using Bravinex.eHealthPlatform.IK.Helpers;

namespace Bravinex.eHealthPlatform.IK.Services
{
    /// <summary>
    /// The SAML token of the current session. The token text is kept with the placeholder
    /// "@SignatureValue" in place of its signature value, which is held apart in TokenSignature.
    /// </summary>
    [ComVisible(false)]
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
        public string SamlToken { get; set; }

        public string IdBPI { get; set; }

        public string IdBPIOrganization { get; set; }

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
