/*
 * Tests the metric search over reference data kept on disk. Search points the app-data folder at a
 * new temp folder and writes the tab, metric tree and metric files with protobuf-net through Keep.
 * It then initialises the reference data manager and queries MetricSearchService in fuzzy, literal
 * and strict modes. The tests replace private static settings and put them back in finally blocks,
 * and the RefDataManager collection keeps them from running alongside other tests that share that
 * state.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FENDALIO.Utilities.Helper;
using LanbeLio.OfficeFormulas.Builder.Models;
using LanbeLio.OfficeFormulas.Builder.Models.MetricTree;
using LanbeLio.OfficeFormulas.FormulaBuilder;
using LanbeLio.OfficeFormulas.Metrics;
using LanbeLio.OfficeFormulas.RefData;
using System.Reflection;
using System.Runtime.Serialization;
using FENDALIO.Settings;
using ProtoBuf;
using Xunit;

namespace Suite.Tests.Formulas
{
    // The metric lookup: reference data kept from the last download is indexed in the SQLite
    // search store and searched by the words of a metric's name.
    [Collection("RefDataManager")]
    public class MetricSearchTests
    {
        private static void Keep<T>(string file, T data)
        {
            using (var stream = File.Create(Path.Combine(RegistryOfficeSettings.Default.FormulaBuilderDirectory, file)))
                Serializer.Serialize(stream, data);
        }

        private static Metric NewMetric(int id, string value)
        {
            return new Metric(value) { Id = id };
        }

        [Fact]
        public void MetricsAreFoundByPartOfTheirName()
        {
            // settings of a signed-in user whose formula data has not expired (no settings store here)
            FieldInfo instance = typeof(CoreSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);
            object previous = instance.GetValue(null);
            FieldInfo appDataDir = typeof(RegistryOfficeSettings).GetField("_appDataDir", BindingFlags.NonPublic | BindingFlags.Static);
            object previousDir = appDataDir.GetValue(null);
            // A CoreSettings built without running any constructor replaces the singleton, so the
            // code under test finds settings without a settings store.
            instance.SetValue(null, FormatterServices.GetUninitializedObject(typeof(CoreSettings)));
            try
            {
                Search();
            }
            finally
            {
                instance.SetValue(null, previous);
                // The old app-data folder is restored through its setter, while the singleton is
                // put back by reflection.
                RegistryOfficeSettings.SetAppDataDir((string)previousDir);
            }
        }

        private static void Search()
        {
            RegistryOfficeSettings.SetAppDataDir(Path.Combine(Path.GetTempPath(), "formulas-tests-" + System.Guid.NewGuid().ToString("N")));

            // The tab "Financials" lists metric tree 1, which the next file defines.
            Keep("tabs.bin", new List<Tab> { new Tab { Title = "Financials", MetricTreeIds = new List<int> { 1 } } });
            // Tree 1 holds metric 10 at the top and metric 11 inside a folder. Display ids 100,
            // 101 and 200 tie the items to their names, so metric 10 is "Closing Price" and metric
            // 11 is "Total Revenue".
            Keep("metrictreeprovider.bin", new MetricTreeProvider
            {
                Items = new Dictionary<int, MetricTree>
                {
                    { 1, new MetricTree { Id = 1, DisplayName = "Market", Items = new List<MetricTreeItem>
                        {
                            new MetricItem { MetricId = 10, ItemDisplayId = 100 },
                            new FolderItem { ItemDisplayId = 200, Children = new List<MetricTreeItem> { new MetricItem { MetricId = 11, ItemDisplayId = 101, Depth = 1 } } }
                        } } }
                },
                DisplayItems = new Dictionary<int, ItemDisplay>
                {
                    { 100, new ItemDisplay { DisplayName = "Closing Price", Description = "Price at the close" } },
                    { 101, new ItemDisplay { DisplayName = "Total Revenue", Description = "Revenue of the period" } },
                    { 200, new ItemDisplay { DisplayName = "Income Statement" } }
                }
            });
            Keep("metricprovider.bin", new MetricProvider { Items = new Dictionary<int, Metric> { { 10, NewMetric(10, "IQ_CLOSEPRICE") }, { 11, NewMetric(11, "IQ_TOTAL_REV") } } });

            // This runs only after all three files are written.
            RefDataHelper.InitializeRefDataManager();
            var search = new MetricSearchService();

            // From the cut-off words "closing pric", the fuzzy search finds "Closing Price" and
            // returns only metric 10.
            Assert.Equal(new[] { "IQ_CLOSEPRICE" }, search.GetSearchResultsFuzzy("closing pric").Select(m => m.Value).ToArray());
            var revenue = search.GetSearchResultsLiteral("Revenue", 10, true, true).Single();
            Assert.Equal("IQ_TOTAL_REV", revenue.Value);
            // A strict search on Name needs the whole name: "Revenue" alone gives nothing, and
            // "Total Revenue" gives one match.
            Assert.Empty(search.GetSearchResultsStrict("Revenue", LanbeLio.OfficeFormulas.MetricLookup.MetricSearchItem.Property.Name, 10));
            Assert.Single(search.GetSearchResultsStrict("Total Revenue", LanbeLio.OfficeFormulas.MetricLookup.MetricSearchItem.Property.Name, 10));
        }

        [Fact]
        public void AStoreThatCannotBeCheckedFailsTheSearchWithTheCause()
        {
            // a store kept from an earlier session, and no reference data served to check it against
            FieldInfo appDataDir = typeof(RegistryOfficeSettings).GetField("_appDataDir", BindingFlags.NonPublic | BindingFlags.Static);
            object previousDir = appDataDir.GetValue(null);
            RegistryOfficeSettings.SetAppDataDir(Path.Combine(Path.GetTempPath(), "formulas-tests-" + System.Guid.NewGuid().ToString("N")));
            // The store path is read from a private static field, so the test puts its file
            // exactly where the manager looks.
            var store = (string)typeof(MetricSearchDataManager).GetField("MetricSearchDataFilePath", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Directory.CreateDirectory(Path.GetDirectoryName(store));
            // An empty file is written at the store path so the manager finds a store there.
            File.WriteAllText(store, "");
            // Initialising with an empty dictionary leaves no reference data to check the store
            // against.
            LanbeLio.Client.RefDataManager.Initialize(new Dictionary<LanbeLio.Client.RefDataType, LanbeLio.Client.IRefData>());
            try
            {
                var error = Assert.Throws<System.AggregateException>(() => new MetricSearchDataManager().GetMetricSearchData());
                // The failure arrives as an AggregateException whose inner exception is an
                // ArgumentException.
                Assert.IsType<System.ArgumentException>(error.InnerException);
            }
            finally
            {
                File.Delete(store);
                RegistryOfficeSettings.SetAppDataDir((string)previousDir);
            }
        }
    }
}
