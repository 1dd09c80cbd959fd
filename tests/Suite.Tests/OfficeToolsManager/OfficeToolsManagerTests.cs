using System;
using System.Collections.Generic;
using System.Linq;
using Keys = System.Windows.Forms.Keys;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.ExcelOfficeToolsManagerApi;
using MITEZA.OfficeToolsManagerApi;
using MITEZA.Settings.QuickKeySettings;
using Newtonsoft.Json;
using Suite.Tests.Settings;
using Xunit;

namespace Suite.Tests.OfficeToolsManager
{
    // The Office Tools Manager's windows (WPF) work through the host's adapter, handed out by the
    // adapter factory that the Excel API initializes with its application.
    [Collection("Settings")]
    public class OfficeToolsManagerTests : IDisposable
    {
        private readonly Application _app;
        private readonly OfficeToolsManagerAdapter _adapter;

        public OfficeToolsManagerTests()
        {
            SettingsHost.Start();
            _app = Application.CreateWrapper(new Microsoft.Office.Interop.Excel.Application());
            ExcelOfficeToolsManagerAdapterFactory.Instance.Initialize(_app);
            _adapter = (OfficeToolsManagerAdapter)ExcelOfficeToolsManagerAdapterFactory.Instance.CreateAdapter();
        }

        public void Dispose()
        {
            // Tests change Excel bindings and favourites in shared storage. Restoring both keeps
            // the tests independent of their order.
            var manager = ExcelQuickKeyManager.Instance;
            manager.SaveKeyBindingListToIsolatedStorage(manager.GetDefaultKeyBindings().BindingsList);
            manager.InvalidateBindings();
            // Favourites are held apart from the bindings list, so resetting the bindings does not
            // clear them.
            manager.FavoriteQuickKeys = new Dictionary<int, bool>();
            _adapter.Dispose();
            _app.Dispose();
        }

        private string MaskOf(int commandId)
        {
            return ExcelQuickKeyManager.Instance.KeyBindingsByCommandId[commandId].KeyMask;
        }

        [Fact]
        public void AKeyAssignedInTheToolsManagerIsTakenFromTheCommandThatHeldIt()
        {
            List<QuickKey> listed = JsonConvert.DeserializeObject<List<QuickKey>>(_adapter.QuickKeys);
            Assert.Equal("C-B", listed.Single(q => q.CommandId == ExcelCommandIds.NativeExcelBold).KeyCombination.KeyMask);

            // Assigning a key that is already held returns the command that lost it, and that
            // command is left with no key.
            QuickKey displaced = JsonConvert.DeserializeObject<QuickKey>(_adapter.AssignQuickKey(ExcelCommandIds.IncreaseZoom, "C-B"));

            Assert.Equal(ExcelCommandIds.NativeExcelBold, displaced.CommandId);
            Assert.Equal("C-B", MaskOf(ExcelCommandIds.IncreaseZoom));
            Assert.Equal(KeyCombination.EmptyKeyMask, MaskOf(ExcelCommandIds.NativeExcelBold));
            // Asking for Bold's default binding now yields IncreaseZoom, which holds Bold's
            // default key.
            Assert.Equal(ExcelCommandIds.IncreaseZoom, JsonConvert.DeserializeObject<QuickKey>(_adapter.GetDefaultKeyBinding(ExcelCommandIds.NativeExcelBold)).CommandId);

            _adapter.UnAssignQuickKey(ExcelCommandIds.IncreaseZoom);
            Assert.Equal(KeyCombination.EmptyKeyMask, MaskOf(ExcelCommandIds.IncreaseZoom));
        }

        [Fact]
        public void UnassigningAllPutsNativeCommandsBackOnTheirDefaultKeysAndClearsTheTools()
        {
            _adapter.AssignQuickKey(ExcelCommandIds.IncreaseZoom, "C-B");

            // Native commands go back to their defaults (Bold on C-B), while tools such as
            // IncreaseZoom and NumberCycle end with the empty mask.
            Assert.True(_adapter.UnAssignQuickKeys());

            Assert.Equal("C-B", MaskOf(ExcelCommandIds.NativeExcelBold));
            Assert.Equal(KeyCombination.EmptyKeyMask, MaskOf(ExcelCommandIds.IncreaseZoom));
            Assert.Equal(KeyCombination.EmptyKeyMask, MaskOf(ExcelCommandIds.NumberCycle));
        }

