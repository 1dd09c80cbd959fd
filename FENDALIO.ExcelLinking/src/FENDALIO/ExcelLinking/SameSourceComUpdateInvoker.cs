using FENDALIO.Collections;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using FENDALIO.ComWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Utilities;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.NamedRange;
using WELRINIX.Clients.Office.Common;
using MITEZA.Automators;
using MITEZA.Localization;
using MITEZA.Settings;
using MITEZA.UiOfficeComBridge;
using MITEZA.Utilities;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;

namespace FENDALIO.ExcelLinking
{
    using ExcelWrappers;
    using Settings;

    /// <summary>
    /// Updates all links that come from one source file through background COM automation,
    /// recalculating the linked ranges first when the source workbook is open and not set to manual
    /// calculation.
    /// </summary>
    public class SameSourceComUpdateInvoker: UpdateInvoker
    {
        #region Data

        private readonly string _fullFileName;
        private readonly string _effectiveFullFileName;
        private BackgroundComAutomationState _pushedState;
        /// <summary>
        /// Static, so FileName reports the file of the most recent PreExecuteTasks across all
        /// instances.
        /// </summary>
        private static string _filename = string.Empty;

        #endregion Data


        #region Properties

        public static string FileName
        {
            get
            {
                return _filename;
            }
        }

        #endregion Properties


        #region Constructors

        public SameSourceComUpdateInvoker(ILinkCollection linksToUpdate, string fullFileName):
            base(linksToUpdate)
        {
            _fullFileName = fullFileName;
        
            // Use the filename of the native source in all links, if any is availible, instead of the _fullFileName.
            // In this way, we will always be able to locate the workbook again in this presentation's workbook cache.
            _effectiveFullFileName = PresentationUtils.GetEffectiveFullFilename(_fullFileName);
       }

        #endregion Constructors


        #region Methods

        protected override void PreExecuteTasks()
        {
            base.PreExecuteTasks();

            // A state is pushed only for files that exist locally or are cloud paths;
            // PostExecuteTasks pops it only when it was pushed.
            if (File.Exists(_effectiveFullFileName) || CloudFileHelper.IsCloudPath(_effectiveFullFileName))
            {
                //Push non-shared cache to store references to workbook instances.
                //Attempting to re-access them leads to weird COM issues, with workbook counters getting out of whack.
                _pushedState = new BackgroundComAutomationState(BackGroundExcelComAutomator.GetFromContext(), _effectiveFullFileName);
            }

            // Checked before GetOrOpenFile, because that call may open the file and the check must
            // reflect the user's state.
            var isSourceFileOpen = OfficeAutomator.IsFileOpen(_effectiveFullFileName);
            _filename = _effectiveFullFileName;

            // Turn off UpdatePlugin handling to avoid triggering UpdatePlugin from source which is opened in the edit session of PowerPoint.
            if (CloudFileHelper.IsCloudPath(_effectiveFullFileName) && !isSourceFileOpen)
            {
                BackGroundExcelComAutomator.GetFromContext().DisablePluginForUpdate();
            }

            Workbook srcWorkbook = BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(_effectiveFullFileName);
            if (isSourceFileOpen)
            {
                using (var app = srcWorkbook.Application)
                {
                    // Recalculation is skipped when the application uses manual calculation.
                    if ((int)app.Calculation != (int)OfficeWrapperEnums.ExcelCalculation.xlCalculationManual)
                    {
                        app.Activate();
                        srcWorkbook.Activate();

                        TriggerExcelCalculationForLinkedObjects(app, srcWorkbook);
                    }
                }
            }
        }

        protected override void PostExecuteTasks()
        {
            try
            {
                base.PostExecuteTasks();
                // Uses the original file name here, while PreExecuteTasks opened the effective
                // one.
                NamedRangeTimeStampCache.Instance.UpdateTimeStamps(BackGroundExcelComAutomator.GetFromContext().GetOrOpenFile(_fullFileName));
            }
            finally
            {
                // Pop the non-shared cache. Now we can access old workbooks again from the accumulated cache.
                if (_pushedState != null)
                {
                    _pushedState.Dispose();
                    _pushedState = null;
                }
            }
        }

        private void ClearWorkbookFromCache()
        {
            // Remove possible new cache entries for this workbook - i.e. it was opened new to do update,
            // but shall be closed again.
            var automator = AutomationContextProvider.Instance.GetActive().Automator as BackGroundExcelComAutomator;
            if (automator == null)
                return;
            automator.RemoveCachedFileObjectEx(_effectiveFullFileName);
        }

