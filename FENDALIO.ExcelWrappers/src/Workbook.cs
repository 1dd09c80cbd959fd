/*
 * Wraps an Excel interop workbook so callers reach its sheets, names, styles, colours, saving and
 * closing through disposable wrappers. Instances come from CreateWrapper, which reuses a pooled
 * wrapper when WrapperPoolsManager returns one and otherwise constructs a new one; Initialize
 * resets the per-instance state on reuse. Each property that returns another wrapper builds a
 * fresh one that the caller must dispose, as this class's own code does with using. Close
 * notifications pass from the interop BeforeClose event through WorkbookCloseEventHandler to
 * BeforeCloseEvent subscribers. UnlinkPictures records and clears picture formulas in
 * _picturesLinkData, and LinkPictures restores them later, so the two must run in that order on
 * the same wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.Logging;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.IO;
using System.IO;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;

namespace FENDALIO.ExcelWrappers
{
    public partial class Workbook : ComWrapper<Microsoft.Office.Interop.Excel.Workbook>, IFile
    {
        /// <summary>
        /// Handlers receive cancel by reference so they can set it to true and ask Excel to keep
        /// the workbook open.
        /// </summary>
        public delegate void BeforeCloseDelegate(ref bool cancel);
        public event BeforeCloseDelegate BeforeCloseEvent;
        /// <summary>
        /// Guards ActivateWorkbookCloseEventListener so the interop BeforeClose event is subscribed
        /// at most once per wrapper lifetime.
        /// </summary>
        private bool _runWorkbookCloseEventListener;
        /// <summary>
        /// Lazy cache for IsSystemWorkbook; null means not yet computed, and Initialize clears it
        /// so a reused wrapper recomputes it for its new workbook.
        /// </summary>
        private bool? _isSystemWorkbook;

        /// <summary>
        /// Prefers a pooled wrapper, re-initialised with the given workbook, over a new allocation;
        /// the optional flag subscribes to the close event before the wrapper is returned, so no
        /// close can be missed between creation and subscription.
        /// </summary>
        public static Workbook CreateWrapper(Microsoft.Office.Interop.Excel.Workbook wrappedObject, bool runWorkbookCloseEventListener = false)
        {
            Workbook wrapper = WrapperPoolsManager.GetWrapper(typeof(Workbook)) as Workbook;
            if(wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Workbook(wrappedObject);
            }

            if(runWorkbookCloseEventListener)
            {
                wrapper.ActivateWorkbookCloseEventListener();
            }
            return wrapper;
        }

        /// <summary>
        /// Runs when a wrapper is prepared for reuse; every field that belongs to one workbook is
        /// reset so nothing leaks from the previous one: subscribers, the system-workbook cache,
        /// recorded picture data and the listener flag.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            CloseOnDispose = false;
            BeforeCloseEvent = null;
            _isSystemWorkbook = null;
            _picturesLinkData = null;
            _runWorkbookCloseEventListener = false;
        }

        /// <summary>
        /// Private so that construction goes through CreateWrapper and its pool lookup.
        /// </summary>
        private Workbook(Microsoft.Office.Interop.Excel.Workbook workbook) : base(workbook)
        {
        }
        /// <summary>
        /// Passes the workbook through
        /// ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount before wrapping
        /// it, so both wrappers point at the same workbook and each can be disposed on its own; the
        /// clone does not inherit the close listener.
        /// </summary>
        public Workbook Clone()
        {
            return CreateWrapper((Microsoft.Office.Interop.Excel.Workbook)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject), false);
        }
        /// <summary>
        /// Hands out the raw interop object; anything done with it bypasses this wrapper's
        /// handling.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Workbook GetUnsafeWorkbook()
        {
            return this.WrappedObject;
        }
        public Styles Styles
        {
            get
            {
                return Styles.CreateWrapper(WrappedObject.Styles);
            }
        }
        public Worksheet ActiveSheet
        {
            get
            {
                return Worksheet.CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)WrappedObject.ActiveSheet);
            }
        }
        public Application Application
        {
            get
            {
                return Application.CreateWrapper(WrappedObject.Application);
            }
        }
        /// <summary>
        /// Initialize sets this to false for every fresh or reused wrapper.
        /// </summary>
        public bool CloseOnDispose { get; set; }
        public bool Excel8CompatibilityMode
        {
            get
            {
                return WrappedObject.Excel8CompatibilityMode;
            }
        }
        public bool MultiUserEditing
        {
            get
            {
                return WrappedObject.MultiUserEditing;
            }
        }
        public bool ProtectStructure
        {
            get
            {
                return WrappedObject.ProtectStructure;
            }
        }
        public string Name
        {
            get
            {
                return WrappedObject.Name;
            }
        }

        // Use this method when passing a workbook name in a formula to prevent ExcelErr_BadReference errors
        public string EscapedName
        {
            // Doubles each apostrophe, as quoted names in formulas require; for example Q1's
            // Data.xlsx becomes Q1''s Data.xlsx.
            get
            {
                return WrappedObject.Name.Replace("'", "''");
            }
        }
        public string Path
        {
            get
            {
                return WrappedObject.Path;
            }
        }
        public string FullName
        {
            get
            {
                return WrappedObject.FullName;
            }
        }

        /// <summary>
        /// Stops at the first worksheet with at least one scenario. Each worksheet and its
        /// Scenarios wrapper is disposed even on that early return, and a workbook with no
        /// worksheets yields false.
        /// </summary>
        public bool HasScenarios
        {
            get
            {
                using (Worksheets sheets = Worksheets)
                {
                    foreach (var worksheet in sheets)
                    {
                        using (worksheet)
                        using (Scenarios scenarios = worksheet.Scenarios)
                        {
                            if (scenarios.Count > 0)
                                return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Each access creates a new wrapper over the interop collection, so callers own it and
        /// should dispose it, as HasScenarios does.
        /// </summary>
        public Worksheets Worksheets
        {
            get
            {
                return Worksheets.CreateWrapper(WrappedObject.Worksheets);
            }
        }

        /// <summary>
        /// Built through Chartsheets.GetChartsheets(this), while GetChartsheets() below wraps the
        /// interop Charts collection directly.
        /// </summary>
        public Chartsheets Chartsheets
        {
            get
            {
                return Chartsheets.GetChartsheets(this);
            }
        }
        public Names Names
        {
            get
            {
                return ExcelWrappers.Names.CreateWrapper(WrappedObject.Names);
            }
        }

        /// <summary>
        /// The setter lets callers mark the workbook clean or dirty without saving it.
        /// </summary>
        public bool Saved
        {
            get { return WrappedObject.Saved; }
            set { WrappedObject.Saved = value; }
        }

        public bool HasPassword
        {
            get
            {
                return WrappedObject.HasPassword;
            }
        }

        public bool AreWindowsProtected
        {
            get { return WrappedObject.ProtectWindows; }
        }
        /// <summary>
        /// Casts the interop numeric format straight to the wrapper enum, so the enum values must
        /// match the interop ones.
        /// </summary>
        public OfficeWrapperEnums.ExcelFileFormat FileFormat
        {
            get
            {
                return (OfficeWrapperEnums.ExcelFileFormat)WrappedObject.FileFormat;
            }
        }

        public OfficeWrapperEnums.ExcelDisplayDrawingObjects DisplayDrawingObjects
        {
            get
            {
                return (OfficeWrapperEnums.ExcelDisplayDrawingObjects)WrappedObject.DisplayDrawingObjects;
            }
            set
            {
                WrappedObject.DisplayDrawingObjects = (Microsoft.Office.Interop.Excel.XlDisplayDrawingObjects)value;
            }
        }
        public bool IsStructureProtected
        {
            get
            {
                return WrappedObject.ProtectStructure;
            }
        }

        /// <summary>
        /// Computed once through IsSystemWorkbookImpl and then served from _isSystemWorkbook until
        /// Initialize clears it.
        /// </summary>
        public bool IsSystemWorkbook
        {
            get
            {
                if (!_isSystemWorkbook.HasValue)
                {
                    _isSystemWorkbook = IsSystemWorkbookImpl();
                }
                return _isSystemWorkbook.Value;
            }
        }

        /// <summary>
        /// A workbook that has no wrapped object, or has never been saved (empty Path), counts as
        /// valid; otherwise only the workbook extensions pass, so a workbook opened from book.xlt
        /// returns false.
        /// </summary>
        public bool IsValidFileType
        {
            get
            {
                if (this.WrappedObject != null)
                {
                    if (!string.IsNullOrEmpty(this.Path))
                    {
                        if (!IsExcelWorkbookFile(this.FullName))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Extensions are stored upper-case because the lookups below upper-case the file's
        /// extension before Contains, which makes the match case-insensitive.
        /// </summary>
        private static List<string> s_excelWorkbookExtensions = new List<string> { ".XLSX", ".XLS", ".XLSM" };
        private static List<string> s_excelTemplateExtensions = new List<string> { ".XLT", ".XLTX" };

        /// <summary>
        /// Example: report.xlsm gives .XLSM and returns true; report.xlsb or a name with no
        /// extension returns false. A null name makes GetExtension return null, ToUpper throws, and
        /// the error is logged and false returned.
        /// </summary>
        public static bool IsExcelWorkbookFile(string fileName)
        {
            try
            {
                string extension = System.IO.Path.GetExtension(fileName);
                return s_excelWorkbookExtensions.Contains(extension.ToUpper());
            }
            catch (Exception error)
            {
                Logger.Default.Error(error);
                return false;
            }
        }

        /// <summary>
        /// Same extension check as IsExcelWorkbookFile, but against the template list, so .xlt and
        /// .xltx match and .xltm does not.
        /// </summary>
        public static bool IsExcelTemplateFile(string fileName)
        {
            try
            {
                string extension = System.IO.Path.GetExtension(fileName);
                return s_excelTemplateExtensions.Contains(extension.ToUpper());
            }
            catch (Exception error)
            {
                Logger.Default.Error(error);
                return false;
            }
        }

        /// <summary>
        /// A COMException while reading ReadOnly is reported as not read-only rather than thrown.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                try
                {
                    return WrappedObject.ReadOnly;
                }
                catch (COMException)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// ActiveSheet can be a non-worksheet sheet such as a chart; in that case the raw object is
        /// released here and wrap stays null, so only a true return hands the caller a wrapper to
        /// dispose.
        /// </summary>
        public bool TryGetActiveWorksheet(out Worksheet wrap)
        {
            wrap = null;
            object activeSheet = WrappedObject.ActiveSheet;
            if (activeSheet is Microsoft.Office.Interop.Excel.Worksheet)
            {
                wrap = Worksheet.CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)activeSheet);
                return true;
            }

            ComWrapperHelperFunctions.SafeComRelease(activeSheet);
            return false;
        }

        /// <summary>
        /// The name lookup comes first; only a NoSheetByNameException falls back to scanning
        /// worksheets for a matching MITEZAWorksheetGuid, and any other exception propagates.
        /// </summary>
        private bool TryGetWorksheetByNameOrGuid(string name, string guid, out Worksheet returnedSheet)
        {
            try
            {
                returnedSheet = GetWorksheetByName(name);
                return true;
            }
            catch (NoSheetByNameException)
            {
                using (Worksheets sheets = Worksheets)
                {
                    foreach (Worksheet currentSheet in sheets)
                    {
                        using (currentSheet)
                        {
                            if (currentSheet.MITEZAWorksheetGuid == guid)
                            {
                                // The loop's using disposes currentSheet, so a clone is returned
                                // to give the caller a wrapper that stays valid.
                                returnedSheet = currentSheet.Clone();
                                return true;
                            }
                        }
                    }
                }
            }

            returnedSheet = null;
            return false;
        }
        public Windows Windows
        {
            get
            {
                return Windows.CreateWrapper(WrappedObject.Windows);
            }
        }

        /// <summary>
        /// An add-in returns true at once. Otherwise the result is true only when no workbook in
        /// the application's Workbooks collection has the same FullName, so a workbook listed there
        /// is not a system workbook.
        /// </summary>
        private bool IsSystemWorkbookImpl()
        {
            // If it is the hidden add-in, then the name should never change so we can safely test it.
            bool returnValue = true;
            if (!WrappedObject.IsAddin)
            {
                using (Application app = Application)
                using (Workbooks workbooks = app.Workbooks)
                {
                    foreach (Workbook openWorkbook in workbooks)
                    {
                        try
                        {
                            if (openWorkbook.FullName == WrappedObject.FullName)
                            {
                                returnValue = false;
                                break;
                            }
                        }
                        finally
                        {
                            // Disposing in finally releases every enumerated workbook wrapper,
                            // including the one matched before the break.
                            openWorkbook.Dispose();
                        }
                    }
                }
            }

            return returnValue;
        }

        public void Activate()
        {
            WrappedObject.Activate();
        }
        /// <summary>
        /// Converts the palette entry, an OLE colour value, into a System.Drawing.Color.
        /// </summary>
        public System.Drawing.Color GetColor(int index)
        {
            return System.Drawing.ColorTranslator.FromOle(System.Convert.ToInt32(WrappedObject.get_Colors(index)));
        }
        /// <summary>
        /// Passing Type.Missing as the index returns the whole palette in one object, which
        /// SetColorPalette accepts back.
        /// </summary>
        public object GetColorPalette()
        {
            return WrappedObject.get_Colors(Type.Missing);
        }
        public void SetColorPalette(object wbToGetColorsFrom)
        {
            WrappedObject.set_Colors(Type.Missing, wbToGetColorsFrom);
        }
        /// <summary>
        /// Scans palette indices 1 to 56 and returns the first whose ARGB equals the colour's; if
        /// entries 3 and 10 both match it returns 3, and it returns -1 when none matches. Each
        /// check makes a separate interop read.
        /// </summary>
        public int GetColorIndex(System.Drawing.Color c)
        {
            for (int i = 1; i <= 56; i++)
            {
                if (GetColor(i).ToArgb() == c.ToArgb())
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Copies the whole palette of the other workbook into this one in one call.
        /// </summary>
        public void SetColorsFrom(Workbook wbToGetColorsFrom)
        {
            WrappedObject.set_Colors(Type.Missing, wbToGetColorsFrom.WrappedObject.get_Colors(Type.Missing));
        }
        /// <summary>
        /// ColorTranslator.ToOle turns the colour into the OLE value that the palette setter
        /// expects.
        /// </summary>
        public void SetColor(int index, System.Drawing.Color color)
        {
            WrappedObject.set_Colors(index, System.Drawing.ColorTranslator.ToOle(color));
        }
        public void ResetColors()
        {
            WrappedObject.ResetColors();
        }
        /// <summary>
        /// Every argument except the path and an unchanged access mode is left as Type.Missing, so
        /// Excel uses its defaults for format and options.
        /// </summary>
        public void SaveAs(string fullFilePath)
        {
            try
            {
                WrappedObject.SaveAs(fullFilePath, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                             Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing,
                                             Type.Missing, Type.Missing);
            }
            catch (Exception error)
            {
                // A Cannot access message keeps Excel's wording; any other failure of any type
                // becomes the generic localised message. Either way the original exception is not
                // attached.
                if(error.Message.Contains("Cannot access"))
                {
                    throw new CannotSaveAsException(error.Message);
                }
                throw new CannotSaveAsException(MITEZA.Localization.ResourceStrings.WorkbookCannotSaveAsException);
            }
        }

        /// <summary>
        /// Unlike the single-argument overload, only a COMException is translated here; other
        /// exceptions propagate unchanged.
        /// </summary>
        public void SaveAs(string fullFilePath, OfficeWrapperEnums.ExcelFileFormat fileformat)
        {
            try
            {
                WrappedObject.SaveAs(fullFilePath, fileformat, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                                             Microsoft.Office.Interop.Excel.XlSaveAsAccessMode.xlNoChange, Type.Missing, Type.Missing, Type.Missing,
                                             Type.Missing, Type.Missing);
            }
            catch (COMException)
            {
                throw new CannotSaveAsException(MITEZA.Localization.ResourceStrings.WorkbookCannotSaveAsException);
            }
        }
        public bool Final
        {
            get{ return WrappedObject.Final; }
            set { WrappedObject.Final = value; }
        }
        public void Save()
        {
            WrappedObject.Save();
        }
        /// <summary>
        /// Any failure is rethrown as CannotSaveAsException carrying the original message.
        /// </summary>
        public void SaveCopyAs(string fullFileName)
        {
            try
            {
                WrappedObject.SaveCopyAs(fullFileName);
            }
            catch (Exception exception)
            {
                throw new CannotSaveAsException(exception.Message);
            }
        }
        /// <summary>
        /// Missing arguments leave the save-changes choice, file name and routing to Excel's
        /// defaults.
        /// </summary>
        public void Close()
        {
            WrappedObject.Close(Type.Missing, Type.Missing, Type.Missing);
        }
        public void Close(bool saveChanges)
        {
            WrappedObject.Close(saveChanges, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Only the FileInfo's full path is passed; a null FileInfo fails before Excel is called.
        /// </summary>
        public void Close(bool saveChanges, FileInfo fileNameIfNotAlready)
        {
            WrappedObject.Close(saveChanges, fileNameIfNotAlready.FullName, Type.Missing);
        }

        /// <summary>
        /// Starts raising BeforeCloseEvent when Excel is about to close this workbook.
        /// </summary>
        public void ActivateWorkbookCloseEventListener()
        {
            // The flag makes repeated calls harmless; without it each call would add another
            // handler and raise BeforeCloseEvent more than once per close.
            if (!_runWorkbookCloseEventListener)
            {
                WrappedObject.BeforeClose += WorkbookCloseEventHandler;
                _runWorkbookCloseEventListener = true;
            }
        }

        /// <summary>
        /// Subscribers share the same cancel reference, so a later subscriber sees and can
        /// overwrite an earlier one's choice.
        /// </summary>
        private void OnBeforeClose(ref bool cancel)
        {
            if (BeforeCloseEvent != null)
            {
                BeforeCloseEvent(ref cancel);
            }
        }

        /// <summary>
        /// Exceptions from subscribers are logged and swallowed so they do not reach Excel through
        /// the COM event; cancel keeps whatever value was set before the throw.
        /// </summary>
        private void WorkbookCloseEventHandler(ref bool cancel)
        {
            try
            {
                OnBeforeClose(ref cancel);
            }
            catch (Exception error)
            {
                Logger.Default.Error(error);
            }
        }

        public void BreakLink(string name, Microsoft.Office.Interop.Excel.XlLinkType type)
        {
            WrappedObject.BreakLink(name, type);
        }
        /// <summary>
        /// Throws NoSheetByNameException when no worksheet has the name, which
        /// TryGetWorksheetByNameOrGuid relies on to start its guid search.
        /// </summary>
        public Worksheet GetWorksheetByName(string name)
        {
            using (var sheets = Sheets.CreateWrapper(this.WrappedObject.Sheets))
            {
                Worksheet candidateSheet;
                if (sheets.TryGetWorksheet(name, out candidateSheet))
                {
                    return candidateSheet;
                }
            }
            throw new NoSheetByNameException(string.Format(MITEZA.Localization.ResourceStrings.NoSheetFoundNamed + " '{0}' " + MITEZA.Localization.ResourceStrings.In + " '{1}'", name, this.FullName));
        }
        /// <summary>
        /// Adds a worksheet, tries to rename it, then hides it. If Add itself throws, the error
        /// propagates; if a later step throws, the sheet is hidden again. The caller owns the
        /// returned sheet.
        /// </summary>
        public Worksheet GetScratchSheet(string ScratchSheetHiddenWorksheetName)
        {
            var exceptionThrown = false;
            Worksheets sheets = null;
            Worksheet sheet = null;
            try
            {
                sheets = Worksheets;
                sheet = sheets.Add();
                // A failed rename is only logged, so the sheet may keep the name Excel gave it and
                // callers should not assume it has the requested name.
                SafeRenameSheet(sheet, ScratchSheetHiddenWorksheetName);
                sheet.Visible = OfficeWrapperEnums.ExcelSheetVisibility.xlSheetHidden; // make it hidden
            }
            catch (COMException)
            {
                exceptionThrown = true;
                if (sheet == null)
                {
                    throw;
                }
                else
                {
                    sheet.Visible = OfficeWrapperEnums.ExcelSheetVisibility.xlSheetHidden; // make it hidden
                    // The retry of hiding succeeded, so the flag is cleared and the finally block
                    // keeps the sheet; if the retry throws, the flag stays true and the sheet is
                    // deleted.
                    exceptionThrown = false;
                }
            }
            finally
            {
                // If we throw an exception we want to make sure we don't leave this sheet
                if (exceptionThrown && sheet != null)
                {
                    sheet.Delete();
                }

                if (sheets != null)
                {
                    sheets.Dispose();
                }
            }
            return sheet;
        }

        private void SafeRenameSheet(Worksheet sheet, string ScratchSheetHiddenWorksheetName)
        {
            try
            {
                sheet.Name = ScratchSheetHiddenWorksheetName;
            }
            catch (Exception error)
            {
                Logger.Default.Error(error);
                // Just leave the name as whatever Excel wants.
            }
        }

        /// <summary>
        /// Collects every name whose address matches refersTo and keeps the highest-ranking one by
        /// MELMEFENNameInfo.GetHighestRankingMELMEFENNameInfo. With no candidates, name is empty
        /// and the result is false.
        /// </summary>
        public bool TryGetNamedRangeByAddress(string refersTo, out string name, bool autoGenerateNamgedRanges)
        {
            string workingName = string.Empty;
            using (var names = Names)
            {
                // Note that we cannot set threaded = true, or we run into interop registration issues.
                List<Utils.MELMEFENNameInfo> candidateNames = new List<Utils.MELMEFENNameInfo>();
                names.EnumerateNamedRanges((rangeName, rangeAddress) =>
                {
                    var nameInfo = new Utils.MELMEFENNameInfo(rangeName, rangeAddress, autoGenerateNamgedRanges);
                    candidateNames.Add(nameInfo);
                    return true;
                }, refersTo, false /*runThreaded*/, true, true);

                if (candidateNames.Count > 0)
                {
                    workingName = Utils.MELMEFENNameInfo.GetHighestRankingMELMEFENNameInfo(candidateNames).Name;
                }
            }

            name = workingName;
            return !string.IsNullOrEmpty(name);
        }
        public Chartsheets GetChartsheets()
        {
            return Chartsheets.CreateWrapper(this.WrappedObject.Charts);
        }
        /// <summary>
        /// Returns null when no chart sheet has the name, unlike GetWorksheetByName, which throws.
        /// </summary>
        public Chartsheet GetChartsheetByName(string name)
        {
            using (var sheets = Sheets.CreateWrapper(this.WrappedObject.Charts))
            {
                Chartsheet candidateSheet;
                if (sheets.TryGetChartsheet(name, out candidateSheet))
                {
                    return candidateSheet;
                }
            }
            return null;
        }
        /// <summary>
        /// Excel's COMException is replaced by CannotDeleteNumberFormatException, whose message
        /// ends with the format that could not be deleted.
        /// </summary>
        public void DeleteNumberFormat(string numberFormat)
        {
            try
            {
                WrappedObject.DeleteNumberFormat(numberFormat);
            }
            catch (COMException)
            {
                throw new CannotDeleteNumberFormatException(MITEZA.Localization.ResourceStrings.CannotDeleteNumberFormatException + ": " + numberFormat);
            }
        }
        /// <summary>
        /// First compares the requested names with those selected in window 0. When the sets match,
        /// and either one sheet is requested or the active worksheet is the first requested name,
        /// it returns without reselecting; otherwise it selects all named sheets at once.
        /// </summary>
        public void SelectSheetsByNames(string[] sheetNames)
        {
            string[] selectedSheetNames;
            // Do a quick check to see if it is already selected
            using (Windows wins = Windows)
            {
                using (var win = wins[0])
                {
                    using (Sheets selected = win.SelectedSheets)
                    {
                        selectedSheetNames = selected.GetSheetNames();
                    }
                }
            }

            // Example: requested A and B with B and A selected gives equal counts and an empty
            // Except, so order does not matter; the active-sheet check then decides whether to
            // return.
            if (sheetNames.Count() == selectedSheetNames.Count() && !sheetNames.Except(selectedSheetNames).Any())
            {
                // If there's only one sheet, the activesheet will the the selected sheet
                Worksheet active;
                bool activeIsWorksheet = TryGetActiveWorksheet(out active);
                // active is null when the active sheet is not a worksheet; using accepts null, and
                // the && check never reads Name in that case.
                using (active)
                {
                    if (sheetNames.Count() == 1 || (activeIsWorksheet && active.Name == sheetNames[0]))
                    {
                        return;
                    }
                }
            }

            using (Sheets sheets = Sheets.CreateWrapper(WrappedObject.Sheets))
            {
                // Indexing the interop Sheets collection with an array of names gives a
                // multi-sheet Sheets object, so one Select call selects them all; it is released
                // in finally even if Select throws.
                Microsoft.Office.Interop.Excel.Sheets select = sheets.GetUnsafeSheets()[sheetNames] as Microsoft.Office.Interop.Excel.Sheets;
                if (select != null)
                {
                    try
                    {
                        select.Select();
                    }
                    finally
                    {
                        ComWrapperHelperFunctions.SafeComRelease(select);
                    }
                }
            }
        }
        public bool IsUnderlyingWrapperNull()
        {
            return WrappedObject == null;
        }
        public MITEZA.OfficeWrappers.ThemeWrapper ThemeWrapper
        {
            get { return MITEZA.OfficeWrappers.ThemeWrapper.CreateWrapper(WrappedObject.Theme); }
        }
        /// <summary>
        /// This is to work around the ExcelCrashIssue where it is caused by deleting a picture - clear the formula is equivalent to deleting it, 
        /// but doesnt cause excel to crash.    
        /// </summary>
        private struct PictureLinkData
        {
            /// <summary>
            /// Sheet and picture names are recorded so LinkPictures can find the same picture again
            /// by name.
            /// </summary>
            public string WorksheetName;
            public string PictureName;
            public string Formula;
        }
        /// <summary>
        /// Null until UnlinkPictures runs and reset by Initialize, so LinkPictures does nothing on
        /// a wrapper that has not unlinked in its current use.
        /// </summary>
        private List<PictureLinkData> _picturesLinkData = null;
        /// <summary>
        /// Starts a new record list on each call, so a later LinkPictures restores only what this
        /// call cleared. Sheets without shapes are skipped.
        /// </summary>
        public void UnlinkPictures()
        {
            //This causes fatal excel crashes in multiuser -  hopefully they have fixed it in later versions of excel
            if (MultiUserEditing)
                return;


            _picturesLinkData = new List<PictureLinkData>();
            using (Worksheets sheets = Worksheets)
            {
                for (int sheetIndex = 0; sheetIndex < sheets.Count; sheetIndex++)
                {
                    using (Worksheet sheet = sheets[sheetIndex])
                    {
                        if (sheet.GetUnsafeWorksheet().Shapes.Count == 0)
                            continue;

                        dynamic pictures = sheet.GetUnsafeWorksheet().Pictures();

                        // Walks pictures from Count down to 1 using the collection's index.
                        for (int pictureIndex = pictures.Count; pictureIndex > 0 ; pictureIndex--)
                        {
                            try
                            {
                                PictureLinkData data;
                                
                                data.WorksheetName = sheet.Name;
                                data.PictureName = pictures.Item(pictureIndex).Name;
                                data.Formula = pictures.Item(pictureIndex).Formula;

                                // The entry is stored before the formula is cleared, so an
                                // exception while clearing still leaves the original formula on
                                // record.
                                _picturesLinkData.Add(data);
                                //delete the picture by clearing the linked formula
                                //For some versions of excel, it is necessary to ensure the formula is not empty, otherwise the picture doesnt get overwritten
                                if (!string.IsNullOrEmpty(pictures.Item(pictureIndex).Formula))
                                    pictures.Item(pictureIndex).Formula = string.Empty;
                            }
                            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException e)
                            {
                                // Only the binder's missing-member error, raised when an item
                                // lacks one of these members, is skipped; any other binding error
                                // propagates.
                                if (!e.Message.Contains("'System.__ComObject' does not contain a definition for"))
                                {
                                    throw;
                                }
                            }                           
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Restores each recorded formula by looking the picture up by sheet and picture name, and
        /// writes only when the current formula differs. The list is not cleared, so a second call
        /// applies the same data again.
        /// </summary>
        public void LinkPictures()
        {
            if (_picturesLinkData == null)
                return;
            
            //This causes fatal excel crashes in multiuser -  hopefully they have fixed it in later versions of excel
            if (MultiUserEditing)
                return;

            foreach(PictureLinkData data in _picturesLinkData)
            {
                dynamic picture = ((dynamic)this.WrappedObject).Worksheets(data.WorksheetName).Pictures()[data.PictureName];
                if (picture.Formula != data.Formula)
                {
                    // The stored formula is trimmed before being written back.
                    picture.Formula = data.Formula.Trim();
                }
            }
        }
    }
}
