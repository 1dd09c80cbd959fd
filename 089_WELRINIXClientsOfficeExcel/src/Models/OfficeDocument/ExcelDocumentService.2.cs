using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Practices.Prism.PubSubEvents;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.OnlineStorage;
using WELRINIX.Clients.Office.Common.OnlineStorage.Anonymous;
using WELRINIX.Clients.Office.Common.ProgressReporting;
using WELRINIX.Clients.Office.Common.ProgressReporting.Prompts;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Definitions.OfficeDocument;
using WELRINIX.Clients.Office.Excel.Models.Common;
using WELRINIX.Clients.Office.Excel.Models.Export;
using WELRINIX.Services.Common.Client.Functions.Models;
using WELRINIX.Services.Common.Client.Json;
using WELRINIX.Services.Common.Client.Profiles.OnlineStorage.Models;
using WELRINIX.Services.Common.Client.Security;
using WELRINIX.Services.Common.Client.Sites;
using WELRINIX.Services.Common.Data.Functions.Models;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    public partial class ExcelDocumentService : RemoteObject, IOfficeDocumentService, IOfficeDocumentExportService
    {
        #region Constants

        /// <summary>
        /// This is the debounce delay in milliseconds for writing the selection to the office state
        /// folder.
        /// </summary>
        private const int CellSelectionLatency = 100;

        #endregion

        #region Fields

        private readonly ReferenceCountingProvider<OfficeModel> officeModelProvider;

        private readonly OnlineStorageClientService onlineStorageClientService;

        #region Excel

        private Microsoft.Office.Interop.Excel.Application application;

        /// <summary>
        ///     Gets a reference to the Excel <see cref="Microsoft.Office.Interop.Excel.Application" />.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Application Excel { get { return ExcelModel == null ? null : ExcelModel.Excel; } }

        /// <summary>
        ///     Gets the <see cref="ExcelModel" /> held by the office model provider.
        /// </summary>
        internal ExcelModel ExcelModel { get { return (ExcelModel)officeModelProvider.Peek(); } }

        #endregion

        #region Cell selection

        private bool cellSelectionEnabled;

        /// <summary>
        ///     Timer used to prevent event spamming in selection events.
        /// </summary>
        private Timer cellSelectionTimer;

        private OfficeSelection selection;

        /// <summary>
        ///     Nested integer that represent how many consumers requested to suspend cell selections.
        /// <br />
        ///     Cell selections will be processed only when all consumer agrees to resume cell selections, i.e. suspendCellSelectionCount is 0.
        /// </summary>
        private int suspendCellSelectionCount;

        private bool trackActiveCell;

        /// <summary>
        ///     Gets a value determining whether or not selection events should be processed or not.
        /// </summary>
        private bool IsCellSelectionSuspended { get { return suspendCellSelectionCount > 0; } }

        #endregion

        #region TrackedBorders

        private object trackedEdgeBottomBorderColor;

        private object trackedEdgeBottomBorderLineStyle;

        private object trackedEdgeBottomBorderWeight;

        private object trackedEdgeLeftBorderColor;

        private object trackedEdgeLeftBorderLineStyle;

        private object trackedEdgeLeftBorderWeight;

        private object trackedEdgeRightBorderColor;

        private object trackedEdgeRightBorderLineStyle;

        private object trackedEdgeRightBorderWeight;

        private object trackedEdgeTopBorderColor;

        private object trackedEdgeTopBorderLineStyle;

        private object trackedEdgeTopBorderWeight;

        #endregion
        #endregion

        #region Constructors

        public ExcelDocumentService(ReferenceCountingProvider<OfficeModel> officeModelProvider,
            OnlineStorageClientService onlineStorageClientService) : base(true)
        {
            this.officeModelProvider = officeModelProvider;
            this.onlineStorageClientService = onlineStorageClientService;
        }

        #endregion

        #region Properties

        public IOfficeDocumentCell ActiveCell
        {
            get
            {
                try
                {
                    var excel = ExcelModel.Excel;
                    return new ExcelDocumentCell(excel.ActiveCell);
                }
                catch (Exception ex) { ex.HandleException(); throw; }
            }
        }

        public IOfficeApplication Application
        {
            get
            {
                try
                {
                    var excel = ExcelModel.Excel;
                    return new ExcelApplication(excel);
                }
                catch (Exception ex) { ex.HandleException(); throw; }
            }
        }

        public bool EditModeEnabled
        {
            get
            {
                try
                {
                    object missing = Type.Missing;
                    // This returns false when the control cannot be found. Otherwise edit mode is
                    // reported whenever the control is disabled.
                    var cell = Excel.CommandBars["Worksheet Menu Bar"].FindControl(1, 18, Missing.Value, Missing.Value, true) as CommandBarControl;
                    return cell == null ? false : !cell.Enabled;
                }
                catch (Exception ex) { ex.HandleException(); throw; }
            }
        }

        public Microsoft.Office.Interop.Excel.Range SelectedRange { get; private set; }

        public Microsoft.Office.Interop.Excel.Range TrackedActiveCell { get; private set; }

        #endregion

        #region Methods

        public void AutoSizeColumns()
        {
            try { ExcelModel.EnableAutoSizeColumns(); }
            catch (Exception ex) { ex.HandleException(); throw; }

        }

        public bool ConvertFunctions(ConvertFunctionOptions options)
        {
            Exception realException = null;
            var results = false;

            // The work runs on Excel's main thread. Any exception is stored there and rethrown on
            // the calling thread after the invoke returns.
            ExcelModel.InvokeOnMainThread(() =>
            {
                try
                {
                    object calculationScopeOverrideValue;
                    FunctionConversionMode mode;
                    ResolveConvertOptions(options, out calculationScopeOverrideValue, out mode);

                    results = ExcelModel.ConvertFunctions(mode, calculationScopeOverrideValue);
                }
                catch (Exception ex) { realException = ex; ex.HandleException(); }
            });

            if (realException != null)
                throw realException;

            return results;
        }

        /// <summary>
        ///     Creates an update context.
        /// </summary>
        public IOfficeDocumentUpdateContext CreateUpdateContext()
        {
            try
            {
                return ExcelDocumentUpdateContext.CreateUpdateContext(this);
            }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        /// <summary>
        /// Every sheet named __snloffice is removed, and the method always returns true.
        /// </summary>
        public bool DeleteWorkbookCache()
        {
            if (ExcelModel.Excel.Sheets != null)
            {
                foreach (var sheet in ExcelModel.Excel.Sheets)
                {
                    var worksheet = sheet as Microsoft.Office.Interop.Excel.Worksheet;
                    if (worksheet != null && worksheet.Name.Equals("__snloffice"))
                    {
                        // A very hidden sheet is first made merely hidden before it is deleted.
                        if (worksheet.Visible == XlSheetVisibility.xlSheetVeryHidden)
                            worksheet.Visible = XlSheetVisibility.xlSheetHidden;
                        worksheet.Delete();
                    }
                }
            }

            return true;
        }

        public override void DisposeManaged()
        {
            // Cell selection mode is turned off before the base disposal runs.
            EnableCellSelectionMode(false, false, false);

            base.DisposeManaged();
        }

        public override void DisposeUnmanaged()
        {
            // The held Excel range is a COM object and is released explicitly, not left to the
            // garbage collector.
            if (SelectedRange != null)
            {
                CommonUtilities.SafeReleaseComObject(SelectedRange);
                SelectedRange = null;
            }

            base.DisposeUnmanaged();
        }

        public int EstimateConvertFunctionsCost(ConvertFunctionOptions options)
        {
            Exception realException = null;
            var cost = 0;

            ExcelModel.InvokeOnMainThread(() =>
            {
                try
                {
                    object calculationScopeOverrideValue;
                    FunctionConversionMode mode;
                    ResolveConvertOptions(options, out calculationScopeOverrideValue, out mode);

                    cost = ExcelModel.EstimateConvertFunctionCost(mode, calculationScopeOverrideValue);
                }
                catch (Exception ex) { realException = ex; ex.HandleException(); }
            });

            if (realException != null)
                throw realException;

            return cost;
        }

        public IOfficeDocumentExportResults ExportData(ExportDataItems dataItems)
        {
            try
            {
                IOfficeDocumentExportResults results = null;
                Exception exception = null;

                // The export runs against whichever sheet is active when the main-thread delegate
                // executes.
                ExcelModel.InvokeOnMainThread(() =>
                {
                    try
                    {
                        var excel = ExcelModel.Excel;
                        var sheet = excel.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;

                        results = ExcelDocumentExportUtilities.ExportData(sheet, dataItems);
                    }
                    catch (Exception ex) { exception = ex; }
                });

                if (exception != null)
                    throw exception;

                return results;
            }
            catch (Exception ex) { ex.HandleException(true); throw; }
        }

        public bool ExportDataRangeHasValues(ExportDataItems dataItems)
        {
            try
            {
                bool results = false;
                Exception exception = null;

                ExcelModel.InvokeOnMainThread(() =>
                {
                    try
                    {
                        var excel = ExcelModel.Excel;
                        var sheet = excel.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                        var worksheetFunction = excel.WorksheetFunction;

                        results = ExcelDocumentExportUtilities.ExportDataRangeHasValues(sheet, worksheetFunction, dataItems);
                    }
                    catch (Exception ex) { exception = ex; }
                });

                if (exception != null)
                    throw exception;

                return results;
            }
            catch (Exception ex) { ex.HandleException(true); throw; }
        }

        public AuditDataFunctionRequestDescriptor GetAuditDataFunctionRequestDescriptor(string siteAddress)
        {
            AuditDataFunctionRequestDescriptor descriptor = new AuditDataFunctionRequestDescriptor();
            Exception errorException = null;

            // The first element of the audit arguments is the function dispatch id, and the rest
            // are its parameters. For example, [7, "a", "b"] gives FunctionDispId 7 and Parameters
            // ["a", "b"]. When the arguments are null, an empty descriptor is returned.
            ExcelModel.GetAuditArguments(SelectedRange, auditDataArguments =>
            {
                try
                {
                    if (auditDataArguments == null)
                        return;

                    var parameters = new object[auditDataArguments.Length - 1];
                    Array.Copy(auditDataArguments, 1, parameters, 0, auditDataArguments.Length - 1);

                    descriptor.Parameters = parameters;
                    descriptor.FunctionDispId = (int)auditDataArguments[0];
                }
                catch(Exception ex)
                {
                    errorException = ex;
                    ex.HandleException();
                }
                
            });

            // An exception captured inside the callback is rethrown here so that the caller sees
            // it.
            if (errorException != null)
                throw errorException;

            return descriptor;
        }

        public IOfficeDocumentQueries GetDocumentQueries()
        {
            try
            {
                IOfficeDocumentQueries queries = null;

                // The queries object is assigned inside the callback. If the callback does not
                // run, null is returned.
                ExcelModel.ScanQueryFunctions(scanResults =>
                {
                    var excel = Excel;
                    var productQueryServiceClientFactory = ExcelModel.ProductQueryServiceClientFactory;
                    var activeWorkbook = excel.ActiveWorkbook;
                    queries = new ExcelDocumentQueries(officeModelProvider, productQueryServiceClientFactory, onlineStorageClientService,
                                                              activeWorkbook.FullName, scanResults);
                });

                return queries;
            }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        public IOfficeDocumentEmbeddedQueryProvider GetEmbeddedQueryProvider()
        {
            try
            {
                var excel = Excel;
                var wb = excel.ActiveWorkbook;
                return new ExcelDocumentEmbeddedQueryProvider(officeModelProvider, wb.FullName);
            }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        /// <summary>
        ///     Changes the selected cell in Excel.
        /// </summary>
        /// <param name="cellAddress"></param>
        public void GoToCell(string cellAddress)
        {
            try
            {
                Exception exception = null;

                ExcelModel.InvokeOnMainThread(() =>
                {
                    try
                    {
                        var worksheet = Excel.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                        var range = worksheet.Range[cellAddress];
                        range.Select();
                        range.EnsureVisible();
                        
                    }
                    catch (Exception ex) { exception = ex; }
                });

                if ( exception != null )
                    throw exception;

            }
            catch (Exception ex) { ex.HandleException(); }
        }

        public void InsertButton(ButtonOptions buttonOptions)
        {
            try
            {
                // The method returns without action when there is no application, no active
                // worksheet or no active cell.
                if (Excel == null)
                    return;

                var worksheet = Excel.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                var activeCell = Excel.ActiveCell;
                if (worksheet == null || activeCell == null)
                    return;

                Microsoft.Office.Interop.Excel.Buttons optButtons = worksheet.Buttons(Missing.Value);
                // The button is anchored at the top-left corner of the active cell and starts at
                // the minimum size.
                Microsoft.Office.Interop.Excel.Button optButton = optButtons.Add(activeCell.Left, activeCell.Top, buttonOptions.MinimumWidth, buttonOptions.MinimumHeight);
                optButton.OnAction = buttonOptions.OnAction;
                optButton.Text = buttonOptions.Text;

                // AutoSize is turned on only to measure the natural size of the text, then turned
                // off so the size can be set explicitly. Each dimension is raised back to its
                // minimum if needed. For example, if auto-size gives a width of 40 and
                // MinimumWidth is 60, the width ends up at 60.
                if (buttonOptions.AutoSize == true)
                {
                    optButton.AutoSize = true;
                    int currentWidth = (int)optButton.Width;
                    int currentHeight = (int)optButton.Height;
                    optButton.AutoSize = false;
                    if (currentWidth < buttonOptions.MinimumWidth)
                        optButton.Width = buttonOptions.MinimumWidth;
                    if (currentHeight < buttonOptions.MinimumHeight)
                        optButton.Height = buttonOptions.MinimumHeight;
                }
            }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        public IOfficeDocumentExportResults MergeResults(IEnumerable<IOfficeDocumentExportResults> resultsEnum, bool joinRanges = false)
        {
            try
            {
                var excelExportResultsEnum = new List<ExcelDocumentExportResults>();
                foreach ( var results in resultsEnum )
                {
                    var excelExportResults = results as ExcelDocumentExportResults;
                    if ( excelExportResults != null )
                        excelExportResultsEnum.Add( excelExportResults );
                }
                var mergedResults = new ExcelDocumentExportResults( excelExportResultsEnum, joinRanges );
                return mergedResults;
            }
            catch ( Exception ex ) { ex.HandleException(); throw; }
        }

        public void RefreshFunctions(OfficeScope scope)
        {
            try { ExcelModel.RefreshFunctions(scope); }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        public void RefreshFunctionsCommitted(OfficeScope scope)
        {
            // This refresh passes true to RefreshFunctions2 as the committed flag.
            try { ExcelModel.RefreshFunctions2(scope, true); }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        public void SetVisible(string cellAddress, bool visible)
        {
            try
            {
                Exception exception = null;

                ExcelModel.InvokeOnMainThread(() =>
                {
                    try
                    {
                        var excel = ExcelModel.Excel;
                        var worksheet = excel.ActiveSheet as Microsoft.Office.Interop.Excel.Worksheet;
                        var range = worksheet.Range[cellAddress];

                        // Unhiding walks each row and each column of the range individually. For
                        // B2:C4, rows 2 to 4 and columns 2 to 3 are unhidden.
                        if (visible)
                        {
                            int rowIndexMin = range.Row;
                            int rowIndexMax = range.Row + (range.Rows.Count - 1);

                            int columnIndexMin = range.Column;
                            int columnIndexMax = range.Column + range.Columns.Count - 1;

                            var rowIndexLength = (rowIndexMax - rowIndexMin);
                            var columnIndexLength = (columnIndexMax - columnIndexMin);

                            for (int rowIndex = 0; rowIndex <= rowIndexLength; rowIndex++)
                                worksheet.Rows[(rowIndexMin + rowIndex).ToString()].Hidden = false;
                            for (int columnIndex = 0; columnIndex <= columnIndexLength; columnIndex++)
                                worksheet.Columns[(columnIndexMin + columnIndex).ToString()].Hidden = false;
                        }
                        else
                        {
                            range.EntireColumn.Hidden = true;
                            range.EntireRow.Hidden = true;
                        }
                    }
                    catch (Exception ex) { exception = ex; }
                });

                if ( exception != null )
                    throw exception;
            }
            catch (Exception ex) { ex.HandleException(); }
        }

        /// <summary>
        /// The returned object must be disposed to release its suspension. Nesting is allowed
        /// because suspensions are counted.
        /// </summary>
        public IDisposable SuspendCellSelections()
        {
            try { return new SuspendCellSelectionDisposable(this); }
            catch (Exception ex) { ex.HandleException(); throw; }
        }

        private void InnerResumeCellSelectionCount()
        {
            suspendCellSelectionCount--;
        }

        private void InnerSuspendCellSelectionCount()
        {
            suspendCellSelectionCount++;
        }

        /// <summary>
        /// The timer is switched off first so each burst of selection changes produces at most one
        /// write. A write is skipped while any suspension is active.
        /// </summary>
        private void OnSelectionChangedTick(object sender, EventArgs e)
        {
            cellSelectionTimer.Enabled = false;
            if (selection != null && !IsCellSelectionSuspended)
                ExcelModel.OfficeStateFolder["selection"] = selection.ToJson(indented: true, includeReadOnlyProperties: false);
        }

        private void OnSheetActivate(object sheet)
        {
            SetSelectedSite(Excel.ActiveCell);
        }

        private void OnSheetSelectionChange(object sender, Microsoft.Office.Interop.Excel.Range range)
        {
            SetSelectedSite(range);
        }

        private void OnWorkbookOpen(Microsoft.Office.Interop.Excel.Workbook Wb)
        {
            SetSelectedSite(Excel.ActiveCell);
        }

        private OfficeSelection SetSelectedSite(Microsoft.Office.Interop.Excel.Range range)
        {
            // A null range leaves the current selection and SelectedRange unchanged.
            if (range == null)
                return null;

            selection = new OfficeSelection();
            // CountLarge is used because Count is an int and can overflow on very large
            // selections, such as whole columns.
            selection.Count = (long)range.CountLarge;
            selection.RowCount = range.Rows.Count;
            selection.ColumnCount = range.Columns.Count;

            // The four addresses are the same range in each mix of relative and absolute rows and
            // columns. For B2, they are B2, $B$2, $B2 and B$2.
            selection.Site = range.get_AddressLocal(false, false, XlReferenceStyle.xlA1, true, Missing.Value);
            selection.SiteAbsolute = range.get_AddressLocal(true, true, XlReferenceStyle.xlA1, true, Missing.Value);
            selection.SiteColumnAbsolute = range.get_AddressLocal(false, true, XlReferenceStyle.xlA1, true, Missing.Value);
            selection.SiteRowAbsolute = range.get_AddressLocal(true, false, XlReferenceStyle.xlA1, true, Missing.Value);

            // Formula and Value are captured only for a single-cell selection. A multi-cell range
            // would return an array and could be large.
            selection.Formula = selection.Count == 1 ? range.Formula as string : null;
            selection.Value = selection.Count == 1 ? range.Value : null;


            SelectedRange = range;

            // The first selection is written at once. After that, writes are deferred by
            // CellSelectionLatency ms, so rapid selection changes collapse into one write from
            // OnSelectionChangedTick. Each change re-arms the timer, and only the latest selection
            // is written.
            if (ExcelModel.OfficeStateFolder["selection"] == null)
                ExcelModel.OfficeStateFolder["selection"] = selection.ToJson(indented: true, includeReadOnlyProperties: false);
            else
                if (cellSelectionTimer != null)
                {
                    cellSelectionTimer.Interval = CellSelectionLatency;
                    cellSelectionTimer.Enabled = true;
                }

            return selection;
        }

        #endregion

        #region Classes

        /// <summary>
        /// Each instance adds one nested suspension for its lifetime. Selections resume only when
        /// every instance has been disposed.
        /// </summary>
        private class SuspendCellSelectionDisposable : IDisposable
        {
            #region Fields

            private bool disposed;

            private ExcelDocumentService service;

            #endregion

            #region Constructors

            public SuspendCellSelectionDisposable(ExcelDocumentService service)
            {
                this.service = service;
                this.service.InnerSuspendCellSelectionCount();
            }

            ~SuspendCellSelectionDisposable()
            {
                Dispose(false);
            }

            #endregion

            #region Methods

            public void Dispose()
            {
                Dispose(true);
            }

            /// <summary>
            /// The disposed flag ensures the suspension count is decremented exactly once, whether
            /// through Dispose or the finalizer. If Dispose is never called, the finalizer still
            /// resumes the count, but only when the object is collected.
            /// </summary>
            private void Dispose(bool disposing)
            {
                if (disposed)
                    return;

                service.InnerResumeCellSelectionCount();
                if (disposing)
                    GC.SuppressFinalize(this);

                disposed = true;
            }

            #endregion
        }

        #endregion
    }
}
