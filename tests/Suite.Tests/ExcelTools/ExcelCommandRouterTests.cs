using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FENDALIO.Excel;
using FENDALIO.ExcelWrappers;
using FENDALIO.InputHandling;
using FENDALIO.IPC.ServiceModel;
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using MITEZA.ExcelFormattingApi;
using MITEZA.ScenariosApi;
using Microsoft.Practices.ServiceLocation;
using Suite.Tests.Settings;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using Xunit;
using Application = FENDALIO.ExcelWrappers.Application;

namespace Suite.Tests.ExcelTools
{
    // Command ids reach the Excel tools through the Excel command router as ExcelApi.Startup joins
    // it: initialized once on the host's application, the UI add-in connected beside it.
    [Collection("Settings")]
    public partial class ExcelCommandRouterTests
    {
        // the UI add-in's side of the bridge, as the tools call it
        private class UiAddIn : ISNLOfficeExcel
        {
            /// <summary>
            /// Names are kept in call order. The host is shared, so tests clear the list before
            /// using it.
            /// </summary>
            public readonly List<string> Actions = new List<string>();
            public void InvokeAction(string action, string parametersJson) { Actions.Add(action); }
            public void RefreshActiveCells() { Actions.Add("RefreshActiveCells"); }
            public void RefreshSheet() { Actions.Add("RefreshSheet"); }
            public void RefreshWorkbook() { Actions.Add("RefreshWorkbook"); }
            public object AutomationAddIn { get { return null; } }
            public void InvokeAsyncAction(string action, string closeIpcEventName) { Actions.Add(action); }
            public object GetSetting(string key) { return null; }
            public void SetSessionStoreItemValue(string storageFolderName, string storageItemId, string value) { }
            public void RefreshActiveCells2(string eventName) { Actions.Add("RefreshActiveCells2"); }
            public bool IsUiWindowOpen(string uiAction, bool includeHibernatedWindow) { return false; }
            public void CloseUiWindow(string uiAction) { }
            public void FocusOnTraceUi() { }
            /// <summary>
            /// View actions are recorded as "uiAction:actionName".
            /// </summary>
            public void InvokeViewAction(string uiAction, string actionName, string actionParametersJson) { Actions.Add(uiAction + ":" + actionName); }
            public object OfficeApiSettings() { return null; }
            public void UpdateHostVisibility(string actionaName, bool visibility, string metaData) { }
        }

        // the keyboard hook hands each key-down to the QuickKey router
        private class QuickKeys : ExcelQuickKeyRouter
        {
            public bool Press(Keys keys)
            {
                // The modifier flags travel in the same value as the key code.
                var e = new KeyEventArgsFENDALIO((IntPtr)(int)keys, IntPtr.Zero);
                CheckIfQuickKey(this, e);
                // EatKey is true when the router took the key as a QuickKey.
                return e.EatKey;
            }
        }

        private class Host
        {
            public readonly Microsoft.Office.Interop.Excel.ApplicationClass Excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
            public readonly UiAddIn AddIn = new UiAddIn();
            public readonly Application App;
            public readonly Worksheet Sheet;

            public Host()
            {
                SettingsHost.Start();
                // the user has ticked "do not show again" on the no-undo warning
                CoreSettings.Instance.IsUndoWarningDisabled = true;
                // The stub is registered as the UI add-in before the router is initialized on this
                // application.
                Excel.COMAddInsObject.Add("WELRINIX.Clients.Office.Excel.ExcelAddIn", Guid.NewGuid().ToString("B"), "UI add-in").Object = AddIn;
                App = Application.CreateWrapper(Excel);
                using (var books = App.Workbooks)
                using (var book = books.AddNewBook())
                {
                    // The sheet wrapper is kept after the book wrappers are disposed; tests use it
                    // for the life of the process.
                    Sheet = book.ActiveSheet;
                }
                ExcelCommandRouter.Instance.Initialize(App);
                // what ExcelApi.InvokeService answers from, set up as Startup does
                ScenarioManagerPool.Instance.Initialize(App);
                // The repository type is internal, so Initialize is called by reflection. The
                // argument count and order must match its parameters, or Invoke throws.
                Repository.GetMethod("Initialize").Invoke(RepositoryInstance, new object[] { App, ExcelQuickKeyAutomationActionMap.Instance, null, null, null, null, new ExcelFormattingAdapter(App) });
            }
        }

