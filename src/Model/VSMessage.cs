/*
 * Models one message shown to the user and records whether it was handled. Process either just
 * displays the message or has the user sign it. On the signing path it wraps HTML in an XML
 * element, signs it through DigSigHelper, and verifies the result before setting Processed.
 * SetNonProcessed clears the flag so the same message can be handled again.
 */
using Bravinex.eHealthPlatform.IK.DigSig;
using Bravinex.eHealthPlatform.IK.Helpers;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using Bravinex.eHealthPlatform.IK.VarnostnaShema;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Windows.Forms;
using System.Xml;

namespace Bravinex.eHealthPlatform.IK.Model
{
    public class VSMessage
    {
        public Int64 Id { get; set; }
        public string HTML { get; set; }
        public bool RequireSignature { get; set; }
        public bool Required { get; set; }
        public bool RequiredSpecified { get; set; }
        public DateTime ValidFrom { get; set; }
        public bool ValidFromSpecified { get; set; }
        public DateTime ValidTo { get; set; }
        public bool ValidToSpecified { get; set; }

        public bool Processed { get; private set; }
        public string Signature { get; private set; }

        /// <summary>
        /// With RequireSignature false, only the dialog is shown. Otherwise, a given pkCertificate
        /// is used, and b64EncodedCertPublicKey is searched only when pkCertificate is null.
        /// Cancelling the signature dialog returns with Processed left as it was.
        /// </summary>
        public void Process(string b64EncodedCertPublicKey, X509Certificate2 pkCertificate, Application application)
        {
            if (!RequireSignature)    // brez podpisa
            {
                using (UserMessageForm frm = new UserMessageForm())
                {
                    frm.Initialize(HTML);
                    frm.ShowDialog();
                }
                Processed = true;
            }
            else    // s podpisom
            {
                X509Certificate2 certPublicKey = null, certSigning = null;
                try
                {
                    certPublicKey = pkCertificate ?? DigSigHelper.FindCertificate(b64EncodedCertPublicKey);
                    certSigning = DigSigHelper.GetSignatureCert(certPublicKey);
                    // Signing needs the private key, so a missing one stops here with
                    // SplosnaIzjema before any dialog appears.
                    if (certSigning == null || !DigSigHelper.HasPrivateKey(certSigning, true))
                        throw new SplosnaIzjema("Digitalno potrdilo ne obstaja ali pa nimate na voljo privatnega ključa.");
                    using (SignatureForm signatureForm = new SignatureForm())
                    {
                        signatureForm.Initialize(HTML, certSigning, application);
                        if (signatureForm.ShowDialog() != DialogResult.OK)
                            return; // uporabnik je preklical podpis
                    }
                    // If Verify fails, Signature stays set but Processed does not, because the
                    // throw comes first.
                    Sign(certSigning);
                    if (!Verify(certSigning))
                        throw new SplosnaIzjema("Napaka pri podpisovanju izjave: podpis ni veljaven");
                    Processed = true;
                }
                finally
                {
                    // Only a certificate looked up here is disposed; a caller-supplied
                    // pkCertificate stays the caller's. This block also runs on the cancel return.
                    if (!ReferenceEquals(certPublicKey, pkCertificate))
                        DigSigHelper.DisposeCertificate(certPublicKey);
                    DigSigHelper.DisposeCertificate(certSigning);
                }
            }
        }

        internal void SetNonProcessed()
        {
            Processed = false;
        }

        private void Sign(X509Certificate2 certificate)
        {
            // The CDATA section carries the HTML markup as text instead of parsing it as XML
            // elements.
            string xmlData = "<announcement><![CDATA[" + HTML + "]]></announcement>";
            Signature = DigSigHelper.PerformEnvelopingSignature(certificate, xmlData);
        }

        private bool Verify(X509Certificate2 certificate)
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(Signature);
            SignedXml signedXml = new SignedXml(xmlDocument);
            signedXml.LoadXml(xmlDocument.DocumentElement);
            // Passing true checks only the signature value, not the certificate's chain or
            // validity.
            return signedXml.CheckSignature(certificate, true);
        }
    }
}
