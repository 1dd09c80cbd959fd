using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FENDALIO.InputHandling;
using FENDALIO.Interfaces;
using FENDALIO.IPC.ServiceModel;
using FENDALIO.QuickKeys.ManageConfiguration;
using FENDALIO.Settings;
using FENDALIO.Word;
using FENDALIO.WordWrappers;
using Microsoft.Office.Core.StandIn;
using Microsoft.Practices.ServiceLocation;
using MITEZA.Localization;
using MITEZA.Settings.QuickKeySettings;
using MITEZA.WordLinkingApi;
using Newtonsoft.Json;
using Suite.Tests.Settings;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;
using ExcelInterop = Microsoft.Office.Interop.Excel;

namespace Suite.Tests.Word
{
    // The Word tools' COM object as the UI add-in and the ribbon reach it: command ids routed by the Word
    // command router (set up over the Word stand-in as the Word API's start does) and service calls.
    [Collection("WordTools")]
    public class WordCommandRouterTests
    {
        private static readonly Microsoft.Office.Interop.Word.Application Word = new Microsoft.Office.Interop.Word.Application();

        // The router is one per process and takes its application once.
        private static readonly Lazy<ApplicationWrapper> Started = new Lazy<ApplicationWrapper>(() =>
        {
            // This runs once, on the first read of Started.
            var app = ApplicationWrapper.CreateWrapper(Word);
            WordCommandRouter.Instance.Initialize(app);
            return app;
        });

        // The UI add-in as Word's add-in list holds it: it shows what the tools ask it to (here: records it).
        private class UiAddIn : IGObleViaWord
        {
            public readonly List<string> Actions = new List<string>();

