// Stands in for the IPPO workshop service ("Delavnice"), only as far as
// src/Services/IPPO_DelavniceService/IPPO_Delavnice.cs calls it: GET /ippo/delavnice with the query
// parameters ckzRizddzIdIzv (provider), ckzRizddzIdLok (location), radDtmZacetek and radDtmZakljucek
// (yyyy-MM-dd) and the header "Authorization: Bearer <base64 token>", where the token is the STS
// answer (Sts.cs) whose saml:Assertion must carry a valid signature of the stand-in STS (the key of
// the server certificate) and must not have expired. It answers an <ippoWsResponse> (unqualified
// elements) with the workshops of data/delavnice.xml of that provider and location whose dates lie
// within the range, header status OK; a missing or invalid token gets HTTP 401 with status ERROR
// and a message.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace StandIns
{
    public static class Ippo
    {
        public static void Register()
        {
            Program.Routes["/ippo/delavnice"] = Delavnice;
        }

        private static Response Delavnice(Request request)
        {
            var error = TokenError(request);
            if (error != null)
                return Answer(401, "ERROR", error, null);

            DateTime from = Date(request.QueryValue("radDtmZacetek")), to = Date(request.QueryValue("radDtmZakljucek"));
            var workshops = XDocument.Load(Path.Combine(Program.StubsDir, "data", "delavnice.xml")).Root.Elements("delavnica")
                .Where(d => (string)d.Attribute("izvajalec") == request.QueryValue("ckzRizddzIdIzv") &&
                            (string)d.Attribute("lokacija") == request.QueryValue("ckzRizddzIdLok") &&
                            Date((string)d.Element("datumZacetka")) >= from && Date((string)d.Element("datumZakljucka")) <= to)
                .Select(d => new XElement(d.Name, d.Elements()));
            return Answer(200, "OK", "", new XElement("result", new XElement("delavnicaList", workshops)));
        }

        /// <summary>Why the request's bearer token is not a valid, unexpired, signed STS answer; null when it is.</summary>
        private static string TokenError(Request request)
        {
            if (!request.Headers.TryGetValue("Authorization", out var authorization) || !authorization.StartsWith("Bearer "))
                return "Manjka žeton (Authorization: Bearer).";
            try
            {
                var doc = new XmlDocument { PreserveWhitespace = true };
                doc.LoadXml(Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(7))));
                var assertion = (XmlElement)doc.GetElementsByTagName("Assertion", "urn:oasis:names:tc:SAML:2.0:assertion")[0];
                return Sts.AssertionError(assertion);
            }
            catch (Exception e)
            {
                return "Žetona ni mogoče prebrati: " + e.Message;
            }
        }

        private static DateTime Date(string value) =>
            DateTime.ParseExact(value ?? "", "yyyy-MM-dd", CultureInfo.InvariantCulture);

        private static Response Answer(int status, string headerStatus, string message, XElement result) => new Response
        {
            Status = status,
            ContentType = "application/xml; charset=utf-8",
            Body = new XElement("ippoWsResponse",
                new XElement("header", new XElement("timestamp", DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss")),
                    new XElement("status", headerStatus), new XElement("message", message)),
                new XElement("body", result)).ToString(SaveOptions.DisableFormatting)
        };
    }
}