        // ExcelApi.InvokeService hands each call to its (internal) service repository (ExcelApi itself has
        // WPF-typed fields, which Mono cannot always load)
        private static readonly Type Repository = typeof(ExcelCommandRouter).Assembly.GetType("FENDALIO.Excel.ExcelApiServiceRepository");
        /// <summary>
        /// The repository's single Instance is read once and reused for every call.
        /// </summary>
        private static readonly object RepositoryInstance = Repository.GetProperty("Instance").GetValue(null);

        private static ApiResponse InvokeService(string serviceName, string action, object[] parameters)
        {
            // An exception inside the service comes out wrapped in a TargetInvocationException.
            return (ApiResponse)Repository.GetMethod("Invoke").Invoke(RepositoryInstance, new object[] { serviceName, action, parameters });
        }

        // the router is built once per process, on the first application it is given
        private static readonly Lazy<Host> Office = new Lazy<Host>(() => new Host());

        /// <summary>
        /// A null token removes the stored access token, leaving the user signed out. The provider
        /// is handed to CoreSettings again, so the router reads the new state.
        /// </summary>
        private static SecurityProvider SignIn(string token)
        {
            var provider = ServiceLocator.Current.GetInstance<SecurityProvider>();
            if (token == null)
            {
                provider.SecuritySessionFolder.RemoveStoreItemValue(CommonConstants.SecurityAccessTokenName);
            }
            else
            {
                provider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, token);
            }
            CoreSettings.Instance.SecurityProvider = provider;
            return provider;
        }

        /// <summary>
        /// This reads the zoom of whichever window is active now.
        /// </summary>
        private static double Zoom(Host host)
        {
            using (var window = host.App.GetActiveWindow())
            {
                return window.Zoom;
            }
        }

        [Fact]
        public void NativeExcelCommandsRunAsOfficesBuiltInCommands()
        {
            Host host = Office.Value;
            SignIn("token-" + Guid.NewGuid().ToString("N"));

            // Commands route both by constant and by plain id string.
            Assert.True(ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.NativeExcelBold));
            Assert.True(ExcelCommandRouter.Instance.RouteCommand("NativeExcelItalics"));

