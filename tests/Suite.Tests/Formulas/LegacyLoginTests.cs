using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Unity;
using Servers;
using Suite.Tests.ProductQuery;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Legacy;
using WELRINIX.Services.Common.Client.DataContract;
using Xunit;

namespace Suite.Tests.Formulas
{
    // The legacy MELMEFEN login as the Excel add-in runs it once it holds the user's token: its legacy request
    // manager signs in at the legacy login handler (the server stand-in), keeps the release id and the formulas'
    // expiry flags, and downloads the user's preferred settings once; the legacy settings page's options download;
    // a CIQSCREEN function runs the user's saved screen on the screening service.
    public class LegacyLoginTests : IClassFixture<ExcelAddInHost>
    {
        private readonly ExcelAddInHost host;

        public LegacyLoginTests(ExcelAddInHost host)
        {
            this.host = host;
        }

        /// <summary>The jobs, run in the add-in's domain with its legacy request manager addressed at the stand-in; what they store is put back.</summary>
        public class Legacy : MarshalByRefObject
        {
            /// <summary>
            /// Cleared before each job and put back afterwards, so the add-in's own session keeps
            /// its token, release id and expiry flag.
            /// </summary>
            private static readonly string[] SessionItems = { CommonConstants.SecurityMelmefenAccessTokenName, "melmefenExcelReleaseId", "melmefenFormulasExpired" };
            /// <summary>
            /// Only these settings are saved and restored. isLegacySettingDownloaded is forced to
            /// false for every job.
            /// </summary>
            private static readonly string[] SettingsItems = { "isLegacySettingDownloaded", "melmefenCurrency", "melmefenConversionMode" };

            public Dictionary<string, string> Run(string job)
            {
                // Each job gets its own server on a random port in 40001–59999.
                using (var servers = new ServerHost(new Random().Next(40001, 60000)).Start())
                {
                    // the add-in's legacy addresses, here the stand-in's
                    var metadata = Suite.Tests.Welrinix.MetadataTests.CreateManager(new UnityContainer(), new Dictionary<string, object>
                    {
                        { "LanbeLioLoginUri", servers.Address(LegacyService.LoginPath + "10.0.0.0.axd").ToString() },
                        { "LanbeLioSettingUri", servers.Address(LegacyService.SettingsPath + "10.0.0.0.axd").ToString() },
                        { "LanbeLioDataUri", servers.Address("/Excel/203/10.0.0.0.axd").ToString() },
                        { "LanbeLioSettingsServiceUri", servers.Address(LegacyService.SettingsServicePath).ToString() },
                        { "LanbeLioCIQSCREENServiceUri", servers.Address(LegacyService.ScreeningServicePath).ToString() },
                    });
                    // A child container keeps the registrations below out of the add-in's own
                    // container, while everything else still resolves from it.
                    var container = ConnectedExcel.Current.Model.LegacyRequestManager.Container.CreateChildContainer();
                    container.RegisterInstance(metadata);
                    // There is a single settings manager in the child container, so every resolve
                    // there shares the settings it downloads.
                    container.RegisterType<LanbeLioSettingsManager>(new ContainerControlledLifetimeManager());
                    var legacy = container.Resolve<ExcelLegacyRequestManager>();

                    // The snapshot is taken before anything is cleared. A null means the item was
                    // absent, and Restore removes it again.
                    var session = SessionItems.ToDictionary(i => i, i => legacy.SecuritySessionFolder.GetStoreItemValue<object>(i, null));
                    var settings = SettingsItems.ToDictionary(i => i, i => legacy.OfficeSettingsFolder.GetStoreItemValue<object>(i, null));
                    try
                    {
                        // Every job starts with no token, release id or expiry flag in the
                        // session.
                        foreach (string item in SessionItems)
                        {
                            legacy.SecuritySessionFolder.RemoveStoreItemValue(item);
                        }
                        // Without this, a download from an earlier run would stop the login from
                        // downloading the preferred settings.
                        legacy.OfficeSettingsFolder.SetStoreItemValue("isLegacySettingDownloaded", false);
                        return Job(job, servers, legacy);
                    }
                    finally
                    {
                        // This runs in the finally, so a failing job still leaves the add-in's
                        // stored values as they were.
                        Restore(legacy.SecuritySessionFolder, session);
                        Restore(legacy.OfficeSettingsFolder, settings);
                    }
                }
            }

            private static void Restore(StorageFolder folder, Dictionary<string, object> items)
            {
                foreach (var item in items)
                {
                    // A null snapshot is put back as an absent item rather than a stored null.
                    if (item.Value == null)
                    {
                        folder.RemoveStoreItemValue(item.Key);
                    }
                    else
                    {
                        folder.SetStoreItemValue(item.Key, item.Value);
                    }
                }
            }

