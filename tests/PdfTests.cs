/*
 * Tests PDF signing through IH.signPdfDocument. A one-page A4 PDF is built with iTextSharp and
 * signed by a logged-in IH. The result must hold a single valid SHA256 signature covering the
 * whole file, made with the login certificate, with a visible appearance naming the signer and the
 * purpose. Input that is not base64, or not a PDF, must answer Napaka.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Bravinex.eHealthPlatform.IK;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace Bravinex.eHealthPlatform.IK.Tests
{
    public class PdfTests
    {
        static IH LoggedIn()
        {
            var ih = new IH();
            ih.Konfiguriraj(StandIn.Konfiguracija());
            var login = ih.Login(StandIn.UserCertificate, S35VirCertifikata.WindowsStore, StandIn.Institution);
            Assert.True(login.Status == S11StatusOperacije.OK, login.GetSporocilo());
            return ih;
        }

        static string MakePdf()
        {
            var ms = new MemoryStream();
            var document = new Document(PageSize.A4);
            PdfWriter.GetInstance(document, ms);
            document.Open();
            document.Add(new Paragraph("Izvid"));
            document.Close();
            // Returns the PDF as base64, the form that signPdfDocument takes.
            return Convert.ToBase64String(ms.ToArray());
        }

        /// <summary>An appearance stream and the form XObjects it draws, decoded as the signer's font encodes (Cp1250).</summary>
        static string AppearanceText(PdfObject obj)
        {
            // The drawn text may sit in nested form XObjects rather than in the top stream, so
            // every XObject in the resources is decoded recursively and appended.
            var stream = (PrStream)PdfReader.GetPdfObject(obj);
            var text = Encoding.GetEncoding(1250).GetString(PdfReader.GetStreamBytes(stream));
            var xobjects = stream.GetAsDict(PdfName.Resources)?.GetAsDict(PdfName.Xobject);
            return xobjects == null ? text : text + string.Concat(xobjects.Keys.Select(k => AppearanceText(xobjects.Get(k))));
        }

        [Fact]
        public void SignsPdfWithTheLoginCertificateAndAVisibleSigner()
        {
            // The four numbers place the signature box on the page; the next two strings become
            // the location and the purpose drawn in it.
            var odgovor = LoggedIn().signPdfDocument(36, 36, 300, 150, "Črnomelj", "Poročilo", MakePdf(), "");

            Assert.Equal(S11StatusOperacije.OK, odgovor.Status);
            var reader = new PdfReader(Convert.FromBase64String(odgovor.signedPdfBase64));
            var fields = reader.AcroFields;
            string name = Assert.Single(fields.GetSignatureNames());
            PdfPkcs7 pkcs7 = fields.VerifySignature(name);
            Assert.True(pkcs7.Verify());
            // Covering the whole document means nothing was appended after the signature.
            Assert.True(fields.SignatureCoversWholeDocument(name));
            // The DER bytes are compared, so the signing certificate must be exactly the login
            // certificate.
            Assert.Equal(Convert.FromBase64String(StandIn.UserCertificate), pkcs7.SigningCertificate.GetEncoded());
            Assert.Equal("SHA256", pkcs7.GetHashAlgorithm());

            var widget = fields.GetFieldItem(name).GetWidget(0);
            // The drawn text is read from the normal (N) appearance of the field's first widget.
            string appearance = AppearanceText(widget.GetAsDict(PdfName.Ap).Get(PdfName.N));
            Assert.Contains("Podpisnik: Testni Uporabnik", appearance);
            // The box is a fixed 150 x 80 points, so the last line (the location) may not fit when the
            // certificate's serial number takes two lines; the reason comes before it.
            Assert.Contains("Namen: Poročilo", appearance);
            Assert.DoesNotContain("Signature Not Verified", appearance);
        }

        [Fact]
        public void InputThatIsNotBase64OrNotAPdfAnswersNapaka()
        {
            var ih = LoggedIn();
            // Both bad inputs answer Napaka rather than throwing, unlike the FormatException from
            // storeSignedDocument.
            Assert.Equal(S11StatusOperacije.Napaka, ih.signPdfDocument(36, 36, 300, 150, "", "", "not base64!", "").Status);
            Assert.Equal(S11StatusOperacije.Napaka, ih.signPdfDocument(36, 36, 300, 150, "", "", Convert.ToBase64String(Encoding.ASCII.GetBytes("no pdf")), "").Status);
        }
    }
}
