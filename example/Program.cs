// What a host program does with the library, against the stand-ins of stubs/ (started by
// example/run.sh): configure, sign in, store and find a document, poll notifications, list
// workshops, ensure a SAML token, sign a PDF, show the login status and sign out.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Bravinex.eHealthPlatform.IK;
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.EHealthBase;
using Bravinex.eHealthPlatform.IK.Model.Enum;
using Bravinex.eHealthPlatform.IK.Model.Delavnice;
using Bravinex.eHealthPlatform.IK.Model.IH;
using Bravinex.eHealthPlatform.IK.Vmesniki;

/// <summary>
/// Runs each step once, in the order written, and prints one line per call through Show.
/// </summary>
static class Program
{
    /// <summary>
    /// Prints the step name, the response Status, the message from GetSporocilo and any extra
    /// values. Values defaults to empty, so a step with nothing more to show still prints one line.
    /// </summary>
    static void Show(string what, Odgovor odgovor, string values = "") =>
        Console.WriteLine($"{what}: {odgovor.Status} {odgovor.GetSporocilo()} {values}");

    static void Main(string[] args)
    {
        // Expects three arguments: the HTTPS port, the HTTP port, and a file whose trimmed text is
        // the certificate passed to every Login. The trim drops a trailing newline from the file.
        string https = args[0], http = args[1], certificate = File.ReadAllText(args[2]).Trim();
        // Points the security token URL at the HTTPS port and the IH adapter, IH services and
        // workshops query URLs at the HTTP port, all on 127.0.0.1. Only ih is given this
        // configuration here.
        string konfiguracija = $"<Konfiguracija><UrlVarnostnaShema>https://127.0.0.1:{https}/VS.wsAuthToken/services/PicketLinkSTS12</UrlVarnostnaShema>" +
            $"<KonfiguracijaIH><UrlPoizvedbe>http://127.0.0.1:{http}/ihAdapter</UrlPoizvedbe></KonfiguracijaIH>" +
            $"<KonfiguracijaIHServices><UrlPoizvedbe>http://127.0.0.1:{http}/ihServices</UrlPoizvedbe></KonfiguracijaIHServices>" +
            $"<KonfiguracijaIPPO_Delavnice><UrlPoizvedbe>http://127.0.0.1:{http}/ippo/delavnice</UrlPoizvedbe></KonfiguracijaIPPO_Delavnice></Konfiguracija>";
        // The same institution is passed to all four logins.
        var institucija = new Institucija { IdBPI = "10001" };

        // Handles configuration, login, the document calls, PDF signing, login status and logout.
        iIH ih = new IH();
        Show("Konfiguriraj", ih.Konfiguriraj(konfiguracija));
        Show("IH Login", ih.Login(certificate, S35VirCertifikata.WindowsStore, institucija));

        // The context and patientId built here are reused by every IH call and by
        // pollDocumentNotifications.
        var context = new requestContext { apiVersion = 1, organization = new requestContextOrganization { healthCareProviderIndex = "10001" } };
        var patientId = new patientId { classCode = "ZZZS", id = "000000001" };
        var document = new signedDocumentSubmission
        {
            documentField = new documentSubmission
            {
                content = Encoding.UTF8.GetBytes(Convert.ToBase64String(Encoding.UTF8.GetBytes("Izvid: pacient je zdrav."))),
                metadata = new xdsDocumentMetadata { title = "Izvid", mimetype = "text/plain" },
            },
        };
        var stored = ih.storeSignedDocument(context, new patient { patientIds = new[] { patientId } }, document);
        var handle = stored.xdsSignedDocumentHandle?.documentField;
        Show("storeSignedDocument", stored, handle?.uniqueId);
        // Queries with an empty filter and a page size of 10. A missing result prints a blank
        // count.
        var found = ih.QueryDocuments(context, patientId, new xdsDocumentMetadataFilter(), 10);
        Show("QueryDocuments", found, $"{found.xdsQueryDocumentsResult?.totalCount} document(s)");
        var read = ih.retrieveDocument(context, patientId, handle);
        Show("retrieveDocument", read, read.xdsDocumentContent == null ? "" : Encoding.UTF8.GetString(read.xdsDocumentContent.content));

        // Each client signs in on its own with the same certificate, source and institution.
        iIHServices ihServices = new IHServices();
        Show("IHServices Login", ihServices.Login(certificate, S35VirCertifikata.WindowsStore, institucija));
        // Filters notifications by the same provider index as the request context.
        var notifications = ihServices.pollDocumentNotifications(context, new documentNotificationRequest
        {
            organizationFilter = new organizationNotificationFilter { healthCareProviderIndexField = "10001" },
        });
        // The null-conditional chain prints a blank count if any level of the response is null.
        Show("pollDocumentNotifications", notifications, $"{notifications.documentNotificationResponse?.documentNotifications?.Length} notification(s)");

        IIPPO_Delavnice ippo = new IPPO_Delavnice();
        Show("IPPO Login", ippo.Login(certificate, S35VirCertifikata.WindowsStore, institucija));
        var delavnice = ippo.GetDelavnice("IZV1", "LOK1", new DateTime(2024, 3, 1), new DateTime(2024, 5, 31));
        // The empty-array fallback makes a missing list print as an empty string instead of
        // throwing.
        Show("GetDelavnice", delavnice, string.Join(", ", Array.ConvertAll(delavnice.SeznamDelavnic ?? new Delavnica[0], d => d.Naziv)));

        // Cpacs shows the user's announcements at login: here the user confirms each dialog
        // (reads, or signs what asks for a signature), as a person at the host would.
        new Thread(() =>
        {
            // This loop never ends. IsBackground lets the process exit when Main returns.
            while (true)
            {
                // ToArray takes a snapshot first, because confirming a modal form closes it and
                // changes OpenForms while the loop runs. Hidden forms are skipped.
                foreach (var form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray())
                {
                    Console.WriteLine($"  dialog {form.GetType().Name}: OK");
                    // Invoke runs the assignment on the form's own UI thread. OK on a
                    // SignatureForm means agreeing to sign.
                    form.Invoke((Action)(() => form.DialogResult = DialogResult.OK));
                }
                // Checks for new dialogs every 500 ms.
                Thread.Sleep(500);
            }
        }) { IsBackground = true }.Start();
        // The confirming thread is already running before Login opens any announcement dialog.
        ICpacs cpacs = new Cpacs();
        Show("Cpacs Login", cpacs.Login(certificate, S35VirCertifikata.WindowsStore, institucija));
        var zeton = cpacs.ZagotoviSamlZeton(60);
        // The validity value prints blank when SamlZetonVeljavnost is null.
        Show("ZagotoviSamlZeton", zeton, $"valid until {zeton.SamlZetonVeljavnost?.Vrednost}");

        // Builds a one-paragraph PDF in memory with iTextSharp. Close writes the end of the PDF,
        // and ToArray still works on the MemoryStream after it is closed.
        var pdf = new MemoryStream();
        var pdfDocument = new iTextSharp.text.Document();
        iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDocument, pdf);
        pdfDocument.Open();
        pdfDocument.Add(new iTextSharp.text.Paragraph("Izvid"));
        pdfDocument.Close();
        // The PDF goes in as Base64, and the result's signedPdfBase64 length is reported.
        var signed = ih.signPdfDocument(36, 36, 300, 150, "Ljubljana", "Izvid", Convert.ToBase64String(pdf.ToArray()), null);
        Show("signPdfDocument", signed, $"{signed.signedPdfBase64?.Length} base64 characters");

        var status = ih.VrniStatusPrijave();
        Show("VrniStatusPrijave", status, $"{status.Name} ({status.Id}), IdBPI {status.IdBPI}");
        // Signs each client out separately, in the same order as the logins.
        Show("IH Logout", ih.Logout());
        Show("IHServices Logout", ihServices.Logout());
        Show("IPPO Logout", ippo.Logout());
        Show("Cpacs Logout", cpacs.Logout());
    }
}
