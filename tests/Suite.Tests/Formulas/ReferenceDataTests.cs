using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using FENDALIO.IO;
using LanbeLio.Client;
using LanbeLio.Client.Menus;
using LanbeLio.Client.RefData;
using Xunit;

namespace Suite.Tests.Formulas
{
    /// <summary>
    /// RefDataManager.Default and MenuManager.Default are process-wide, so tests in this collection
    /// run one after another.
    /// </summary>
    [Collection("RefDataManager")]
    public class ReferenceDataTests
    {
        // a provider as the formula add-in writes them: loads from its cache or downloads
        private class MenuRefData : RefDataManager.BaseRefData<XmlDocument>
        {
            /// <summary>
            /// Receives the force flag; whatever it throws becomes the failure of the load.
            /// </summary>
            public Func<bool, XmlDocument> Load;
            public bool Invalid;
            public int Loads;

            protected override Task<XmlDocument> GetRefDataImpl(bool force)
            {
                // Loads counts every call of Load, including calls that throw.
                return Task.Factory.StartNew(() => { Loads++; return Load(force); });
            }

            /// <summary>
            /// Lets a test mark the cached data as stale.
            /// </summary>
            protected override bool CachedDataInvalid { get { return Invalid; } }
            protected override RefDataType RefDataType { get { return RefDataType.MenuXml; } }
            protected override GlobalReaderWriterLock ReaderWriterLock { get { return null; } }
            public override DateTime GetRefDataModifiedDate() { return DateTime.MinValue; }
        }

        /// <summary>
        /// Implementing IHasDefaultRefData gives the manager a fallback to use when Load throws.
        /// </summary>
        private class MenuRefDataWithDefault : MenuRefData, RefDataManager.IHasDefaultRefData<XmlDocument>
        {
            public Task<XmlDocument> GetDefaultRefData()
            {
                return Task.FromResult(Xml("<Menus><Control id='Psw'><Item value='2' text='Installed'/></Control></Menus>"));
            }
        }

        private static XmlDocument Xml(string text)
        {
            var doc = new XmlDocument();
            doc.LoadXml(text);
            return doc;
        }

        private static void Register(MenuRefData provider)
        {
            // Initialize registers only MenuXml, replacing what an earlier test registered. Other
            // types are then unknown to the manager.
            RefDataManager.Initialize(new Dictionary<RefDataType, IRefData> { { RefDataType.MenuXml, provider } });
        }

        [Fact]
        public void MenuItemsOfAControlComeFromTheMenuReferenceData()
        {
            Register(new MenuRefData { Load = f => Xml(
                "<Menus><Control id='Psw'><Item value='2' text='Companies' id='7' parentId='0' sortOrder='1'/><Item value='5' text='Market Indices'/></Control>" +
                "<Control id='CountryTree'><Item text='Countries'><Tree><Node id='US'/></Tree></Item></Control></Menus>") });

            var items = MenuManager.Default.GetItemsForControl(ControlId.Psw).Cast<MenuItem>().ToList();
            // The value comes first and the item's ToString second, for example "2:Companies".
            Assert.Equal(new[] { "2:Companies", "5:Market Indices" }, items.Select(i => i.Value + ":" + i).ToArray());
            // The id attribute becomes Id. The second item has no id.
            Assert.Equal(7, items[0].Id);

            // an item without a value carries it as the XML inside it (the country tree)
            var country = (MenuItem)MenuManager.Default.GetItemsForControl(ControlId.CountryTree)[0];
            // The inner XML is re-serialized, so single quotes come back as double quotes and an
            // empty element is written with a space before "/>".
            Assert.Equal("<Tree><Node id=\"US\" /></Tree>", country.Value);
            // A control with no entry in the menus gives null, not an empty list.
            Assert.Null(MenuManager.Default.GetItemsForControl(ControlId.Company));
        }

        [Fact]
        public void FailedDownloadFallsBackToTheInstalledDefaultOrFails()
        {
            Register(new MenuRefDataWithDefault { Load = f => { throw new System.Net.WebException("server down"); } });
            // Load throws, so the installed default's single item is used instead.
            Assert.Equal("Installed", MenuManager.Default.GetItemsForControl(ControlId.Psw).Cast<MenuItem>().Single().Text);

            Register(new MenuRefData { Load = f => { throw new System.Net.WebException("server down"); } });
            // Without a default, the WebException from Load reaches the caller as that exact type,
            // not wrapped.
            Assert.Throws<System.Net.WebException>(() => RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml));

            // A type that was never registered throws ArgumentException.
            Assert.Throws<ArgumentException>(() => RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.Industry));
        }

        [Fact]
        public void DataIsLoadedAgainOnlyWhenForcedOrItsCacheIsNoLongerValid()
        {
            var provider = new MenuRefData { Load = f => Xml("<Menus/>") };
            Register(provider);

            // The first call loads. IfNeeded with a valid cache does not load again, so the count
            // stays at 1.
            RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml);
            RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml, RefDataManager.DataRefreshMode.IfNeeded);
            Assert.Equal(1, provider.Loads);

            provider.Invalid = true;
            Assert.False(RefDataManager.Default.IsCachedDataValid(RefDataType.MenuXml));
            // Even with the cache invalid, a call without a mode does not reload. Only IfNeeded
            // reloads (count 2), and Force always reloads (count 3).
            RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml);
            Assert.Equal(1, provider.Loads);
            RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml, RefDataManager.DataRefreshMode.IfNeeded);
            Assert.Equal(2, provider.Loads);
            RefDataManager.Default.GetRefData<XmlDocument>(RefDataType.MenuXml, RefDataManager.DataRefreshMode.Force);
            Assert.Equal(3, provider.Loads);
        }

        [Fact]
        public void PeriodConstantsNeedANameOnEveryConstant()
        {
            PeriodConstants constants;
            // The value is taken from the value attribute or from the element's text.
            Assert.True(PeriodConstants.TryParse(Xml("<PeriodConstants><Constant name='IQ_FY' value='1000'/><Constant name='IQ_FQ'>500</Constant></PeriodConstants>"), out constants));
            Assert.Equal("1000", constants.Values["IQ_FY"]);
            Assert.Equal("500", constants.Values["IQ_FQ"]);

            // One constant without a name fails the whole parse and sets the out value to null.
            Assert.False(PeriodConstants.TryParse(Xml("<PeriodConstants><Constant value='1'/></PeriodConstants>"), out constants));
            Assert.Null(constants);
        }
    }
}