        [Fact]
        public void SearchFindsQuickKeysByTheirTextOrByTheKeyPressed()
        {
            string all = _adapter.QuickKeys;

            // The arguments are the list to search, the text, a key code (0 for none) and an empty
            // JSON array.
            List<QuickKey> byText = JsonConvert.DeserializeObject<List<QuickKey>>(_adapter.SearchQuickKeys(all, "zoom", 0, "[]"));
            Assert.Contains(byText, q => q.CommandId == ExcelCommandIds.IncreaseZoom);
            Assert.Contains(byText, q => q.CommandId == ExcelCommandIds.DecreaseZoom);
            Assert.DoesNotContain(byText, q => q.CommandId == ExcelCommandIds.NativeExcelBold);

            // With a key code given, every hit is bound to that key, so text-only matches are left
            // out.
            List<QuickKey> byKey = JsonConvert.DeserializeObject<List<QuickKey>>(_adapter.SearchQuickKeys(all, "b", (int)Keys.B, "[]"));
            Assert.Contains(byKey, q => q.CommandId == ExcelCommandIds.NativeExcelBold);
            Assert.All(byKey, q => Assert.Equal(Keys.B, q.KeyCombination.Key));
        }

        [Fact]
        public void KeysAreRecommendedWhenTwoCommandsShareOneKey()
        {
            var manager = ExcelQuickKeyManager.Instance;
            List<QuickKeyBinding> bindings = manager.GetDefaultKeyBindings().BindingsList;
            // Putting IncreaseZoom on C-B makes it share a key with Bold, the clash the
            // recommendations answer.
            bindings.Single(b => b.CommandId == ExcelCommandIds.IncreaseZoom).KeyMask = "C-B";
            manager.SaveKeyBindingListToIsolatedStorage(bindings);
            manager.InvalidateBindings();

            List<QuickKey> recommended = JsonConvert.DeserializeObject<List<QuickKey>>(_adapter.GetRecommendedKeyCombinations("Bold", 20));

            Assert.NotEmpty(recommended);
            // C-B is already in use, so it is never offered.
            Assert.DoesNotContain(recommended, q => q.KeyCombination.KeyMask == "C-B");
        }

        [Fact]
        public void AFavouriteIsStoredListedAndAnnounced()
        {
            var announced = new List<string>();
            _adapter.QuickKeyFavoriteStatusChanged += (s, e) => announced.Add(((MITEZA.OfficeUi.JsonEventArgs)e).Json);
            string favourite = JsonConvert.SerializeObject(new QuickKey { CommandId = ExcelCommandIds.IncreaseZoom, IsFavorite = true });

            _adapter.SetFavorite(favourite);

            Assert.True(ExcelQuickKeyManager.Instance.FavoriteQuickKeys.ContainsKey(ExcelCommandIds.IncreaseZoom));
            Assert.True(_adapter.GetQuickKeys().Single(q => q.CommandId == ExcelCommandIds.IncreaseZoom).IsFavorite);
            // The event carries exactly the JSON passed to SetFavorite.
            Assert.Equal(new[] { favourite }, announced);

            _adapter.SetFavorite(JsonConvert.SerializeObject(new QuickKey { CommandId = ExcelCommandIds.IncreaseZoom, IsFavorite = false }));
            Assert.False(_adapter.GetQuickKeys().Single(q => q.CommandId == ExcelCommandIds.IncreaseZoom).IsFavorite);
        }

        [Fact]
        public void AFormatCycleReadFromTheManagerIsSavedBackWithItsEditedSteps()
        {
            FormatCycle cycle = JsonConvert.DeserializeObject<FormatCycle>(_adapter.GetFormatCycleByCommandName("NumberCycle"));
            string original = JsonConvert.SerializeObject(cycle.FormatCycleSteps);
            // The original steps are saved back in finally so the edit does not stay in shared
            // storage.
            try
            {
                cycle.FormatCycleSteps[0].FormatChanges.FormatChanges[0].Value = "0.000";
                _adapter.UpdateFormatCycleByCommandName("NumberCycle", JsonConvert.SerializeObject(cycle.FormatCycleSteps));

                FormatCycle saved = JsonConvert.DeserializeObject<FormatCycle>(_adapter.GetFormatCycleByCommandName("NumberCycle"));
                Assert.Equal("0.000", saved.FormatCycleSteps[0].FormatChanges.FormatChanges[0].Value);
                // Saving the edited steps keeps their count; only the changed value differs.
                Assert.Equal(cycle.FormatCycleSteps.Count, saved.FormatCycleSteps.Count);
            }
            finally
            {
                _adapter.UpdateFormatCycleByCommandName("NumberCycle", original);
            }
        }
    }
}
