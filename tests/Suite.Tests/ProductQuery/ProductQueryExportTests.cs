using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using Servers;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Excel.Models;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results;
using WELRINIX.Services.Common.Client.DataContract;
using Xunit;
using XL = Microsoft.Office.Interop.Excel;

namespace Suite.Tests.ProductQuery
{
    // A product query as the Excel add-in runs it for its page: the results come from the product query service
    // (its stand-in, through the add-in's client factory, signed in) and are exported into the active sheet of
    // the Excel stand-in through the add-in's document service.
    public class ProductQueryExportTests : IClassFixture<ExcelAddInHost>
    {
        /// <summary>
        /// One add-in host is shared by all tests in this class.
        /// </summary>
        private readonly ExcelAddInHost host;

        public ProductQueryExportTests(ExcelAddInHost host)
        {
            this.host = host;
        }

        /// <summary>The job, run in the add-in's domain.</summary>
        public class Query : MarshalByRefObject
        {
            public string[][] QueryAndExport(string[] keys, string[] fields, bool signedIn)
            {
                // Random.Next excludes its upper bound, so the port is between 40001 and 59999.
                // This keeps parallel runs off one fixed port.
                using (var servers = new ServerHost(new Random().Next(40001, 60000)).Start())
                using (var container = new UnityContainer())
                {
                    // A new workbook is added so its active sheet starts blank and is the one read
                    // back.
                    var sheet = (XL.Worksheet)ConnectedExcel.Current.Application.Workbooks.Add().ActiveSheet;
                    var model = (ExcelModel)ConnectedExcel.Current.Model;
                    // the service address the add-in's settings name, here the stand-in's
                    var context = new ProductQueryServiceClientFactoryContext
                    {
                        MetadataManager = Suite.Tests.Welrinix.MetadataTests.CreateManager(container, new Dictionary<string, object>
                        {
                            { CommonConstants.SettingsDataUriName, servers.Address(ProductQueryService.ProductQueryPath + "$net").ToString() },
                            { CommonConstants.WcfMaxReceivedMessageSizeStreamed, 1024L * 1024 * 1024 },
                            { CommonConstants.WcfMaxBufferPoolSize, 512L * 1024 * 1024 },
                        })
                    };
                    var operation = new ProductQueryOperationRequest
                    {
                        functionId = 1,
                        keys = keys,
                        fields = fields.Select(f => new FieldKey(f, null, null)).ToArray(),
                        reports = new ProductQueryReport[0],
                    };
                    var request = new ProductQueryRequest { conversionInformation = new ConversionInformation(), functionRequests = new[] { operation } };

                    // Without a sign-in a null token is passed, which the service refuses.
                    var results = (ExcelProductQueryResults)new ProductQueryResultsProvider(context)
                        .GetResultsStreaming(signedIn ? servers.SignIn.Issue("analyst") : null, request, operation, model.OfficeDocumentService);
                    // Excel indexes cells from 1, so the export starts at B2.
                    results.Export(new ResultExportOptions { ExportRowIndex = 2, ExportColumnIndex = 2, RowCount = results.RowKeyGroups.Count, ColumnCount = results.ColumnKeyGroups.Count });

                    // Reading covers the exported rows plus one row past them, which must be
                    // blank. There are two leading columns, the name and the key, then one column
                    // per field; with two fields that is B to E. Convert.ToString gives an empty
                    // string for a blank cell.
                    return Enumerable.Range(2, results.RowKeyGroups.Count + 1)
                        .Select(row => Enumerable.Range(2, fields.Length + 2).Select(column => Convert.ToString(((XL.Range)sheet.Cells[row, column]).Value)).ToArray())
                        .ToArray();
                }
            }
        }

        [Fact]
        public void QueryResultsAreExportedIntoTheActiveSheet()
        {
            // NOSUCH is not a known key and must leave no row between IBM and MSFT.
            var cells = this.host.Create<Query>().QueryAndExport(new[] { "IBM", "NOSUCH", "MSFT" }, new[] { "IQ_TOTAL_REV", "IQ_EMPLOYEES" }, true);

            Assert.Equal(new[] { "International Business Machines Corporation", "IBM", "62753", "282200" }, cells[0]);
            Assert.Equal("Microsoft Corporation", cells[1][0]);
            Assert.Equal("MSFT", cells[1][1]);
            Assert.All(cells[2], Assert.Empty);
        }

        [Fact]
        public void WithoutASignInTheServiceRefusesTheQuery()
        {
            var refused = Assert.Throws<System.Net.WebException>(() => this.host.Create<Query>().QueryAndExport(new[] { "IBM" }, new[] { "IQ_TOTAL_REV" }, false));
            Assert.Contains("401", refused.Message);
        }
    }
}
