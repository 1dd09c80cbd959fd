// Stand-in for the vendor's identifier-lookup handlers (POST /Excel/105|106|107/<version>.axd with an XML body of
// numbered <Param id="n"> values): to a signed-in user it searches its own reference data (RefData/idlookup.xml)
// for what the request asks: 105 entities of a search type whose name or ticker holds the term, 106 the securities
// of one company or index, 107 the transactions one company took part in; 401 without a token it issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Servers
{
    public class IdLookupService
    {
        public const string SearchPath = "/Excel/105/";
        public const string SecurityPath = "/Excel/106/";
        public const string TransactionPath = "/Excel/107/";

        // attributes that place an item in the stand-in's data and are not part of the answer
        private static readonly string[] KeyAttributes = { "searchType", "subType", "active", "parentId", "marketIndex", "filterId", "typeId", "targetId", "buyerId", "sellerId", "featureId" };

        private readonly SignInService signIn;
        private readonly XElement data;

        public IdLookupService(SignInService signIn)
        {
            this.signIn = signIn;
            this.data = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RefData", "idlookup.xml"));
        }

        public void HandleSearch(HttpListenerContext context)
        {
            this.Answer(context, parameters =>
            {
                int searchType = int.Parse(parameters[1]);
                int subType = int.Parse(parameters[2]);
                string term = parameters[3] ?? string.Empty;
                bool includeInactive = parameters[4] == "1";
                var response = new XElement("Response");
                var category = this.data.Elements().FirstOrDefault(c => (string)c.Attribute("searchType") == searchType.ToString());
                if (category != null)
                {
                    response.Add(new XElement(category.Name, new XAttribute("tab", category.Name.LocalName),
                        category.Elements("item")
                            .Where(i => Holds((string)i.Attribute("name"), term) || Holds((string)i.Attribute("ticker"), term))
                            .Where(i => subType == 0 || (int?)i.Attribute("subType") == subType)
                            .Where(i => includeInactive || (string)i.Attribute("active") != "0")
                            .Select(Answered)));
                }
                return response;
            });
        }

        public void HandleSecurities(HttpListenerContext context)
        {
            this.Answer(context, parameters =>
            {
                string objectId = parameters[1];
                int filterId = int.Parse(parameters[2]);
                string marketIndex = parameters[3] == "1" ? "1" : "0";
                return new XElement("Response", new XElement("Companies",
                    this.data.Element("Securities").Elements("Item")
                        .Where(i => (string)i.Attribute("parentId") == objectId && (string)i.Attribute("marketIndex") == marketIndex)
                        .Where(i => filterId == 0 || (int?)i.Attribute("filterId") == filterId)
                        .Select(Answered)));
            });
        }

        public void HandleTransactions(HttpListenerContext context)
        {
            this.Answer(context, parameters =>
            {
                string objectId = parameters[1];
                string typeId = parameters[2];
                int roleId = int.Parse(parameters[3]);
                string[] roles = { "targetId", "buyerId", "sellerId" };
                return new XElement("Response", new XElement("Transactions",
                    this.data.Element("Transactions").Elements("Item")
                        .Where(i => (string)i.Attribute("typeId") == typeId)
                        .Where(i => roles.Any(r => (string)i.Attribute(r) == objectId))
                        .Where(i => roleId == 0 || (typeId == "2" ? (int?)i.Attribute("featureId") == roleId
                                                                 : roleId <= roles.Length && (string)i.Attribute(roles[roleId - 1]) == objectId))
                        .Select(Answered)));
            });
        }

        /// <summary>Checks the token, reads the posted parameters by number and answers the document the search builds.</summary>
        private void Answer(HttpListenerContext context, Func<Dictionary<int, string>, XElement> search)
        {
            if (this.signIn.Authorize(context.Request) == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "text/xml", "<Error>Sign in first</Error>");
                return;
            }

            Dictionary<int, string> parameters;
            XElement response;
            try
            {
                parameters = XElement.Parse(ServerHost.ReadBody(context.Request)).Elements("Param")
                    .ToDictionary(p => (int)p.Attribute("id"), p => p.Value);
                response = context.Request.HttpMethod == "POST" ? search(parameters) : null;
            }
            catch (Exception ex) when (ex is System.Xml.XmlException || ex is FormatException || ex is KeyNotFoundException || ex is ArgumentException)
            {
                response = null;
            }

            if (response == null)
            {
                ServerHost.Reply(context, HttpStatusCode.BadRequest, "text/xml", "<Error>POST a Body of numbered Param elements</Error>");
                return;
            }

            ServerHost.Reply(context, HttpStatusCode.OK, "text/xml", response.ToString(SaveOptions.DisableFormatting));
        }

        private static bool Holds(string text, string term)
        {
            return text != null && text.IndexOf(term, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static XElement Answered(XElement item)
        {
            var answer = new XElement(item);
            foreach (string key in KeyAttributes)
            {
                answer.SetAttributeValue(key, null);
            }
            return answer;
        }
    }
}
