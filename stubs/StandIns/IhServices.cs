// Stands in for the health information backbone's notification service ("IH services", SOAP 1.2,
// namespace urn:ezdravje/services:ihAdapter), only for pollDocumentNotifications as
// src/ihServices/IhServices.cs calls it. POST /ihServices. The notifications are those the IH
// stand-in (IhAdapter.cs) made for each document stored, replaced, appended or revoked, kept per
// organisation of the request context of that call; a poll for an organisation (request/organization,
// else the request context's) returns its notifications after `position` (the id of the last one
// seen; empty = from the start), PageSize at a time, with hasMoreResults and the new position. Same
// security header and request-context checks as IhAdapter.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace StandIns
{
    public static class IhServices
    {
        public const int PageSize = 10;

        public static void Register()
        {
            Program.Routes["/ihServices"] = request => IhStore.Handle(request, Operation);
        }

        private static IEnumerable<XElement> Operation(string name, XElement op, string contextOrg)
        {
            if (name != "pollDocumentNotifications")
                throw new InvalidOperationException("The stand-in does not offer " + name + ".");
            var request = op.Element("request");
            var org = (string)request?.Element("organization")?.Element("healthCareProviderIndex") ?? contextOrg;
            int.TryParse((string)request?.Element("position"), out var position);
            var after = IhStore.Notifications.Where(n => (string)n.Element("recipientOrganization") == org && (int)n.Element("id") > position).ToList();
            var page = after.Take(PageSize).ToList();
            return new[] { new XElement("return", new XElement("hasMoreResults", after.Count > page.Count), page,
                new XElement("position", page.Count > 0 ? (string)page.Last().Element("id") : position.ToString())) };
        }
    }
}