            // Only the last two entries are compared, because earlier tests on the shared host may
            // have run other commands.
            Assert.Equal(new[] { "Bold", "Italic" }, host.Excel.CommandBarsObject.ExecutedMso.GetRange(host.Excel.CommandBarsObject.ExecutedMso.Count - 2, 2));
        }

        [Fact]
        public void DataCommandsAreHandedToTheUiAddIn()
        {
            Host host = Office.Value;
            SignIn("token-" + Guid.NewGuid().ToString("N"));
            host.AddIn.Actions.Clear();

            ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.RefreshSelection);
            ExcelCommandRouter.Instance.RouteCommand("RefreshWorkBook");
            ExcelCommandRouter.Instance.RouteCommand("LaunchDataWizard");
            ExcelCommandRouter.Instance.RouteCommand("IdentifierLookup");

            // Each command id maps to one UI action name, recorded in call order.
            Assert.Equal(new[] { "refreshDataSelectedCells", "refreshDataAllSheets", "screener", "identifierLookup" }, host.AddIn.Actions);
        }

        [Fact]
        public void ADefaultQuickKeyRunsItsCommandOnTheSheet()
        {
            Host host = Office.Value;
            SignIn("token-" + Guid.NewGuid().ToString("N"));
            double zoom = Zoom(host);

            // the default binding of IncreaseZoom is Ctrl+Alt+=
            Assert.True(new QuickKeys().Press(Keys.Control | Keys.Alt | Keys.Oemplus));

            // A larger zoom shows that the key ran its command, not just that it was eaten.
            Assert.True(Zoom(host) > zoom);
        }

        [Fact]
        public void SignedOutACommandAsksTheUiAddInToSignInAndRunsAfterIt()
        {
            Host host = Office.Value;
            SecurityProvider provider = SignIn(null);
            host.AddIn.Actions.Clear();
            double zoom = Zoom(host);

            // The router accepts the command while signed out and holds it until sign-in.
            Assert.True(ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.IncreaseZoom));
            Assert.Equal(new[] { "login" }, host.AddIn.Actions);
            // The zoom is unchanged, so the held command has not run yet.
            Assert.Equal(zoom, Zoom(host));

            // The token is stored directly, as a completed sign-in would leave it.
            provider.SecuritySessionFolder.SetStoreItemValue(CommonConstants.SecurityAccessTokenName, "token-" + Guid.NewGuid().ToString("N"));
            // Resuming runs the held command.
            ExcelCommandRouter.Instance.ResumeCommandExecution();
            Assert.True(Zoom(host) > zoom);
        }

        [Fact]
        public void TheMultiStepUndoAndRedoTakeBackAndRepeatAToolsZoom()
        {
            Host host = Office.Value;
            SignIn("token-" + Guid.NewGuid().ToString("N"));
            // The undo and redo QuickKeys are remapped to the multi-step framework; finally maps
            // them back for the other tests.
            ExcelCommandRouter.Instance.RemapNativeUndoRedoQKsToMultiStepFramework();
            try
            {
                double zoom = Zoom(host);
                ExcelCommandRouter.Instance.RouteCommand(ExcelCommandIds.IncreaseZoom);
                double zoomedIn = Zoom(host);

                ExcelCommandRouter.Instance.RouteCommand("ExcelMultiStepUndo");
                Assert.Equal(zoom, Zoom(host));
                ExcelCommandRouter.Instance.RouteCommand("ExcelMultiStepRedo");
                Assert.Equal(zoomedIn, Zoom(host));
            }
            finally
            {
                ExcelCommandRouter.Instance.RemapMultiStepFrameworkQKToNativeUndoRedo();
            }
        }

        [Fact]
        public void TheUiAddInsServiceCallsReachTheSettingsTheFormattingAdapterAndTheScenarioManager()
        {
            Host host = Office.Value;
            // C3 is selected as the target of ApplyFontColor below.
            using (var c3 = host.Sheet.GetRange("C3"))
            {
                c3.Select();
            }

            var valid = InvokeService("CoreSettings", "ValidateCustomNumberFormatString", new object[] { "0.0%;[Red]-0.0%" });
            var invalid = InvokeService("CoreSettings", "ValidateCustomNumberFormatString", new object[] { "0.0 kg" });
            // ResultJson is JSON text, so a boolean comes back as "true" or "false".
            Assert.Equal("true", valid.ResultJson);
            Assert.Equal("false", invalid.ResultJson);

            // red as an OLE colour
            Assert.True(InvokeService("ExcelFormattingAdapter", "ApplyFontColor", new object[] { 0x0000FF }).Success);
            using (var c3 = host.Sheet.GetRange("C3"))
            using (var font = c3.Font)
            {
                // An OLE colour is ordered BGR, so OLE 0x0000FF reads back as RGB 0xFF0000.
                Assert.Equal(0xFF0000, font.Color.ToArgb() & 0xFFFFFF);
            }

            // ResultCom carries the adapter object itself, not JSON.
            Assert.IsType<ScenarioAdapter>(InvokeService("ScenarioManager", "GetScenarioManagerAdapter", null).ResultCom);
        }
    }
}
