// Stands in for the announcement service of the security scheme (VS.webservices/services/announcements),
// only as far as src/MessagesService/Reference.cs calls it (SOAP 1.1, namespace http://vs.mju.si/):
// - GetAnnouncements(publicKey, serviceUrl) answers the announcements of data/announcements.xml that
//   the certificate has not signed yet;
// - SubmitSignedAnnouncement(publicKey, announcementId, signature) checks the enveloping XML signature
//   against the given certificate and that it signs that announcement's HTML; if so it records the
//   signature for the certificate and answers true, else false.
// A certificate whose issuer does not hold the data file's `ca` value gets the SOAP fault
// "User certificate unknown CA", one whose subject is no user of data/user.xml "User does not exist".
// The signatures are kept in memory only, for as long as the stand-ins run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace StandIns
{
    public static class Announcements
    {
        private const string Vs = "http://vs.mju.si/";
        private static readonly Dictionary<string, HashSet<string>> Signed = new Dictionary<string, HashSet<string>>();

        public static void Register()
        {
            Program.Routes["/VS.webservices/services/announcements"] = Handle;
        }

        private static Response Handle(Request request)
        {
            var operation = Sts.ReadBodyElement(request.Body, Sts.Soap11)?.Elements().FirstOrDefault();
            var data = XDocument.Load(Path.Combine(Program.StubsDir, "data", "announcements.xml")).Root;
            X509Certificate2 certificate;
            try
            {
                certificate = new X509Certificate2(Convert.FromBase64String((string)operation.Element("publicKey")));
            }
            catch (Exception)
            {
                return Sts.Fault(Sts.Soap11, "Sender", "Unable to read the request: expected GetAnnouncements or SubmitSignedAnnouncement with a publicKey.");
            }
            if (certificate.Issuer.IndexOf((string)data.Attribute("ca"), StringComparison.OrdinalIgnoreCase) < 0)
                return Sts.Fault(Sts.Soap11, "Sender", "User certificate unknown CA");
            var users = XDocument.Load(Program.Setting("user-file", Path.Combine(Program.StubsDir, "data", "user.xml"))).Root.Elements("user");
            if (!users.Any(u => string.Equals((string)u.Attribute("certificate"), certificate.Subject, StringComparison.OrdinalIgnoreCase)))
                return Sts.Fault(Sts.Soap11, "Sender", "User does not exist");

            lock (Signed)
            {
                if (!Signed.TryGetValue(certificate.Thumbprint, out var signed))
                    Signed[certificate.Thumbprint] = signed = new HashSet<string>();

                if (operation.Name == XName.Get("GetAnnouncements", Vs))
                    return Answer("GetAnnouncementsResponse", data.Elements("announcement")
                        .Where(a => !signed.Contains((string)a.Attribute("id")))
                        .Select(a => new XElement("return",
                            new XElement("announcement", Convert.ToBase64String(Encoding.UTF8.GetBytes(a.Value))),
                            new XElement("announcementId", (string)a.Attribute("id")),
                            new XElement("code", (string)a.Attribute("code")),
                            new XElement("sigRequired", (string)a.Attribute("sigRequired")),
                            new XElement("title", (string)a.Attribute("title")),
                            new XElement("validFrom", (string)a.Attribute("validFrom")),
                            new XElement("validTo", (string)a.Attribute("validTo")))));

                var id = (string)operation.Element("announcementId");
                var announcement = data.Elements("announcement").FirstOrDefault(a => (string)a.Attribute("id") == id);
                bool valid = announcement != null && SignsHtml(Encoding.UTF8.GetString(Convert.FromBase64String((string)operation.Element("signature"))),
                                                                certificate, announcement.Value);
                if (valid)
                    signed.Add(id);
                return Answer("SubmitSignedAnnouncementResponse", new XElement("return", valid ? "true" : "false"));
            }
        }

        /// <summary>Whether the signature verifies with the certificate and its signed object holds the HTML.</summary>
        private static bool SignsHtml(string signature, X509Certificate2 certificate, string html)
        {
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(signature);
                var signedXml = new SignedXml(doc);
                signedXml.LoadXml(doc.DocumentElement);
                var signedObject = (XmlElement)doc.GetElementsByTagName("Object", SignedXml.XmlDsigNamespaceUrl)[0];
                return signedXml.SignedInfo.References.Cast<Reference>().Any(r => r.Uri == "#" + signedObject.GetAttribute("Id")) &&
                       signedObject.InnerText == html && signedXml.CheckSignature(certificate, true);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static Response Answer(string name, object content) => new Response
        {
            Body = new XElement(XName.Get("Envelope", Sts.Soap11), new XAttribute(XNamespace.Xmlns + "soap", Sts.Soap11),
                new XElement(XName.Get("Body", Sts.Soap11),
                    new XElement(XName.Get(name, Vs), new XAttribute(XNamespace.Xmlns + "ns2", Vs), content))).ToString(SaveOptions.DisableFormatting)
        };
    }
}