            private static Dictionary<string, string> Job(string job, ServerHost servers, ExcelLegacyRequestManager legacy)
            {
                var answers = new Dictionary<string, string>();
                // Any job name other than the three below runs the refused branch.
                if (job == "signed in")
                {
                    legacy.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityMelmefenAccessTokenName, servers.SignIn.Issue("analyst"));
                    // The first login of a fresh session stores release 1 and marks its formulas
                    // expired.
                    answers["login"] = legacy.Authenticate().ToString();
                    answers["release"] = legacy.SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null);
                    answers["expired"] = legacy.SecuritySessionFolder.GetStoreItemValue<bool>("melmefenFormulasExpired", false).ToString();
                    answers["currency"] = legacy.OfficeSettingsFolder.GetStoreItemValue<string>("melmefenCurrency", null);
                    // The second login finds the release already held, so the flag turns false.
                    // The read's default of true shows the false is stored.
                    answers["again"] = legacy.Authenticate().ToString();
                    answers["expiredAgain"] = legacy.SecuritySessionFolder.GetStoreItemValue<bool>("melmefenFormulasExpired", true).ToString();
                    answers["currencies"] = string.Join(",", legacy.DownloadSettings().GetControlOptions("Preferences", "Currency").Items.Select(i => i.ItemActualValue));
                }
                else if (job == "screening")
                {
                    legacy.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityMelmefenAccessTokenName, servers.SignIn.Issue("analyst"));
                    // Nothing calls Authenticate before this. Running the screen functions logs in
                    // by itself, as "logged in" checks.
                    var screens = new FunctionsRequest
                    {
                        Requests = new[]
                        {
                            new FunctionRequest { Id = 0, DispId = ExcelLegacyRequestManager.MELMEFENScreenRequestType, Parameters = new object[] { "IQS1", null, "IQ_ALL_RESULTS" } },
                            new FunctionRequest { Id = 1, DispId = ExcelLegacyRequestManager.MELMEFENScreenRequestType, Parameters = new object[] { "2", null, "1" } },
                        }
                    };
                    // .Result blocks, so the job finishes before its answers are returned across
                    // the domain.
                    var response = legacy.ExecuteFunctionsAsync(CancellationToken.None, screens).Result;
                    answers["logged in"] = legacy.IsAuthenticated.ToString();
                    answers["screen 1"] = Peers(response.Responses[0].Result);
                    answers["screen 2"] = Peers(response.Responses[1].Result);
                }
                else if (job == "refused then signed in")
                {
                    // The refusal comes first, so EnsureLogin below has to sign in after it.
                    legacy.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityMelmefenAccessTokenName, "not-issued");
                    answers["refused"] = legacy.Authenticate().ToString();
                    legacy.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityMelmefenAccessTokenName, servers.SignIn.Issue("analyst"));
                    answers["login"] = legacy.EnsureLogin().ToString();
                    answers["release"] = legacy.SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null);
                }
                else
                {
                    // With no token stored, the login fails and no release id is written.
                    answers["no token"] = legacy.Authenticate().ToString();
                    answers["no token release"] = legacy.SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null) ?? "none";
                    legacy.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityMelmefenAccessTokenName, "not-issued");
                    answers["refused"] = legacy.Authenticate().ToString();
                    // A refused login stores -1 as the release id.
                    answers["refused release"] = legacy.SecuritySessionFolder.GetStoreItemValue<string>("melmefenExcelReleaseId", null);
                    // A refused login never downloads the settings.
                    answers["settings downloaded"] = legacy.OfficeSettingsFolder.GetStoreItemValue<bool>("isLegacySettingDownloaded", false).ToString();
                }
                return answers;
            }
        }

        /// <summary>The values of an array function's result, one a row (its second part; the first is its style).</summary>
        private static string Peers(object result)
        {
            // The result is an object array whose second part is rows of DataFormatStructure. The
            // first cell of each row holds the value.
            return string.Join(",", ((DataFormatStructure[][])((object[])result)[1]).Select(row => Convert.ToString(row[0].Data)));
        }

        private Dictionary<string, string> Run(string job)
        {
            // Create<Legacy> builds the jobs in the add-in's domain. Legacy derives from
            // MarshalByRefObject, so the call crosses over and only the string answers come back.
            return this.host.Create<Legacy>().Run(job);
        }

        [Fact]
        public void ASignedInUserLogsInAndGetsTheReleaseHisPreferencesAndTheSettingsOptions()
        {
            var answers = this.Run("signed in");

            Assert.Equal("True", answers["login"]);
            // A first login gets release 1 with its formulas flagged expired.
            Assert.Equal("1", answers["release"]);
            Assert.Equal("True", answers["expired"]);
            Assert.Equal("USD", answers["currency"]);
            // the formulas of the release the client now holds have not expired
            Assert.Equal("True", answers["again"]);
            Assert.Equal("False", answers["expiredAgain"]);
            Assert.Equal("LOCAL,USD,EUR", answers["currencies"]);
        }

        [Fact]
        public void AScreenFunctionListsTheIdentifiersOfTheUsersSavedScreen()
        {
            var answers = this.Run("screening");

            Assert.Equal("True", answers["logged in"]);
            Assert.Equal("AAPL,MSFT", answers["screen 1"]);
            Assert.Equal("IBM", answers["screen 2"]);
        }

        [Fact]
        public void WithoutAnIssuedTokenTheLoginFails()
        {
            var answers = this.Run("refused");

            Assert.Equal("False", answers["no token"]);
            Assert.Equal("none", answers["no token release"]);
            Assert.Equal("False", answers["refused"]);
            Assert.Equal("-1", answers["refused release"]);
            Assert.Equal("False", answers["settings downloaded"]);
        }

        [Fact]
        public void AfterARefusedLoginTheNextLoginSignsInWithTheUsersToken()
        {
            var answers = this.Run("refused then signed in");

            Assert.Equal("False", answers["refused"]);
            // the "-1" a refused login stores is no sign-in, so the login signs in and gets the release
            Assert.Equal("True", answers["login"]);
            Assert.Equal("1", answers["release"]);
        }
    }
}
