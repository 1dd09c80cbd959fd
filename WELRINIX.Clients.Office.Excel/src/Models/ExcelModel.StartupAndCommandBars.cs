/*
 * Connects the model to a running Excel instance and builds its legacy menus. StartInternal takes
 * the Application it is given and records its window handle, versions and app name before the base
 * start runs; the FunctionModel is initialized after that with the same application, and
 * DisposeManaged releases the base first and the FunctionModel last. InitializeCommandBars turns
 * descriptors into popups and buttons and records each button's tag in maps that point to either
 * an action id or a refresh scope. The explicit ISNLOfficeExcel members forward refresh and action
 * requests to the shared refresh and invoke methods, each with a fixed scope or argument set.
 */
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
    public partial class ExcelModel : OfficeModel, IExcelModel
    {
        private const string errorSummaryActionName = "errorSummary";

        private const string PropertyWelrinixTemplateId = "WELRINIXTemplateId";
        private const string PropertyWelrinixStrictRefresh = "WELRINIXStrictRefresh";

        /// <summary>
        /// Keyed by descriptor id; InitializeCommandBars checks this map so that a descriptor
        /// already built is not added to the menu bar a second time.
        /// </summary>
        private readonly Dictionary<string, CommandBarPopup> commandBars;
        /// <summary>
        /// Keyed by control tag, so a later control with the same tag replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, CommandBarButton> commandBarButtons;
        /// <summary>
        /// Tag-to-action map; a control with an ActionId is entered only here and never in the
        /// refresh map.
        /// </summary>
        private readonly Dictionary<string, string> commandBarButtonActionMap;
        private readonly Dictionary<string, OfficeScope> commandBarButtonRefreshMap;

        public Microsoft.Office.Interop.Excel.Application Excel { get; private set; }

        private ExcelRefreshPerformanceLogger refreshPerformanceLogger;

        private const string logExcelRefreshPerformanceCommand = "models/excel/logRefreshPerformance";
        private const string _excelProcess = "EXCEL";

        private readonly object addinLock;
        private Queue<KeyValuePair<string, OfficeSelection>> auditSelectionsQueue;
        private XlCalculation calcModeBeforeSave;
        private bool isWorkBookSaveInProgress;
        private WELRINIX.Clients.Office.Common.Models.Formatting.AllowedFormats _customAllowedFormats;
        private bool? EvaluateAddinsAtLogin;
        private WELRINIX.Clients.Office.Common.Models.ProgressIndicator.IProgressIndicator RefreshProgressIndicator;

        /// <summary>
        /// Finds the add-in of the given name (its file name, with or without extension); with
        /// releaseOthers the add-ins passed over are released.
        /// </summary>
        private static bool TryGetExcelAddin(AddIns addins, string addinTitle, out AddIn addin, bool releaseOthers)
        {
            // The out parameter must be assigned on every path, including when the collection is
            // empty.
            addin = null;
            foreach (AddIn candidate in addins)
            {
                // Only the first match is kept because of the addin == null test; for example,
                // with addinTitle "Tools", a candidate named "Tools.xlam" matches through its name
                // without extension. Any later matches fall through to the release branch.
                if (addin == null && (string.Equals(candidate.Name, addinTitle, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(System.IO.Path.GetFileNameWithoutExtension(candidate.Name), addinTitle, StringComparison.OrdinalIgnoreCase)))
                {
                    addin = candidate;
                }
                else if (releaseOthers)
                {
                    // With releaseOthers set, every candidate that is not returned is released
                    // here, and the caller owns only the returned add-in.
                    CommonUtilities.SafeReleaseComObject(candidate);
                }
            }
            return addin != null;
        }

        /// <summary>
        /// The logger is created on the first read and the same instance is returned afterwards.
        /// </summary>
        public IExcelRefreshPerformanceLogger RefreshPerformanceLogger => refreshPerformanceLogger ?? (refreshPerformanceLogger = new ExcelRefreshPerformanceLogger(this));

        [Dependency]
        public FunctionModel FunctionModel { get; set; }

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
            // The cast throws if the application object is not an Excel Application.
            Excel = (Microsoft.Office.Interop.Excel.Application)application;
            Handle = (IntPtr)Excel.Hwnd;
            ClientVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            OfficeVersion = Excel.Version;
            // The first ten characters are removed, so a Name of "Microsoft Excel" becomes
            // "Excel"; Remove throws if the name is shorter than that prefix.
            OfficeAppName = Excel.Name.Remove(0, "Microsoft ".Length);

            // Handle and the version and name properties are all set before the base start runs.
            base.StartInternal(application);

            FunctionModel.Initialize(application, this);
        }

        public override void DisposeManaged()
        {
            // A failure in the base disposal is handled and not rethrown, so FunctionModel.Dispose
            // below still runs.
            try
            {
                base.DisposeManaged();
            }
            catch (Exception ex)
            {
                ex.HandleException(false, false);
            }

            FunctionModel.Dispose();
        }

        #region [Process Tool Events]

        /// <summary>
        /// Win32 call that returns the active window attached to the calling thread's message
        /// queue.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2001:AvoidCallingProblematicMethods", Justification = "Unmanaged windows API call.")]
        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern IntPtr GetActiveWindow();

        #endregion

        #region [Misc Methods]

        /// <summary>
        /// Puts the legacy menus on the active menu bar: a popup per enabled command bar and a
        /// button per enabled control, whose tag leads CommandBarButtonClicked to its action or
        /// refresh scope.
        /// </summary>
        protected override void InitializeCommandBars(IList<WELRINIX.Clients.Office.Common.Models.CommandBar.CommandBarDescriptor> commandBarDescriptors)
        {
            foreach (var descriptor in commandBarDescriptors)
            {
                // Disabled descriptors are skipped, and so are ids already in commandBars, so
                // calling this again adds no duplicate popups.
                if (!descriptor.Enabled || commandBars.ContainsKey(descriptor.Id))
                {
                    continue;
                }

                // The final argument makes the control temporary, so Office drops it when the
                // application closes.
                var popup = (CommandBarPopup)CommandBarControls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, Type.Missing, true);
                popup.Caption = descriptor.Caption;
                popup.Tag = descriptor.Tag;
                popup.Visible = descriptor.Visible;
                commandBars.Add(descriptor.Id, popup);

                // A descriptor whose Controls is null gets an empty popup.
                foreach (var control in descriptor.Controls ?? new WELRINIX.Clients.Office.Common.Models.CommandBar.CommandBarControlDescriptor[0])
                {
                    if (!control.Enabled)
                    {
                        continue;
                    }

                    var button = (CommandBarButton)popup.Controls.Add(MsoControlType.msoControlButton, Type.Missing, Type.Missing, Type.Missing, true);
                    button.Caption = control.Caption;
                    button.Tag = control.Tag;
                    button.Visible = control.Visible;
                    // ActionId wins over RefreshScope; a control with neither still gets a button
                    // and a click handler but no map entry.
                    if (!string.IsNullOrEmpty(control.ActionId))
                    {
                        commandBarButtonActionMap[control.Tag] = control.ActionId;
                    }
                    else if (!string.IsNullOrEmpty(control.RefreshScope))
                    {
                        // The scope name is parsed without regard to case, so "selection" yields
                        // OfficeScope.Selection; a name that matches no member makes Enum.Parse
                        // throw.
                        commandBarButtonRefreshMap[control.Tag] = (OfficeScope)Enum.Parse(typeof(OfficeScope), control.RefreshScope, true);
                    }
                    button.Click += CommandBarButtonClicked;
                    commandBarButtons[control.Tag] = button;
                }
            }
        }

        #endregion

        void IExcelModel.SecuritySynchronizationComplete()
        {
            this.SecuritySynchronizationComplete();
        }

        /// <summary>
        /// Active cells refresh with the Selection scope, the sheet with Current, and the workbook
        /// with All.
        /// </summary>
        void FENDALIO.Interfaces.ISNLOfficeExcel.RefreshActiveCells()
        {
            this.RefreshFunctions(OfficeScope.Selection);
        }

        /// <summary>
        /// The event name is passed through, together with a false flag, to the three-argument
        /// refresh.
        /// </summary>
        void FENDALIO.Interfaces.ISNLOfficeExcel.RefreshActiveCells2(string eventName)
        {
            this.RefreshFunctions3(OfficeScope.Selection, false, eventName);
        }

        void FENDALIO.Interfaces.ISNLOfficeExcel.RefreshSheet()
        {
            this.RefreshFunctions(OfficeScope.Current);
        }

        void FENDALIO.Interfaces.ISNLOfficeExcel.RefreshWorkbook()
        {
            this.RefreshFunctions(OfficeScope.All);
        }

        /// <summary>
        /// The worksheet functions' automation add-in as Excel has it loaded; null when it is not.
        /// </summary>
        object FENDALIO.Interfaces.ISNLOfficeExcel.AutomationAddIn
        {
            get
            {
                // The ProgId is compared without regard to case, and the Object of the first
                // matching COM add-in is returned.
                foreach (COMAddIn addIn in this.Excel.COMAddIns)
                {
                    if (string.Equals(addIn.ProgId, "WELRINIX.Clients.Office.Excel.Functions", StringComparison.OrdinalIgnoreCase))
                    {
                        return addIn.Object;
                    }
                }
                return null;
            }
        }

        void FENDALIO.Interfaces.ISNLOfficeExcel.InvokeAsyncAction(string action, string closeIpcEventName)
        {
            this.InvokeActionAsync2(action, closeIpcEventName);
        }

        /// <summary>
        /// The second argument is passed as null, and the parameters JSON goes in the third
        /// position.
        /// </summary>
        void FENDALIO.Interfaces.ISNLOfficeExcel.InvokeAction(string action, string parametersJson)
        {
            this.InvokeActionAsync3(action, null, parametersJson);
        }

    }
}
