using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Clients.Office.Excel.Resources;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using FunctionModel = WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.FunctionModel;
using CommandBarButton = Microsoft.Office.Core.CommandBarButton;
using CommandBarPopup = Microsoft.Office.Core.CommandBarPopup;
using COMAddIn = Microsoft.Office.Core.COMAddIn;
using COMAddIns = Microsoft.Office.Core.COMAddIns;
using LanguageSettings = Microsoft.Office.Core.LanguageSettings;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Clients.Office.Excel.Modeling;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("298FBD2E-7CB3-4B75-963C-6DD0727039CD")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelModel))]
    [ComSourceInterfaces(typeof(IExcelModelActionEvents), typeof(IExcelModelFunctionEvents))]
    public class ExcelModel : OfficeModel, IExcelModel
    {
        private const string errorSummaryActionName = "errorSummary";

        public event SubmitExecutableRequestsDelegate SubmitExecutableRequests;

        public event TriggerFunctionRefreshDelegate TriggerFunctionRefresh;

        public event TriggerScanQueryFunctionsDelegate TriggerScanQueryFunctions;

        public event TriggerGetAuditArgumentsDelegate TriggerGetAuditArguments;

        public event TriggerEstimateFunctionConversionCostDelegate TriggerEstimateFunctionConversionCost;

        public event TriggerFunctionConversionDelegate TriggerFunctionConversion;

        private const string PropertyWelrinixTemplateId = "WELRINIXTemplateId";
        private const string PropertyWelrinixStrictRefresh = "WELRINIXStrictRefresh";

        private readonly Dictionary<string, CommandBarPopup> commandBars;
        private readonly Dictionary<string, CommandBarButton> commandBarButtons;
        private readonly Dictionary<string, string> commandBarButtonActionMap;
        private readonly Dictionary<string, OfficeScope> commandBarButtonRefreshMap;

        public Microsoft.Office.Interop.Excel.Application Excel { get; private set; }

        public ExcelModel()
        {
            commandBars = new Dictionary<string, CommandBarPopup>();
            commandBarButtons = new Dictionary<string, CommandBarButton>();
            commandBarButtonActionMap = new Dictionary<string, string>();
            commandBarButtonRefreshMap = new Dictionary<string, OfficeScope>();
        }

        [Dependency]
        public FunctionModel FunctionModel { get; set; }

        ProductQuery.Functions.IFunctionModel IExcelModel.FunctionModel { get { return FunctionModel; } }

        [Dependency]
        public IFunctionPromptProvider PromptProvider
        {
            get;
            set;
        }

        [Dependency]
        public IOfficeDocumentService OfficeDocumentService
        {
            get;
            set;
        }

        protected override void StartInternal(object application)
        {
            Excel = (Microsoft.Office.Interop.Excel.Application)application;
            // The window handle is captured from the Excel application so later focus and host
            // lookups have a fallback when no active window can be read.
            Handle = (IntPtr)Excel.Hwnd;
            ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            OfficeVersion = Excel.Version;
            // Strips the leading "Microsoft " from the application name, so "Microsoft Excel"
            // becomes "Excel"; a name shorter than that prefix would throw here.
            OfficeAppName = Excel.Name.Remove(0, "Microsoft ".Length);

            // Application, handle and version fields are set before the base start runs so the
            // base class can use them.
            base.StartInternal(application);

            // The function model is initialized last, after the base start has completed, and
            // receives both the raw application and this model.
            FunctionModel.Initialize(application, this);
        }

        protected override Microsoft.Office.Core.CommandBarControls CommandBarControls
        {
            get
            {
                return Excel.CommandBars.ActiveMenuBar.Controls;
            }
        }

        protected override bool IsRibbonVisible
        {
            get { return true; }
        }

        /// <summary>
        /// A tag mapped to an action takes precedence; a tag present in both maps never triggers a
        /// refresh. Tags in neither map are ignored.
        /// </summary>
        private void CommandBarButtonClicked(CommandBarButton ctrl, ref bool cancel)
        {
            if (commandBarButtonActionMap.TryGetValue(ctrl.Tag, out string action))
            {
                Task task;
                TryInvokeActionByName(action, null, out task);
                return;
            }

            if (commandBarButtonRefreshMap.TryGetValue(ctrl.Tag, out OfficeScope scope))
            {
                RefreshFunctions(scope);
            }
        }

        protected override string GetBadIEVersionMessage()
        {
            return UserInterface.UnsupportedBrowserErrorCaption;
        }

        public override void DisposeManaged()
        {
            // A failure in base disposal is logged without rethrowing so the function model below
            // is still disposed.
            try
            {
                base.DisposeManaged();
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
            }

            ((RemoteObject)FunctionModel).Dispose();
        }

        public override string OfficeLocaleName
        {
            get
            {
                LanguageSettings settings = Excel.LanguageSettings;
                // Reads the UI language ID and turns it into a culture name, for example 1033
                // gives "en-US"; an unknown ID makes GetCultureInfo throw.
                int languageId = settings[(MsoAppLanguageID)MsoAppLanguageID.msoLanguageIDUI];
                CultureInfo cultureInfo = CultureInfo.GetCultureInfo(languageId);
                return cultureInfo.Name;
            }
        }

        public override string OfficeTemplateId
        {
            get
            {
                // No active workbook or no matching property yields null, which Convert.ToString
                // turns into an empty string.
                var templateIdVal = GetWorkbookPropertyByName(Excel.ActiveWorkbook, PropertyWelrinixTemplateId);
                return Convert.ToString(templateIdVal, CultureInfo.InvariantCulture);
            }
        }

        public override bool IsOfficeToolsRunning
        {
            get
            {
                // Any failure while probing the COM add-in collection is treated as "not running"
                // and returns false.
                try
                {
                    string id = "MITEZA.ExcelShell";
                    COMAddIns addIns = null;
                    COMAddIn addin = null;

                    try
                    {
                        addIns = Excel.COMAddIns;

                        object key = id;
                        addin = addIns.Item(ref key);

                        return addin == null ? false : addin.Connect;
                    }
                    finally
                    {
                        if (addIns != null)
                        {
                            Marshal.ReleaseComObject(addIns);
                        }

                        if (addin != null)
                        {
                            Marshal.ReleaseComObject(addin);
                        }
                    }
                }
                catch (Exception)
                {
                    // ignore failure
                }

                return false;
            }
        }

        public void FocusOnTraceUi()
        {
            // The work runs on a background task, and each step that touches Excel or the hosts is
            // marshalled back to the main thread through the dispatcher.
            System.Action focusAction = () =>
            {
                Logger.Writer.WriteInfoMessage("Acquiring active window handle");
                var hwndActiveWindow = IntPtr.Zero;

                mainThreadDispatcher.InvokeOnThread(() =>
                {
                    hwndActiveWindow = GetActiveWindowHandle();
                });

                Logger.Writer.WriteInfoMessage("Acquired active window handle");


                var dispatcher = this.mainThreadDispatcher;

                Logger.Writer.WriteInfoMessage("Invoking on dispatcher");
                dispatcher.InvokeOnThread(() =>
                {
                    var sidebarFunctionId = "WELRINIX.Sidebar";
                    var sidebarTracePrecedentActionName = "launchTracePrecedentsUi";
                    var sidebarTraceDependentActionName = "launchTraceDependentsUi";

                    Logger.Writer.WriteInfoMessage("Acquiring host");
                    IBrowserHost host;

                    // The host is looked up for the sidebar function in the window that was active
                    // when the action began.
                    host = GetHost(sidebarFunctionId, hwndActiveWindow.ToInt32());

                    if (host != null)
                    {
                        // A host is skipped only when it both hides on close and is hibernating;
                        // any other live host is eligible for focus.
                        if (host.HideOnClose == false || host.IsHibernating == false)
                        {
                            Logger.Writer.WriteInfoMessage("Host found");
                            try
                            {
                                // Focus is given only when the sidebar is already showing one of
                                // the two trace views; any other sidebar action is left untouched.
                                if (host.ActionName == sidebarTracePrecedentActionName
                                || host.ActionName == sidebarTraceDependentActionName)
                                {
                                    Logger.Writer.WriteInfoMessage("focusing on running host");
                                    host.SetFocus();
                                    Logger.Writer.WriteInfoMessage("Returning");
                                    return;
                                }
                            }
                            catch (RemotingException re)
                            {
                                re.HandleException(false, false);
                            }
                        }
                    }
                });
            };

            // Attached to the parent task and bound to the model's cancellation token, so
            // cancellation stops a focus request that has not yet started.
            Task.Factory.StartNew(() =>
            {
                focusAction();
            }, CancellationToken, TaskCreationOptions.AttachedToParent, TaskScheduler.Default);
        }

        /// <summary>
        /// If the native call fails with a COM error, the Excel main window handle is used instead.
        /// </summary>
        protected override IntPtr GetActiveWindowHandle()
        {
            try
            {
                return GetActiveWindow();
            }
            catch (COMException)
            {
                // ignore
            }

            return Handle;
        }
        #region [Process Tool Events]

        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", Justification = "Unmanaged windows API call.")]
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetActiveWindow();

        #endregion

        #region [Misc Methods]

        private bool OfficeStrictRefreshScopeEnabled
        {
            get
            {
                // The workbook property is stored as text; a missing, empty or non-boolean value
                // counts as false, so only "true" in any letter case enables it.
                var strictRefreshEnabledString = Convert.ToString(GetWorkbookPropertyByName(Excel.ActiveWorkbook, PropertyWelrinixStrictRefresh), CultureInfo.InvariantCulture);
                if (string.IsNullOrEmpty(strictRefreshEnabledString))
                {
                    return false;
                }

                bool isStrictRefreshEnabled;
                if (!bool.TryParse(strictRefreshEnabledString, out isStrictRefreshEnabled))
                {
                    return false;
                }
                return isStrictRefreshEnabled;
            }
        }

        private object GetWorkbookPropertyByName(Workbook wb, string propertyName)
        {
            try
            {
                if (wb == null)
                {
                    return null;
                }

                DocumentProperties props = wb.CustomDocumentProperties;
                foreach (DocumentProperty prop in props)
                {
                    // Property names are compared without regard to case, and the first match
                    // wins.
                    if (string.Equals(propertyName, prop.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return prop.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
            }

            return null;
        }

        private void EnsureContiguousOpenKeys()
        {
            try
            {
                // Each add-in's name is read inside its own try, so one add-in that cannot be read
                // does not stop the loop.
                foreach (AddIn addIn in Excel.AddIns)
                {
                    string name = string.Empty;
                    try
                    {
                        name = addIn.FullName;

                        if (string.IsNullOrEmpty(name))
                        {
                            continue;
                        }
                    }
                    catch (Exception)
                    {
                        // Cannot get AddIn name, skip it.
                    }
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(false, true);
            }
        }

        #endregion

        /// <summary>
        /// varContext must be an object array of at least four items: suppressAlerts, changeView,
        /// data and committed, with bools at indexes 0, 1 and 3; any other shape throws and is
        /// rethrown below.
        /// </summary>
        public void TriggerSubmitExecutableRequests(object varContext)
        {
            try
            {
                using (var doneEvent = new ManualResetEvent(false))
                {
                    object[] context = (object[])varContext;
                    bool suppressAlerts = (bool)context[0];
                    bool changeView = (bool)context[1];
                    object data = context[2];
                    bool committed = (bool)context[3];
                    bool hasAccessToken = false;

                    // Suppressing alerts forces the token request even when data requests are
                    // currently turned off.
                    var allowDataRequests = suppressAlerts || FunctionModel.AllowDataRequests;

                    if (allowDataRequests)
                    {
                        InvokeOnMainThread(() =>
                        {
                            InvokeWithAccessToken(br =>
                            {
                                // doneEvent is set from a continuation, so the wait below ends
                                // even when acquiring the token fails.
                                hasAccessToken = br;
                            }, true).ContinueWith(t => doneEvent.Set(), CancellationToken, TaskContinuationOptions.None, TaskScheduler.Default).HandleExceptions();
                        });
                    }
                    else
                    {
                        // With data requests off, no token is fetched and the submit goes ahead as
                        // though one were held.
                        hasAccessToken = true;
                        doneEvent.Set();
                    }

                    // The wait pumps messages, because the token request is queued on the main
                    // thread and a plain blocking wait on that thread would deadlock.
                    CommonUtilities.WaitWithMessagePump(doneEvent, CancellationToken);

                    SubmitExecutableRequests(hasAccessToken, suppressAlerts, changeView, data, committed);
                }
            }
            catch (Exception ex)
            {
                ex.HandleException(true);
                throw;
            }
        }

        public void RefreshFunctions2(OfficeScope scope, bool isCommitted = false)
        {
            InvokeOnMainThread(() =>
            {
                try
                {
                    // The user-level setting wins; the workbook property is read only when the
                    // user setting is off.
                    bool isStrictRefreshEnabled = MetadataManager.GetObject<bool>(MetadataType.User, "EnableStrictRefreshScope");
                    if (!isStrictRefreshEnabled)
                    {
                        isStrictRefreshEnabled = OfficeStrictRefreshScopeEnabled;
                    }

                    // Cell selection changes are suspended only for the duration of the refresh
                    // and its completion notice.
                    using (OfficeDocumentService.SuspendCellSelections())
                    {
                        var data = TriggerFunctionRefresh(isStrictRefreshEnabled, scope, isCommitted);

                        // Refresh data is passed on only in strict mode; otherwise null is sent.
                        FunctionModel.NotifyFunctionRefreshComplete(true, false, isStrictRefreshEnabled ? data : null, isCommitted);
                    }
                }
                catch (Exception ex)
                {
                    ex.HandleException(false);
                }
            });
        }

        public void RefreshFunctions(OfficeScope scope)
        {
            RefreshFunctions2(scope);            
        }

        public void RefreshFunctions3(OfficeScope scope, bool committed, string eventName)
        {
            RefreshFunctions2(scope, committed);
            // The IPC event is raised after RefreshFunctions2 returns, which may be before the
            // queued refresh has finished.
            this.TriggerIPCEvent(eventName);
        }

        public int EstimateConvertFunctionCost(FunctionConversionMode mode, object scope)
        {
            // Stays 0 when the estimate throws, so callers cannot tell a failure apart from zero
            // cost.
            int estimatedCost = 0;

            InvokeOnMainThread(() =>
            {
                try
                {
                    estimatedCost = TriggerEstimateFunctionConversionCost(mode, scope);
                }
                catch (Exception ex)
                {
                    ex.HandleException(false);
                }
            });

            return estimatedCost;
        }

        public bool ConvertFunctions(FunctionConversionMode mode, object scope)
        {
            bool convertedFunctions = false;

            InvokeOnMainThread(() =>
            {
                try
                {
                    convertedFunctions = TriggerFunctionConversion(mode, scope);

                    // Completion is announced only when something was converted.
                    if (convertedFunctions)
                    {
                        FunctionModel.NotifyFunctionRefreshComplete(true, false, null, false);
                    }
                }
                catch (Exception ex)
                {
                    ex.HandleException(false);
                }
            });

            return convertedFunctions;
        }

        public void ScanQueryFunctions(Action<object[]> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            // The catch wraps only exceptions that surface synchronously from InvokeOnMainThread;
            // whether errors thrown by the callback reach it depends on how that call dispatches.
            try
            {
                InvokeOnMainThread(() =>
                {
                    var data = TriggerScanQueryFunctions();

                    callback(data);
                });
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Scan failed.", ex);
            }
        }

        public void GetAuditArguments(object site, Action<object[]> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            InvokeOnMainThread(() =>
            {
                object[] auditArgs = TriggerGetAuditArguments(site);

                callback(auditArgs);
            });
        }

        public void PromptErrorSummary()
        {
            InvokeActionByName(errorSummaryActionName);
        }

        public void EnableAutoSizeColumns()
        {
            FunctionModel.EnableAutoSizeColumns();
        }

        public string GetFunctionDescriptorsJson()
        {
            return FunctionModel.Descriptors.ToJson();
        }

        public object OfficeApiSettings()
        {
            SettingsApiModel api = new SettingsApiModel(this);

            return api.ToJson();
        }

        void IExcelModel.SecuritySynchronizationComplete()
        {
            this.SecuritySynchronizationComplete();
        }

        bool IExcelModel.InvokeActionAsync2(string actionName, string data)
        {
            return base.InvokeActionAsync2(actionName, data);
        }

        bool IExcelModel.InvokeActionAsync3(string actionName, string data, string title)
        {
            return base.InvokeActionAsync3(actionName, data, title);
        }

        object IExcelModel.GetSetting(string name)
        {
            return base.GetSetting(name);
        }

        void IExcelModel.SetSessionStoreItemValue(string name, string key, string value)
        {
            base.SetSessionStoreItemValue(name, key, value);
        }

        bool IExcelModel.IsUiWindowOpen(string functionId, bool bringToFrontIfNotMinimized)
        {
            return base.IsUiWindowOpen(functionId, bringToFrontIfNotMinimized);
        }

        void IExcelModel.InvokeViewAction(string functionId, string actionName, string actionArgument)
        {
            base.InvokeViewAction(functionId, actionName, actionArgument);
        }
    }
}
