using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using LanbeLio.Client;
using LanbeLio.Client.Net;
using LanbeLio.OfficeFormula.UI.Windows.IdLookup;
using Servers;
using Xunit;

namespace Suite.Tests.Formulas
{
    // The identifier lookup's searches as its dialog runs them (the dialog itself is WPF): the request classes
    // posted through HttpRequestCOM to the reference-data server's stand-in, signed in, and the answers read
    // into the lookup's result items.
    [Collection("RefDataManager")]
    public class IdLookupTests
    {
        /// <summary>The main search's answer as IdLookupControl reads it: the items of the first tab that has any.</summary>
        private static List<IdLookupResultItem> Search(string term, IdSearchType type, int subType, bool includeInactive)
        {
            string response = new HttpRequestCOM().SendRequest(new IdLookupRequest(term, (int)type, subType, includeInactive, ExcelLinkId.IdLookupSearch), false, true);
            // Each child of the answer's root is a tab. Null comes back when no tab has items, and
            // the market-index search below relies on that.
            return XElement.Parse(response).Elements()
                .Select(tab => tab.Descendants("item").Select(IdLookupResultFactory.CreateResultItem).ToList())
                .FirstOrDefault(items => items.Any());
        }

        [Fact]
        public void ACompanyFoundByPartOfItsNameListsItsSecuritiesAndTransactions()
        {
            // Random.Next excludes its upper bound, so the port lies in 40001–59999. A random port
            // keeps runs from clashing on a fixed one.
            using (var servers = new ServerHost(new Random().Next(40001, 60000), true).Start())
            {
                // The token comes from the server's own sign-in, so the lookups go through signed
                // in.
                ReferenceDataDownloadTests.WithSettings(servers, servers.SignIn.Issue("analyst"), metadata =>
                {
                    // Part of the name is enough, and with inactive entities left out only one
                    // company matches.
                    var company = Assert.IsType<CompanyResultItem>(Search("machines", IdSearchType.Companies, 0, false).Single());
                    Assert.Equal("IQ1001", company.Identifier);
                    Assert.Equal("NYSE:IBM", company.GetPrimaryTickerDisplay());

                    // Securities are asked for by the company's ObjectId, not its IQ identifier.
                    var securities = XDocument.Parse(new HttpRequestCOM().SendRequest(new SecurityRequest(company.ObjectId, 0, false, ExcelLinkId.IdLookupSecuritySearch), false, true))
                        .Element("Response").Element("Companies").Elements("Item").Select(x => new SecurityResultItem(x)).ToList();
                    Assert.Equal(new[] { "IQT5001", "IQT5002" }, securities.Select(s => s.Identifier));
                    // The maturity date is read from the item into a DateTime.
                    Assert.Equal(new DateTime(2029, 5, 15), securities[1].MaturityDate);

                    var bought = XDocument.Parse(new HttpRequestCOM().SendRequest(new TransactionRequest(company.ObjectId, 1, 2, ExcelLinkId.IdLookupTransactionSearch), false, true))
                        .Element("Response").Element("Transactions").Elements("Item").Select(x => new TransactionResultItem(x)).Single();
                    Assert.Equal("IQTR7001", bought.GetPrimaryTickerDisplay());
                    // The transaction size comes back as a decimal.
                    Assert.Equal(1250m, bought.TransactionSizeTyped);
                });
            }
        }

        [Fact]
        public void InactiveEntitiesAndSubTypesAreFilteredAsTheRequestAsks()
        {
            using (var servers = new ServerHost(new Random().Next(40001, 60000), true).Start())
            {
                ReferenceDataDownloadTests.WithSettings(servers, servers.SignIn.Issue("analyst"), metadata =>
                {
                    // Including inactive entities adds IQ1004 after the active company.
                    Assert.Equal(new[] { "IQ1001", "IQ1004" }, Search("machines", IdSearchType.Companies, 0, true).Select(i => i.Identifier));
                    // Sub-type 2 narrows the same search to IQ1004 alone.
                    Assert.Equal("IQ1004", Search("machines", IdSearchType.Companies, 2, true).Single().Identifier);
                    Assert.IsType<IndexResultItem>(Search("tech", IdSearchType.MarketIndices, 0, false).Single());
                    // The name matches no index, so no tab has items.
                    Assert.Null(Search("machines", IdSearchType.MarketIndices, 0, false));
                });
            }
        }

        [Fact]
        public void NoLookupWithoutAnIssuedToken()
        {
            using (var servers = new ServerHost(new Random().Next(40001, 60000), true).Start())
            {
                // A token the server never issued is refused with 401, which surfaces as a
                // WebException.
                ReferenceDataDownloadTests.WithSettings(servers, "not-issued", metadata =>
                {
                    var refused = Assert.Throws<WebException>(() => Search("machines", IdSearchType.Companies, 0, false));
                    Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
                });
            }
        }
    }
}