            public void InvokeAction(string action, string parametersJson) { Actions.Add(action); }
            public void InvokeAsyncAction(string action, string closeIpcEventName) { Actions.Add(action); }
            public void UpdateHostVisibility(string actionaName, bool visibility, string metaData) { Actions.Add(actionaName); }
            public object GetSetting(string key) { return null; }
            public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value) { }
            public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow) { return false; }
            public void CloseUiWindow(string uiAction) { }
            public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson) { }
            public object OfficeApiSettings() { return null; }
        }

        private static readonly Lazy<UiAddIn> Ui = new Lazy<UiAddIn>(() =>
        {
            var ui = new UiAddIn();
            // The UI add-in is registered in Word's add-in list only when Ui is first read.
            // Setting Object and Connect makes it a connected add-in with the recorder behind it.
            var addIn = ((COMAddInsStandIn)Word.COMAddIns).Add("WELRINIX.Clients.Office.Word.WordAddIn", null, null);
            addIn.Object = ui;
            addIn.Connect = true;
            return ui;
        });

        // The key hook hands each key-down to Word's QuickKey router.
        private class WordQuickKeys : WordQuickKeyRouter
        {
            public bool Press(Keys keys)
            {
                // The whole Keys value, modifiers included, goes in as the first argument. EatKey
                // tells whether the key is kept from Word.
                var e = new KeyEventArgsFENDALIO((IntPtr)(int)keys, IntPtr.Zero);
                CheckIfQuickKey(this, e);
                return e.EatKey;
            }
        }

        // The tools' services as the Word API's start hands them to its service repository.
        private static readonly Lazy<bool> Services = new Lazy<bool>(() =>
        {
            // The repository is reached by its type name through reflection. Its last Initialize
            // argument is left null.
            Type repository = typeof(WordApi).Assembly.GetType("FENDALIO.Word.WordApiServiceRepository");
            repository.GetMethod("Initialize").Invoke(repository.GetProperty("Instance").GetValue(null),
                new object[] { ImportAndExportInformation.Instance, ExportQuickKeysToExcel.Instance, AutoBackupSettingsInformation.Instance, Started.Value, null });
            return true;
        });

        // The settings commands end in a toast, a WPF window, whose type Mono cannot load: the command
        // stops there, and what it did before is what the tests read.
        private static void RunUpToItsToast(WordApi api, int commandId)
        {
            try
            {
                api.ExecuteById(commandId);
            }
            catch (Exception e) when (e is BadImageFormatException || e is TypeLoadException || e is FileNotFoundException)
            {
            }
        }

        /// <summary>
        /// Every test starts signed in, with a fresh access token in the session folder of the
        /// provider CoreSettings uses. It also gets a new document with text in the shared Word.
        /// </summary>
        private static WordApi SignedInWithADocument()
        {
            SettingsHost.Start();
            var provider = ServiceLocator.Current.GetInstance<SecurityProvider>();
            provider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, "token-" + Guid.NewGuid().ToString("N"));
            CoreSettings.Instance.SecurityProvider = provider;
            using (var documents = Started.Value.Documents)
            using (documents.AddNewDocument())
            using (var selection = Started.Value.Selection)
            {
                selection.TypeText("Quarterly results");
            }
            return new WordApi();
        }

        [Fact]
        public void ANativeWordCommandRunsWordsBuiltInCommandAndANameOnlyCommandIsLeftToWord()
        {
            var api = SignedInWithADocument();
            var commandBars = (CommandBarsStandIn)Word.CommandBars;
            int before = commandBars.ExecutedMso.Count;

            Assert.True(api.ExecuteById(WordCommandIds.NativeSuperscript));
            Assert.Equal(WordIdMso.NativeSuperscript, commandBars.ExecutedMso[commandBars.ExecutedMso.Count - 1]);

            // bound by name only: no function behind it, so the key goes on to Word
            Assert.False(api.ExecuteById(WordCommandIds.NativeBold));
            // The count is one more than before, so only the superscript ran.
            Assert.Equal(before + 1, commandBars.ExecutedMso.Count);
        }

        [Fact]
        public void AWordQuickKeyRunsItsCommandAndIsKeptFromWordUnlessOnlyItsNameIsBound()
        {
            SignedInWithADocument();
            var commandBars = (CommandBarsStandIn)Word.CommandBars;
            var quickKeys = new WordQuickKeys();

            // Ctrl+Shift+. is NativeIncreaseFontSize's default key
            Assert.True(quickKeys.Press(Keys.Control | Keys.Shift | Keys.OemPeriod));
            Assert.Equal(WordIdMso.NativeIncreaseFontSize, commandBars.ExecutedMso[commandBars.ExecutedMso.Count - 1]);
            // Ctrl+B is bound to NativeBold, a name with no function here: Word gets the key
            Assert.False(quickKeys.Press(Keys.Control | Keys.B));
        }

        [Fact]
        public void SignedOutACommandAsksTheUiAddInForTheLoginAndRunsOnceSignedIn()
        {
            var api = SignedInWithADocument();
            var ui = Ui.Value;
            var session = CoreSettings.Instance.SecurityProvider.SecuritySessionFolder;
            // Removing the token signs the session out and leaves the rest of the setup as it was.
            session.RemoveStoreItemValue(CommonConstants.SecurityAccessTokenName);
            var commandBars = (CommandBarsStandIn)Word.CommandBars;
            int before = commandBars.ExecutedMso.Count;

            // The call returns true although nothing has run yet: the command is held back while
            // the UI add-in is asked for the login.
            Assert.True(api.ExecuteById(WordCommandIds.NativeSubscript));
            Assert.Equal(new[] { UiActionConstants.Login }, ui.Actions);
            Assert.Equal(before, commandBars.ExecutedMso.Count);

            // the sign-in hands back a token; the Word API then resumes the command held back
            session.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, "token-" + Guid.NewGuid().ToString("N"));
            WordCommandRouter.Instance.ResumeCommandExecution();
            Assert.Equal(WordIdMso.NativeSubscript, commandBars.ExecutedMso[commandBars.ExecutedMso.Count - 1]);
        }

        [Fact]
        public void AskingWhetherTheLoginCommandIsAvailableDoesNotAskTheUiAddInForTheLogin()
        {
            var api = SignedInWithADocument();
            var ui = Ui.Value;
            int before = ui.Actions.Count;

            // Availability is answered without the sign-in prompt, so the add-in's action list
            // does not grow.
            Assert.True(api.CanExecuteById(WordCommandIds.Login));
            Assert.Equal(before, ui.Actions.Count);
        }

        [Fact]
        public void ServiceCallsReachCoreSettingsAndTheLinkManagerAndAnUnknownServiceIsRefused()
        {
            var api = SignedInWithADocument();

            // Services are named by string. Each answers with an ApiResponse carrying either JSON
            // or a COM object.
            var settings = (ApiResponse)api.InvokeService("CoreSettings", "GetDefaultSettings", new object[0]);
            Assert.True(settings.Success);
            Assert.Equal(ResultType.Json, settings.ResultType);
            Assert.Contains("excelKeyBindings", settings.ResultJson);

            var links = (ApiResponse)api.InvokeService("LinkManager", "GetLinkAdapter", new object[0]);
            Assert.True(links.Success);
            Assert.IsType<ApiWordLinkAdapter>(links.ResultCom);

            // An unknown service gives Success false and a message naming it, rather than an
            // exception.
            var unknown = (ApiResponse)api.InvokeService("Scenarios", "GetAll", new object[0]);
            Assert.False(unknown.Success);
            Assert.Contains("Scenarios", unknown.Message);
        }

        [Fact]
        public void TheSettingsUiReadsTheQuickKeysSavesAnEditedKeyThatThenRunsItsCommandAndReadsTheDefaults()
        {
            var api = SignedInWithADocument();
            var commandBars = (CommandBarsStandIn)Word.CommandBars;
            try
            {
                var read = (ApiResponse)api.InvokeService("CoreSettings", "GetQuickKeyBindingsJson", new object[0]);
                Assert.True(read.Success, read.Message);
                var bindings = JsonConvert.DeserializeObject<QuickKeyBindings>(read.ResultJson);
                // The edited binding maps NativeSubscript to Ctrl+Alt+Shift+Q, as the key press
                // below shows.
                bindings.BindingsList.First(b => b.CommandId == WordCommandIds.NativeSubscript).KeyMask = "CAS-Q";

                var saved = (ApiResponse)api.InvokeService("CoreSettings", "UpdateQuickKeyBindings", new object[] { JsonConvert.SerializeObject(bindings) });
                Assert.True(saved.Success, saved.Message);
                Assert.True(new WordQuickKeys().Press(Keys.Control | Keys.Alt | Keys.Shift | Keys.Q));
                Assert.Equal(WordIdMso.NativeSubscript, commandBars.ExecutedMso[commandBars.ExecutedMso.Count - 1]);

                // The defaults are read apart from the saved edit, so subscript still has
                // "C-Oemplus".
                var defaults = (ApiResponse)api.InvokeService("CoreSettings", "GetDefaultKeyBindings", new object[0]);
                Assert.True(defaults.Success, defaults.Message);
                Assert.Equal("C-Oemplus", JsonConvert.DeserializeObject<QuickKeyBindings>(defaults.ResultJson).BindingsList.First(b => b.CommandId == WordCommandIds.NativeSubscript).KeyMask);
            }
            finally
            {
                // This puts back the default bindings and drops the cached ones, so later tests in
                // the collection see the defaults.
                WordQuickKeyManager.Instance.SaveKeyBindingListToIsolatedStorage(WordQuickKeyManager.Instance.GetDefaultKeyBindings().BindingsList);
                WordQuickKeyManager.Instance.InvalidateBindings();
            }
        }
    
        [Fact]
        public void SettingsExportedToAFileAreImportedBackFromIt()
        {
            var api = SignedInWithADocument();
            // The service repository has to be set before the export and import commands run.
            _ = Services.Value;
            var manager = WordQuickKeyManager.Instance;
            string path = Path.Combine(Path.GetTempPath(), "SuiteTests-" + Guid.NewGuid().ToString("N"));
            // The import changes the last active configuration name, so it is restored in finally.
            string configurationBefore = CoreSettings.Instance.LastActiveConfiguration;
            try
            {
                var bindings = manager.GetDefaultKeyBindings().BindingsList;
                bindings.First(b => b.CommandId == WordCommandIds.NativeSubscript).KeyMask = "CAS-Q";
                manager.SaveKeyBindingListToIsolatedStorage(bindings);
                // The tests invalidate after every save so the next read takes what was stored.
                manager.InvalidateBindings();

                // the settings UI names the file, then the export runs
                Assert.True(((ApiResponse)api.InvokeService("ImportAndExportInformation", "SetExportInformation", new object[] { path })).Success);
                // The export writes to the given path with ".mi" appended.
                RunUpToItsToast(api, WordCommandIds.ExportSettings);
                Assert.Contains("CAS-Q", File.ReadAllText(path + ".mi"));

                // The bindings go back to the defaults before the import, so "CAS-Q" can only come
                // from the file.
                manager.SaveKeyBindingListToIsolatedStorage(manager.GetDefaultKeyBindings().BindingsList);
                manager.InvalidateBindings();
                // The import asks for the QuickKey binding settings for Word, stored under the
                // name "Exported".
                var import = new ImportingJsonInformation { Name = "Exported", ImportFilePath = path + ".mi", ImportConfigurations = new List<string> { "QuickKeyBindingSettings" }, OfficeApplications = new List<string> { "Word" } };
                Assert.True(((ApiResponse)api.InvokeService("ImportAndExportInformation", "SetImportInformation", new object[] { JsonConvert.SerializeObject(import) })).Success);
                RunUpToItsToast(api, WordCommandIds.ImportSettings);

                manager.InvalidateBindings();
                Assert.Equal("CAS-Q", manager.KeyBindingsByCommandId[WordCommandIds.NativeSubscript].KeyMask);
                Assert.Equal("Exported", CoreSettings.Instance.LastActiveConfiguration);
            }
            finally
            {
                manager.SaveKeyBindingListToIsolatedStorage(manager.GetDefaultKeyBindings().BindingsList);
                manager.InvalidateBindings();
                CoreSettings.Instance.LastActiveConfiguration = configurationBefore;
                File.Delete(path + ".mi");
            }
        }

        [Fact]
        public void TheQuickKeyListIsExportedToANewWorkbookOfTheExcelShownToTheUser()
        {
            var api = SignedInWithADocument();
            _ = Services.Value;
            // This is checked before the export so that finally quits Excel only when the export
            // started it.
            bool excelRanBefore = FENDALIO.ExcelWrappers.Application.BindToRunningApplication() != null;
            var quickKeys = new List<QuickKeyDetails>
            {
                new QuickKeyDetails("85", "Subscript", "Font", "Subscripts the selection", "NativeWord", "Ctrl+="),
                new QuickKeyDetails("6", "Update Selection", "Linking", "Updates the selected links", "Linking", "Ctrl+Alt+Shift+U")
            };

            var exported = (ApiResponse)api.InvokeService("ExportQuickKeysToExcel", "ExportQuickKeysToExcelMethod", new object[] { JsonConvert.SerializeObject(quickKeys), "WORD" });
            Assert.True(exported.Success, exported.Message);

            // the Excel the export started (or found) is the running one, as the user sees it
            ExcelInterop.Application excel = FENDALIO.ExcelWrappers.Application.BindToRunningApplication().GetUnsafeApplication();
            try
            {
                var sheet = (ExcelInterop.Worksheet)excel.ActiveSheet;
                Func<int, int, ExcelInterop.Range> cell = (row, column) => (ExcelInterop.Range)sheet.Cells[row, column];
                // Headings sit in row 4, bold through column 5, with one row per QuickKey from row
                // 5. The columns are name, key, category, application and description. The
                // application column shows the Word caption for "NativeWord" and the ObleVia
                // caption for "Linking".
                Assert.Equal(ResourceStrings.View_QuickKeys_In_Excel_AppType_Word_QuickKeyApplication_caption, sheet.Name);
                Assert.Equal(ResourceStrings.View_QuickKeys_In_Excel_ToolName, cell(4, 1).Value2);
                Assert.True((bool)cell(4, 5).Font.Bold);
                Assert.Equal(new object[] { "Subscript", "Ctrl+=", "Font", ResourceStrings.View_QuickKeys_In_Excel_AppType_Word_caption, "Subscripts the selection" },
                    Enumerable.Range(1, 5).Select(c => cell(5, c).Value2).ToArray());
                Assert.Equal(new object[] { "Update Selection", "Ctrl+Alt+Shift+U", "Linking", ResourceStrings.View_QuickKeys_In_Excel_ObleVia, "Updates the selected links" },
                    Enumerable.Range(1, 5).Select(c => cell(6, c).Value2).ToArray());
                // Column 1 is 34 wide, the sheet holds one shape, panes are frozen below row 4 and
                // an autofilter is on.
                Assert.Equal(34.0, Convert.ToDouble(((ExcelInterop.Range)sheet.Columns[1]).ColumnWidth));
                Assert.Equal(1, sheet.Shapes.Count);
                Assert.True(excel.ActiveWindow.FreezePanes);
                Assert.Equal(4, excel.ActiveWindow.SplitRow);
                Assert.True(sheet.AutoFilterMode);
            }
            finally
            {
                if (!excelRanBefore)
                {
                    excel.Quit();
                }
            }
        }
}
}