        /// <summary>
        /// There are times when we need to force calculation of the files so that we don't get the #VALUE error.
        /// This is a known issue when AutoCalculate is turned off.
        /// Previously the method also issued ccalculae if the file was closed, but due to a performance issues it was removed.
        /// </summary>
        private void TriggerExcelCalculationForLinkedObjects(Application application, Workbook wb)
        {
            // Groups links by sheet, then groups the Excel-sourced links of each sheet by address,
            // so each distinct address is fetched once. A sheet with no Excel-sourced links gets
            // an empty list and is skipped.
            var linksGroupBySheet = from link in Links.Cast<ILinkDestination>()
                                    group link by new { link.LinkInfo.Sheet } into g
                                    select new
                                    {
                                        g.Key.Sheet,
                                        Ranges = (from l in g where l.LinkInfo.SourceType == SourceType.Excel group l by l.LinkInfo.Address into rg select rg).ToList()
                                    };

            // Calculation is switched off and the selection kept while the ranges are walked; Pop
            // restores both in the finally block.
            var excelSettings = new ExcelState(wb);
            excelSettings.Calculation = ExcelState.ExcelCalculationStatus.Off;
            excelSettings.MaintainSelection = true;
            var disposableObjects = new List<Range>();

            try
            {
                //push the current calculation status and turn off everything that may cause issues while looping through the destination containers
                GlobalSettings.Instance.EnableEventHandling();
                excelSettings.Push();

                foreach (var sheetGroup in linksGroupBySheet)
                {
                    Range sheetRange = null;

                    foreach (var linkGroup in sheetGroup.Ranges)
                    {
                        Range rangeGroup = null;
                        using (Worksheets sheets = wb.Worksheets)
                        using (Worksheet ws = sheets[sheetGroup.Sheet])
                        {
                            // Prefix quotes on the sheet name must be non-breaking.
                            // For Global tables sheet, the quote at the end of the sheet name prefixed by a "'" breaks resulting in poor formula syntax, and thus excel not being able to refresh.

                            string rangeAddress = $"'{sheetGroup.Sheet.Replace("'", "''")}'!{linkGroup.Key}";
                            // The first address starts the union; each further one is combined
                            // with it. Every intermediate range is kept for disposal in the
                            // finally block.
                            if (sheetRange == null)
                            {
                                rangeGroup = ws.GetRange(rangeAddress);
                                sheetRange = rangeGroup;
                                disposableObjects.Add(rangeGroup);
                            }
                            else
                            {
                                Range tempSheetRange = ws.GetRange(rangeAddress);
                                rangeGroup = Range.Union(sheetRange, tempSheetRange);
                                sheetRange = rangeGroup;
                                disposableObjects.Add(tempSheetRange);
                                disposableObjects.Add(rangeGroup);
                            }
                        }
                    }
                    if (sheetRange != null)
                    {
                        using (Worksheet ws = sheetRange.Worksheet)
                        {
                            // Function to trigger calculation off a single group of CONTIGOUS range on the sheet defined in sheetGroup
                            sheetRange.Select();
                            // The sheet and range are activated before Calculate and the cell
                            // refresh, which act on the active cells.
                            ws.Activate();
                            sheetRange.Activate();
                            sheetRange.Calculate();

                            ComBridgeRefreshActiveCells(application);
                            sheetRange.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed recalculation does not stop the
                // update.
                Logger.Default.Error(ex);
            }
            finally
            {
                excelSettings.Pop();
                DisposableListManager.DisposeAndClear(disposableObjects);
                GlobalSettings.Instance.DisableEventHandling();
            }
        }
        /// <summary>
        /// Asks the bridge to refresh the active cells and waits on a uniquely named event while
        /// keeping the message pump running. Alerts are turned off for the refresh and restored
        /// afterwards, but not when an exception occurs.
        /// </summary>
        private void ComBridgeRefreshActiveCells(Application application)
        {
            try
            {
                using (var comBridge = new ExcelUiComBridge(application))
                {
                    var originalState = application.DisplayAlerts;
                    application.DisplayAlerts = false;
                    //setup the wait for the notification
                    var hEvent = Guid.NewGuid().ToString();
                    using (var waitHandle = new EventWaitHandle(false, EventResetMode.AutoReset, hEvent))
                    {
                        comBridge.RefreshActiveCells2(hEvent);
                        //wait here, but keep message pump working
                        var cancellationTokenSource = new CancellationTokenSource();
                        CommonUtilities.WaitWithMessagePump(waitHandle, cancellationTokenSource.Token);
                    }

                    application.DisplayAlerts = originalState;
                }
            }
            catch (Exception ex)
            {
                Logger.Default.Error("Error during refresh:" + ex);
            }
        }

        #endregion Methods
    }
}
