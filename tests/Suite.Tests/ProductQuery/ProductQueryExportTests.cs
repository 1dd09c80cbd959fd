using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Extensibility;
using Microsoft.Office.Core.StandIn;
using Microsoft.Practices.Unity;
using Servers;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models;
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
    public class ProductQueryExportTests
    {
        /// <summary>Office's part, in an application domain of its own (the add-in's start fills process-wide state).</summary>
        public class Office : MarshalByRefObject
        {
            public string[][] QueryAndExport(string[] keys, string[] fields, bool signedIn)
            {
                string settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WELRINIX.Clients.Office.Excel.dll.settings");
                if (!File.Exists(settingsFile))
                {
                    File.WriteAllText(settingsFile, "<configuration><appSettings><MinimumRequiredIEVersion>4.0.0.0</MinimumRequiredIEVersion></appSettings></configuration>");
                }
                using (var servers = new ServerHost(new Random().Next(40001, 60000)).Start())
                using (var container = new UnityContainer())
                {
                    var excel = new XL.ApplicationClass();
                    var comAddIn = ((COMAddInsStandIn)excel.COMAddInsObject).Add("WELRINIX.Clients.Office.Excel.ExcelAddIn", null, "Excel");
                    ((COMAddInsStandIn)excel.COMAddInsObject).Add("MITEZA.ExcelShell", null, "shell").Connect = true;
                    var addIn = (AddInBase)new WELRINIX.Clients.Office.Excel.Interop.ExcelActivator().AddIn;
                    Array custom = new object[0];
                    addIn.OnConnection(excel, ext_ConnectMode.ext_cm_Startup, comAddIn, ref custom);
                    try
                    {
                        var sheet = (XL.Worksheet)excel.Workbooks.Add().ActiveSheet;
                        var model = (ExcelModel)((IOfficeModelProvider)addIn).Model;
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

                        var results = (ExcelProductQueryResults)new ProductQueryResultsProvider(context)
                            .GetResultsStreaming(signedIn ? servers.SignIn.Issue("analyst") : null, request, operation, model.OfficeDocumentService);
                        results.Export(new ResultExportOptions { ExportRowIndex = 2, ExportColumnIndex = 2, RowCount = results.RowKeyGroups.Count, ColumnCount = results.ColumnKeyGroups.Count });

                        return Enumerable.Range(2, results.RowKeyGroups.Count + 1)
                            .Select(row => Enumerable.Range(2, fields.Length + 2).Select(column => Convert.ToString(((XL.Range)sheet.Cells[row, column]).Value)).ToArray())
                            .ToArray();
                    }
                    finally
                    {
                        addIn.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
                    }
                }
            }
        }

        private static string[][] Run(string[] keys, string[] fields, bool signedIn)
        {
            var domain = AppDomain.CreateDomain("ProductQuery", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var office = (Office)domain.CreateInstanceAndUnwrap(typeof(Office).Assembly.FullName, typeof(Office).FullName);
                return office.QueryAndExport(keys, fields, signedIn);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void QueryResultsAreExportedIntoTheActiveSheet()
        {
            var cells = Run(new[] { "IBM", "NOSUCH", "MSFT" }, new[] { "IQ_TOTAL_REV", "IQ_EMPLOYEES" }, true);

            Assert.Equal(new[] { "International Business Machines Corporation", "IBM", "62753", "282200" }, cells[0]);
            Assert.Equal("Microsoft Corporation", cells[1][0]);
            Assert.Equal("MSFT", cells[1][1]);
            Assert.All(cells[2], Assert.Empty);
        }

        [Fact]
        public void WithoutASignInTheServiceRefusesTheQuery()
        {
            var refused = Assert.Throws<System.Net.WebException>(() => Run(new[] { "IBM" }, new[] { "IQ_TOTAL_REV" }, false));
            Assert.Contains("401", refused.Message);
        }
    }
}
