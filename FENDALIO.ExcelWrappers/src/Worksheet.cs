/*
 * Wraps an Excel interop worksheet so callers work with pooled wrapper objects rather than raw COM
 * objects: CreateWrapper reuses a pooled instance when one is available, and most members forward
 * to the wrapped sheet and wrap whatever COM object comes back. Callers own the wrappers they
 * receive and dispose them with using blocks, so lookups that find something inside a using block
 * return a Clone of it. Row and column counts are cached per wrapped sheet and cleared by
 * Initialize. Excel's Change event reaches WorksheetChangeEvent through OnWorksheetChange only
 * between EnableEvents and DisableEvents or Dispose. Chart lookup combines name, attached GUID,
 * position, chart type and source ranges, and the hidden rows or columns query uses a drawing
 * Region as an interval set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers.Utils;
using FENDALIO.Exceptions;
using FENDALIO.IO;
using FENDALIO.Localization;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.PlatformInvoke;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using Microsoft.Office.Interop.Excel;
using Microsoft.Vbe.Interop;
using Microsoft.Win32;
using Application = FENDALIO.ExcelWrappers.Application;
using Outline = FENDALIO.ExcelWrappers.Outline;
using Protection = FENDALIO.ExcelWrappers.Protection;
using XlFileFormat = Microsoft.Office.Interop.Excel.XlFileFormat;
using Rectangle = System.Drawing.Rectangle;
using ExcelSheetVisibility = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelSheetVisibility;
using ExcelFindLookIn = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelFindLookIn;
using ExcelLookAt = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLookAt;
using ExcelSearchOrder = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelSearchOrder;
using ExcelSearchDirection = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelSearchDirection;
using ExcelCellType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCellType;
using XlEnableSelection = FENDALIO.OfficeWrappers.OfficeWrapperEnums.XlEnableSelection;

namespace FENDALIO.ExcelWrappers
{
    public partial class Worksheet : ComWrapper<Microsoft.Office.Interop.Excel.Worksheet>, ISheet
    {
        /// <summary>
        /// COM error code that TryGetRange and GetCellRange treat as an expected failure for an
        /// invalid or out-of-range address, so that code is not logged while any other COM error
        /// is.
        /// </summary>
        private const int CommandFailedErrorCode = -2146827284;

        /// <summary>
        /// Lazily filled cache for ColumnCount; null means not read yet, and Initialize resets it.
        /// </summary>
        private int? _columnCount;

        private int? _rowCount;

        /// <summary>
        /// Created on first use by CustomProperties and dropped in Dispose.
        /// </summary>
        private CustomExcelPropertiesWrapper _customProperties;

        /// <summary>
        /// True while OnWorksheetChange is attached to the sheet's Change event, so EnableEvents
        /// and DisableEvents never attach or detach it twice.
        /// </summary>
        private bool _enableWorksheetChangeEvent;

        /// <summary>
        /// Takes a Worksheet from the wrapper pool and points it at wrappedObject, or builds a new
        /// one when the pool returns nothing or an object of another type, since the as cast yields
        /// null in both cases.
        /// </summary>
        public static Worksheet CreateWrapper(Microsoft.Office.Interop.Excel.Worksheet wrappedObject)
        {
            //Get the wrapper object from the given object.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof (Worksheet)) as Worksheet;
            // A pooled wrapper is reinitialized rather than constructed, so per-sheet state such
            // as the cached counts must be reset through Initialize.
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Worksheet(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Takes an extra runtime callable wrapper reference on the same sheet before wrapping it,
        /// so the clone and this wrapper each hold a reference of their own and can be disposed
        /// independently.
        /// </summary>
        public Worksheet Clone()
        {
            return CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        /// <summary>
        /// Runs when a wrapper is prepared for use; ColumnCount and RowCount fill the caches again
        /// on their next read.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Clearing the caches keeps a reused wrapper from reporting counts taken from an
            // earlier sheet.
            _columnCount = null;
            _rowCount = null;
        }

        #region Events
        public delegate void WorksheetChangeDelegate(Range range);

        public event WorksheetChangeDelegate WorksheetChangeEvent;

        /// <summary>
        /// Handler attached to Excel's Change event; it does nothing when event handling is
        /// globally off or when no one subscribes, so no Range wrapper is created in those cases.
        /// </summary>
        private void OnWorksheetChange(Microsoft.Office.Interop.Excel.Range range)
        {
            if (GlobalSettings.Instance.EventHandlingEnabled)
            {
                if (WorksheetChangeEvent != null)
                {
                    // The wrapper lives only for the duration of the handler calls and is disposed
                    // afterwards, so subscribers that keep the range must Clone it.
                    using (Range wrapper = Range.CreateWrapper(range))
                    {
                        WorksheetChangeEvent(wrapper);
                    }
                }
            }
        }

        /// <summary>
        /// Starts raising WorksheetChangeEvent for changes of this sheet's cells.
        /// </summary>
        public void EnableEvents()
        {
            // The flag guard means a second EnableEvents call does not add the handler again,
            // which would otherwise raise WorksheetChangeEvent twice per change.
            if (!_enableWorksheetChangeEvent)
            {
                WrappedObject.Change += OnWorksheetChange;
                _enableWorksheetChangeEvent = true;
            }
        }

        /// <summary>
        /// Detaches the Change handler only if EnableEvents attached it; calling this when events
        /// are already off does nothing.
        /// </summary>
        public void DisableEvents()
        {
            if (_enableWorksheetChangeEvent)
            {
                WrappedObject.Change -= OnWorksheetChange;
                _enableWorksheetChangeEvent = false;
            }
        }
        #endregion

        private Worksheet(Microsoft.Office.Interop.Excel.Worksheet wrappedObject)
            : base(wrappedObject)
        {
        }


        /// <summary>
        /// Drops the custom properties wrapper and detaches the Change handler before the base
        /// class releases the COM object.
        /// </summary>
        public override void Dispose()
        {
            if (_customProperties != null)
            {
                _customProperties = null;
            }
            // Detaching here keeps Excel from calling back into a wrapper that has already been
            // disposed.
            DisableEvents();
            base.Dispose();
        }

        public Microsoft.Office.Interop.Excel.Worksheet GetUnsafeWorksheet()
        {
            return WrappedObject;
        }

        public void Activate()
        {
            WrappedObject?.Activate();
        }

        public bool DisplayPageBreaks
        {
            get { return WrappedObject.DisplayPageBreaks; }
            set { WrappedObject.DisplayPageBreaks = value; }
        }

        public bool IsProtected
        {
            get { return WrappedObject.ProtectContents; }
        }

        /// <summary>
        /// Converts between the wrapper enum and the interop XlSheetVisibility by numeric value, so
        /// both enums must keep the same underlying numbers.
        /// </summary>
        public ExcelSheetVisibility Visible
        {
            get { return (OfficeWrapperEnums.ExcelSheetVisibility)WrappedObject.Visible; }
            set { WrappedObject.Visible = (Microsoft.Office.Interop.Excel.XlSheetVisibility)value; }
        }

        /// <summary>
        ///     Get the last Cell that is used in the worksheet.
        /// </summary>
        public Cell LastUsedCell
        {
            // Returns null when there is no used range; otherwise it asks the used range's cells
            // for the item at (row count, column count), its last row and last column. For a used
            // range of B2:D5, RowCount is 4 and ColumnCount is 3, giving D5.
            get
            {
                // The used range wrapper is disposed on return; only the cell wrapper from GetCell
                // reaches the caller.
                using (var usedRange = UsedRange)
                {
                    if (usedRange is null)
                    {
                        return null;
                    }

                    using (var range = usedRange.Cells)
                    {
                        return range.GetCell(usedRange.RowCount, usedRange.ColumnCount);
                    }
                }
            }
        }

        /// <summary>
        ///     Get the first Cell that contains data.
        /// </summary>
        private Range FirstUsedCell
        {
            // Finds the first row and the first column that hold any value, each through its own
            // Find search, and returns the cell where they cross. That cell can itself be empty:
            // with values only in B3 and A5, the first row is 3 and the first column is 1, so the
            // result is A3.
            get
            {
                // Both stay 0 unless a search succeeds, and the check below relies on 0 meaning
                // "nothing found".
                var firstRow = 0;
                var firstColumn = 0;

                // "*" with a whole-cell match finds any non-empty value, and searching after A1
                // makes Excel wrap around so A1 itself is examined last rather than skipped.
                using (var firstCell = GetFirstCell())
                using (var cells = Cells())
                using (var firstRowRange = cells.Find("*", firstCell, ExcelFindLookIn.xlValues,
                    ExcelLookAt.xlWhole, ExcelSearchOrder.xlByRows, ExcelSearchDirection.xlNext, false))
                {
                    if (firstRowRange != null)
                    {
                        firstRow = firstRowRange.Row;

                        // The column search runs only after the row search found something,
                        // because an empty row result means the sheet has no values at all.
                        using (var firstColumnRange = cells.Find("*", firstCell, ExcelFindLookIn.xlValues,
                            ExcelLookAt.xlWhole, ExcelSearchOrder.xlByColumns, ExcelSearchDirection.xlNext, false))
                        {
                            if (firstColumnRange != null)
                            {
                                firstColumn = firstColumnRange.Column;
                            }
                        }
                    }
                }

                // When both searches succeed the crossing cell is returned; a row without a column
                // keeps firstColumn at 0 and falls through.
                if (firstRow > 0 && firstColumn > 0)
                {
                    return GetCellRange(firstRow, firstColumn);
                }

                // A fresh wrapper for A1 is returned because the one from the using block above
                // has already been disposed.
                return GetFirstCell();
            }
        }

        /// <summary>
        /// Each read wraps a new COM object, so callers must dispose the returned range themselves.
        /// </summary>
        public Range UsedRange => Range.CreateWrapper(WrappedObject.UsedRange);

        public void Unprotect()
        {
            WrappedObject.Unprotect();
        }

        public Shapes Shapes => Shapes.CreateWrapper(WrappedObject.Shapes);

        public Outline Outline => Outline.CreateWrapper(WrappedObject.Outline);

        public Protection Protection => Protection.CreateWrapper(WrappedObject.Protection);

        public bool ProtectContents => WrappedObject.ProtectContents;

        public bool ProtectDrawingObjects => WrappedObject.ProtectDrawingObjects;

        #region Named Ranges

        public Names Names => Names.CreateWrapper(WrappedObject.Names);

        #endregion

        #region Visible

        public PageSetup PageSetup => PageSetup.CreateWrapper(WrappedObject.PageSetup);

        #endregion

        #region AutoFilterMode

        public bool IsFilterMode => WrappedObject.FilterMode;

        /// <summary>
        /// The setter is private, so outside code can only turn the mode off through
        /// DeactivateAutoFilters, while AutoFilterMode below allows both directions.
        /// </summary>
        public bool IsAutoFilterMode
        {
            get => WrappedObject.AutoFilterMode;
            private set => WrappedObject.AutoFilterMode = value;
        }

        /// <summary>
        ///     Sets AutoFilterMode to false.
        /// </summary>
        public void DeactivateAutoFilters()
        {
            IsAutoFilterMode = false;
        }

        #endregion

        public PivotTables PivotTables()
        {
            return FENDALIO.ExcelWrappers.PivotTables.CreateWrapper((Microsoft.Office.Interop.Excel.PivotTables)WrappedObject.PivotTables());
        }

        public Range GetRange(string cellAddress1, string cellAddress2)
        {
            return Range.CreateWrapper(WrappedObject.get_Range(cellAddress1, cellAddress2));
        }

        /// <summary>
        /// Converts 1-based row and column numbers into two A1-style addresses, using a column
        /// letter name followed by the row number, and asks Excel for the rectangle between them.
        /// </summary>
        public Range GetRange(int rowFrom, int columnFrom, int rowTo, int columnTo)
        {
            // GetExcelColumnName supplies the column letters; the row number is appended
            // unchanged.
            var cellAddress1 = string.Format("{0}{1}", ExcelAddinUtils.GetExcelColumnName(columnFrom), rowFrom);
            var cellAddress2 = string.Format("{0}{1}", ExcelAddinUtils.GetExcelColumnName(columnTo), rowTo);
            return Range.CreateWrapper(WrappedObject.get_Range(cellAddress1, cellAddress2));
        }

        public Range GetRange(Range startCell, Range endcell)
        {
            return Range.CreateWrapper(WrappedObject.get_Range(startCell.GetUnsafeRange(), endcell.GetUnsafeRange()));
        }

        public Range Cells()
        {
            return Range.CreateWrapper(WrappedObject.Cells);
        }

        public Range GetFirstCell()
        {
            return Range.CreateWrapper(WrappedObject.get_Range("A1"));
        }

        /// <summary>
        ///     Range name comply with Excel A1 Notation: http://www.excel-easy.com/vba/range-object.html
        /// </summary>
        /// <exception cref="ArgumentException">Range of passed address name cannot be get</exception>
        /// <param name="cellAddress"></param>
        /// <returns></returns>
        public Range GetRange(string cellAddress)
        {
            // Turns TryGetRange's false result into an ArgumentException that names the address;
            // the underlying COM error has already been logged or ignored there.
            if (TryGetRange(cellAddress, out Range resultRange))
            {
                return resultRange;
            }

            throw new ArgumentException("The cell address: " + cellAddress + " is invalid.");
        }

        /// <summary>
        /// Reports failure as false instead of throwing: the CommandFailedErrorCode COM error is
        /// ignored silently, other COM errors are logged, and exceptions that are not COMException
        /// still propagate.
        /// </summary>
        public bool TryGetRange(string cellAddress, out Range result)
        {
            bool success = false;
            result = null;
            try
            {
                result = Range.CreateWrapper(WrappedObject.get_Range(cellAddress));
                success = true;
            }
            catch (COMException ex)
            {
                // An unparsable address raises the command-failed code, which is an expected
                // outcome here and is therefore not logged.
                if (ex.ErrorCode != CommandFailedErrorCode)
                {
                    Logger.Default.Error(ex);
                }
            }

            return success;
        }

        /// <summary>
        ///     Get a cell from row and column coordinates. (passing coordinates is safer than getting a cell by its name as the
        ///     worksheet may be localized)
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        public Cell GetCellRange(int row, int column)
        {
            // Stays null if Excel rejects the coordinates, so callers must check for null rather
            // than catch an exception.
            Cell cellResult = null;
            try
            {
                cellResult = Cell.CreateWrapper((Microsoft.Office.Interop.Excel.Range)WrappedObject.Cells[row, column]);
            }
            catch (COMException ex)
            {
                //0x800A03EC - Throws an exception when passing out of range values - this is acceptable behavier since some function can return an invalid address (ie. DPREFCOLUMN when there are no prefivios columns).
                if (ex.ErrorCode != CommandFailedErrorCode)
                {
                    Logger.Default.Error(ex);
                }
            }

            return cellResult;
        }

        /// <summary>
        /// Looks the list object up by name through the ListObjects indexer and returns false both
        /// when it is missing and when the lookup fails for another reason; only the second case is
        /// logged.
        /// </summary>
        public bool TryGetListOjbect(string objectName, out ListObject lo)
        {
            bool success = false;
            lo = null;
            try
            {
                // The indexer signals an unknown name with IndexOutOfRangeException, which the
                // next catch treats as the normal "not found" result.
                lo = ListObjects[objectName];
                success = true;
            }
            catch (IndexOutOfRangeException)
            {
                // it is an expected behavior to not find a <listObject>
            }
            catch (Exception ex)
            {
                // Any other failure is logged and also reported as false, so callers cannot tell
                // it apart from a missing object.
                Logger.Default.Error(ex);
            }

            return success;
        }
        /// <summary>
        ///  Returns a ListObjects collection that represents all the list objects on the worksheet.
        /// </summary>
        public ListObjects ListObjects => ListObjects.CreateWrapper(WrappedObject.ListObjects);

        /// <summary>
        /// Doubles each apostrophe so the name can be placed inside a quoted sheet reference in a
        /// formula; for example, Q1's Data becomes Q1''s Data.
        /// </summary>
        public string EscapedName => Name.Replace("'", "''");

        public string Name
        {
            get { return WrappedObject.Name; }
            set { WrappedObject.Name = value; }
        }

        public string CodeName => WrappedObject.CodeName;

        /// <summary>
        /// Returns a per-sheet identifier stored in the sheet's custom properties under UniqueName;
        /// the first read creates and stores a new GUID, and later reads return that stored value.
        /// </summary>
        public string MITEZAWorksheetGuid
        {
            //$If the worksheet does not have a guid, then add it.
            get
            {
                string parameterName = @"UniqueName";
                // Without this check each read would add a fresh GUID, so the value would change
                // between reads.
                if (!CustomProperties.Contains(parameterName))
                {
                    CustomProperties.Add(parameterName, Guid.NewGuid().ToString());
                }

                return CustomProperties[parameterName];
            }
        }

        /// <summary>
        ///     Returns the collection of Scenario objects on the worksheet. May return a null object if there are no validation
        ///     errors.
        /// </summary>
        public Scenarios Scenarios
        {
            // Excel's untyped Scenarios() result is cast to the interop collection only when it is
            // non-null; otherwise the property returns null.
            get
            {
                var result = WrappedObject.Scenarios();
                if (result != null)
                {
                    return Scenarios.CreateWrapper((Microsoft.Office.Interop.Excel.Scenarios)result);
                }

                return null;
            }
        }

        public void Delete()
        {
            WrappedObject.Delete();
        }

        public OLEObjects OLEObjects()
        {
            return FENDALIO.ExcelWrappers.OLEObjects.CreateWrapper((Microsoft.Office.Interop.Excel.OLEObjects)WrappedObject.OLEObjects());
        }

        public OLEObject OLEObjects(int index)
        {
            return OLEObject.CreateWrapper((Microsoft.Office.Interop.Excel.OLEObject)WrappedObject.OLEObjects(index));
        }

        #region Visible

        public void Select(bool replace = true)
        {
            WrappedObject.Select(replace);
        }

        /// <summary>
        /// Protects the sheet with only the AllowFormattingCells argument set, which is the sixth
        /// Protect parameter; every other option, including the password, is left as Type.Missing
        /// so Excel applies its defaults and sets no password.
        /// </summary>
        public void ProtectAllowingFormattingCells(bool allowFormettingCells)
        {
            WrappedObject.Protect(Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                allowFormettingCells, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        #endregion

        public void ShowAllData()
        {
            WrappedObject.ShowAllData();
        }

        /// <summary>
        /// Removes tracer arrows and ignores any COMException from the call.
        /// </summary>
        public void ClearArrows()
        {
            try
            {
                // Per the note below, Excel can report an error even after the arrows are cleared,
                // so the exception is not treated as failure.
                WrappedObject.ClearArrows();
            }
            catch (COMException ex)
            {
                var error = ex.ErrorCode; // Do nothing. For some reason Excel returns -2146827259 even when succeeded.
            }
        }

        /// <summary>
        /// Returns null for the first sheet, where Excel's Previous is null and the wrapper raises
        /// WrappedObjectNullException.
        /// </summary>
        public Worksheet Prev
        {
            get
            {
                // The cast assumes the neighbouring sheet is a worksheet; only the null case is
                // caught here.
                try
                {
                    return CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)WrappedObject.Previous);
                }
                catch (WrappedObjectNullException)
                {
                    return null;
                }
            }
        }

        public Worksheet Next
        {
            get
            {
                try
                {
                    return CreateWrapper((Microsoft.Office.Interop.Excel.Worksheet)WrappedObject.Next);
                }
                catch (WrappedObjectNullException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Casts between the wrapper and interop XlEnableSelection enums by numeric value, so both
        /// must keep matching numbers.
        /// </summary>
        public XlEnableSelection EnableSelection
        {
            get => (OfficeWrapperEnums.XlEnableSelection)WrappedObject.EnableSelection;
            set => WrappedObject.EnableSelection = (Microsoft.Office.Interop.Excel.XlEnableSelection)value;
        }

        /// <summary>
        ///     Returns collection of ranges for each selected cell
        /// </summary>
        /// <returns></returns>
        public List<Range> GetSelectedCells()
        {
            // Every element is a clone that the caller owns and must dispose; the list is empty
            // only if the selection has no cells.
            var selectedRanges = new List<Range>();
            // The application's current selection is cast to a Range, so a non-range selection
            // such as a shape makes the cast throw.
            foreach (Microsoft.Office.Interop.Excel.Range item in ((Microsoft.Office.Interop.Excel.Range)WrappedObject.Application.Selection).Cells)
            {
                using (var range = Range.CreateWrapper(item))
                {
                    // The wrapper from the using statement is disposed at the end of each
                    // iteration, so a clone is what goes into the list.
                    selectedRanges.Add(range.Clone());
                }
            }

            return selectedRanges;
        }


        /// <summary>
        ///     <remarks>Parent object must be of class Workbook. If not, then null is returned</remarks>
        /// </summary>
        public Workbook Workbook
        {
            // Any parent that cannot be cast to a Workbook produces null instead of an exception.
            get
            {
                try
                {
                    return Workbook.CreateWrapper((Microsoft.Office.Interop.Excel.Workbook) WrappedObject.Parent, false);
                }
                catch (InvalidCastException)
                {
                    return null;
                }
            }
        }

        public Range Columns => Range.CreateWrapper(WrappedObject.Columns);

        /// <summary>
        /// Reads Columns.Count from Excel once and then serves the cached value until Initialize
        /// clears it.
        /// </summary>
        public int ColumnCount
        {
            get
            {
                if (!_columnCount.HasValue)
                {
                    _columnCount = WrappedObject.Columns.Count;
                }

                return _columnCount.Value;
            }
        }

        public Range Rows => Range.CreateWrapper(WrappedObject.Rows);

        /// <summary>
        /// Reads Rows.Count from Excel once and then serves the cached value until Initialize
        /// clears it.
        /// </summary>
        public int RowCount
        {
            get
            {
                if (!_rowCount.HasValue)
                {
                    _rowCount = WrappedObject.Rows.Count;
                }

                return _rowCount.Value;
            }
        }

        public ChartObjects ChartObjects(object index)
        {
            return FENDALIO.ExcelWrappers.ChartObjects.CreateWrapper((Microsoft.Office.Interop.Excel.ChartObjects)WrappedObject.ChartObjects(index));
        }

        /// <summary>
        /// Passing Type.Missing as the index makes Excel return the whole ChartObjects collection
        /// rather than one item.
        /// </summary>
        public ChartObjects ChartObjects()
        {
            return ChartObjects(Type.Missing);
        }

        public AutoFilter AutoFilter
        {
            get
            {
                var result = WrappedObject.AutoFilter;
                if (result != null)
                {
                    return AutoFilter.CreateWrapper(result);
                }

                ComWrapperHelperFunctions.SafeComRelease(result);
                return null;
            }
        }

        #region $AF$ Getter/Setter for the AutoFilterMode

        /// <summary>
        /// Unlike IsAutoFilterMode, this property exposes both getter and setter of the same Excel
        /// flag.
        /// </summary>
        public bool AutoFilterMode
        {
            get { return WrappedObject.AutoFilterMode; }
            set { WrappedObject.AutoFilterMode = value; }
        }

        #endregion

        #region Index

        public int Index => WrappedObject.Index;

        #endregion

        public Comments Comments
        {
            get
            {
                var result = WrappedObject.Comments;
                if (result != null)
                {
                    return Comments.CreateWrapper(result);
                }

                ComWrapperHelperFunctions.SafeComRelease(result);
                return null;
            }
        }

        /// <summary>
        /// With a target sheet, Excel inserts the copy before it; without one, Excel copies the
        /// sheet into a new workbook.
        /// </summary>
        public void Copy(Worksheet before = null)
        {
            if (before != null)
            {
                WrappedObject.Copy(before.WrappedObject);
            }
            else
            {
                WrappedObject.Copy();
            }
        }

        /// <summary>
        ///     Returns number of hidden columns on the sheet
        /// </summary>
        /// <returns></returns>
        public int GetHiddenColumnsCountOnActiveSheet()
        {
            // Counts over this worksheet's Columns range, checking each column's Hidden flag in
            // turn.
            var hidden = 0;
            using (var columns = Columns)
            {
                // Each column wrapper is disposed right after its Hidden flag is read, so only one
                // is live at a time.
                for (var i = 0; i < columns.Count; i++)
                {
                    using (var column = columns[i])
                    {
                        if (column.Hidden)
                        {
                            hidden++;
                        }
                    }
                }
            }

            return hidden;
        }

        /// <summary>
        ///     Returns union of all rectangles which are hidden when all groups expanded
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="excludeGroups">Whether exclude normally present groups when grouping range to rectangles</param>
        /// <param name="targetRange">If provided then result will be limited only to this range (and returned as sub-range)</param>
        /// <returns></returns>
        public Range GetHiddenRowsColumnsOnActiveSheetWhenGroupesExpanded(RowsColumnsMode mode, bool excludeGroups,
            Range targetRange = null)
        {
            // The helper maps between rows and columns so the same code handles both: it supplies
            // item indices and counts, builds rectangles and turns them back into ranges.
            var modeHelper = new RowsColumnsModeHelper(mode);

            // Target covers the whole sheet's rows or columns, or the full rows or columns that
            // targetRange spans, so partial selections still test complete items.
            Range target = null;
            if (targetRange == null)
            {
                target = modeHelper.Items(this);
            }
            else
            {
                // EntireItem expands targetRange to complete rows or columns, and its Cells
                // wrapper becomes the target; the expanded range itself is disposed.
                using (var range = modeHelper.EntireItem(targetRange))
                {
                    target = range.Cells;
                }
            }

            using (target)
            {
                // Despite the name, this holds the visible cells; the hidden items are whatever
                // remains after the visible areas are removed below.
                using (var hidden = target.SpecialCells(ExcelCellType.xlCellTypeVisible))
                {
                    RectangleF[] scans;
                    // Uses a drawing Region as an interval set along one axis: the starting
                    // rectangle spans every item index of the target with a width of 1. For rows 1
                    // to 10 it spans 1 through 10.
                    using (var all = new Region(
                        modeHelper.CreateRectangle(modeHelper.ItemIndex(target), 1, modeHelper.ItemsCount(target), 1)
                    ))
                    {
                        // If SpecialCells yields null, nothing is excluded and every item of the
                        // target counts as hidden.
                        if (hidden != null)
                        {
                            using (var hiddenAll = hidden.Areas)
                            {
                                foreach (Range range in hiddenAll)
                                {
                                    using (range)
                                    {
                                        var rect = modeHelper.CreateRectangle(modeHelper.ItemIndex(range), 1,
                                            modeHelper.ItemsCount(range), 1);
                                        // Excluding each visible area leaves only the hidden
                                        // spans; with rows 1–3 and 7–10 visible, the region keeps
                                        // rows 4–6.
                                        all.Exclude(rect);
                                    }
                                }
                            }
                        }

                        // An identity Matrix returns the remaining region as non-overlapping
                        // rectangles in item coordinates, one per contiguous hidden span.
                        scans = all.GetRegionScans(new Matrix());
                    }

                    // Stays null when no span is hidden, so callers can get null back.
                    Range result = null;
                    foreach (RectangleF scan in scans)
                    {
                        // Scans come back as floats; rounding restores the whole item indices that
                        // built the region.
                        var rect = Rectangle.Round(scan);
                        using (var range = modeHelper.GetRectangularRange(this, rect))
                        {
                            using (var items = modeHelper.Items(range))
                            {
                                if (result == null)
                                {
                                    result = items.Clone();
                                }
                                else
                                {
                                    // The old result is disposed after the union is built, so only
                                    // one accumulated wrapper is live at any time.
                                    var resultUnion = Range.Union(result, items);
                                    result.Dispose();
                                    result = resultUnion;
                                }
                            }
                        }
                    }

                    // With excludeGroups set, spans covered by outline groups are taken out of the
                    // result.
                    if (excludeGroups)
                    {
                        // The finder scans the hidden range for outline groups and exposes their
                        // From and To positions as markers.
                        var groupsFinder = new OutlineGroupFinder(mode, false);
                        groupsFinder.FindGroups(result);
                        foreach (var groupMarker in groupsFinder.GroupMarkers)
                        {
                            using (var range = modeHelper.GetRectangularRange(this, groupMarker.From, 1, groupMarker.To,
                                1))
                            {
                                // Each subtraction makes a new range and disposes the previous
                                // one; the result can shrink to nothing when groups cover every
                                // hidden span.
                                var subtract = Range.Subtract(result, range);
                                result.Dispose();
                                result = subtract;
                            }
                        }
                    }
                    

                    // The caller owns the returned range and must dispose it.
                    return result;
                }
            }
        }

        /// <summary>
        /// Without a destination Excel pastes at the current selection; with one, the raw interop
        /// range is passed through.
        /// </summary>
        public void Paste(Range destination = null)
        {
            if (destination == null)
            {
                WrappedObject.Paste();
            }
            else
            {
                WrappedObject.Paste(destination.GetUnsafeRange());
            }
        }

        /// <summary>
        /// Uses the named Link argument so Excel pastes a link to the copied source instead of its
        /// values.
        /// </summary>
        public void PasteLink()
        {
            WrappedObject.Paste(Link: true);
        }

        public Application Application => Application.CreateWrapper(WrappedObject.Application);

        /// <summary>
        ///     When searching for specific value which is not a string, it is better to pass value to "What"
        ///     variable rather than valid Range as Excel is acting weird in such situation: https://support.microsoft.com/en-us/kb/845429
        /// </summary>
        /// <param name="After"></param>
        /// <param name="LookIn"></param>
        /// <param name="LookAt"></param>
        /// <param name="SearchOrder"></param>
        /// <param name="MatchCase"></param>
        /// <param name="MatchByte"></param>
        /// <param name="SearchFormat"></param>
        /// <returns></returns>
        public Range Find(object What, object After, object LookIn, object LookAt, object SearchOrder,
            object MatchCase, object MatchByte, object SearchFormat,
            ExcelSearchDirection SearchDirection = ExcelSearchDirection.xlNext)
        {
            // Null arguments become Type.Missing so Excel treats them as omitted and uses its own
            // default or remembered search settings.
            After = After ?? Type.Missing;
            LookIn = LookIn ?? Type.Missing;
            LookAt = LookAt ?? Type.Missing;
            SearchOrder = SearchOrder ?? Type.Missing;
            MatchCase = MatchCase ?? Type.Missing;
            MatchByte = MatchByte ?? Type.Missing;
            SearchFormat = SearchFormat ?? Type.Missing;

            try
            {
                // Note that the interop call takes SearchDirection after SearchOrder, not in the
                // order of this method's parameters.
                var resultRange = Range.CreateWrapper(WrappedObject.Cells.Find(What, After, LookIn, LookAt, SearchOrder,
                    (Microsoft.Office.Interop.Excel.XlSearchDirection)SearchDirection, MatchCase, MatchByte, SearchFormat));
                return resultRange;
            }
            catch
            {
                // Any failure is returned as null, the same as no match, so callers cannot tell an
                // error from a miss.
                return null;
            }
        }

        /// <summary>
        ///     Gets an embedded chart by name and GUID if possible
        /// </summary>
        public Chart GetEmbeddedChart(string chartName, Guid sourceChartGuid)
        {
            // Delegates to the private GetChart overload that checks the name first and falls back
            // to the attached GUID.
            return GetChart(chartName, sourceChartGuid);
        }

        /// <summary>
        /// Takes a name split on underscores, followed by top-left cell, bottom-right cell and
        /// chart type. Each attempt joins one more part into the name and shifts the three
        /// positional fields along: for ["A","B","C3","E9","xlLine"], the first try uses name A
        /// with fields B, C3, E9, and the loop then tries A_B with C3, E9, xlLine.
        /// </summary>
        public Chart GetEmbeddedChart(string[] chartName, string address, Guid sourceChartGuid)
        {
            // The array must hold at least four elements; fewer makes the indexing below throw.
            string builtChartName = chartName[0];
            // Each attempt with a non-empty GUID looks the chart up by GUID first, so a GUID match
            // wins whatever the name split.
            Chart resultChart = GetChart(builtChartName, chartName[1], chartName[2], chartName[3],
                address, sourceChartGuid);
            if (resultChart != null)
            {
                return resultChart;
            }

            // The loop stops at Length − 4 so that index + 3 still points at the last element.
            for (int index = 1; index <= chartName.Length - 4; index++)
            {
                builtChartName += @"_" + chartName[index];
                resultChart = GetChart(builtChartName, chartName[1 + index], chartName[2 + index],
                    chartName[3 + index], address, sourceChartGuid);
                if (resultChart != null)
                {
                    return resultChart;
                }
            }

            return resultChart;
        }

        /// <summary>
        /// Creates the properties wrapper on first access and reuses it until Dispose clears it.
        /// </summary>
        public CustomExcelPropertiesWrapper CustomProperties =>
            _customProperties ?? (_customProperties = new CustomExcelPropertiesWrapper(this));

        /// <summary>
        /// With an empty GUID only the name counts. Otherwise the chart with that name wins if its
        /// attached GUID matches, then any chart carrying the GUID, then the chart with that name
        /// even if its GUID differs. Any exception results in null.
        /// </summary>
        private Chart GetChart(string chartName, Guid chartGuid)
        {
            try
            {
                // An empty GUID carries no identity, so the name lookup result is returned as is.
                if (chartGuid.Equals(Guid.Empty))
                {
                    return GetChartFromName(chartName);
                }

                // The name match is disposed when the block ends, so any branch that returns it
                // hands back a clone.
                using (var chartByName = GetChartFromName(chartName))
                {
                    if (chartByName != null)
                    {
                        // Name and GUID agree, which is the strongest match, so the GUID scan is
                        // skipped.
                        if (LinkingMetadataHelper.GetAttachedChartGuid(chartByName).Equals(chartGuid))
                        {
                            return chartByName.Clone();
                        }
                    }

                    // Falls back to a full scan of the sheet's charts for the GUID, since the name
                    // either matched nothing or matched a chart with another GUID.
                    using (var chartByGuid = GetChart(chartGuid))
                    {
                        if (chartByGuid != null)
                        {
                            return chartByGuid.Clone();
                        }

                        // A name-only match is kept as the last resort when no chart carries the
                        // GUID.
                        if (chartByName != null)
                        {
                            return chartByName.Clone();
                        }
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Names that follow the MELMEFENChart numeric pattern use the looser pattern lookup; all
        /// other names need an exact item match.
        /// </summary>
        private Chart GetChartFromName(string chartName)
        {
            Chart resultChart = null;

            if (IsMELMEFENChart(chartName))
            {
                resultChart = GetMELMEFENChart(chartName);
            }
            else
            {
                resultChart = GetChart(chartName);
            }

            return resultChart;
        }

        /// <summary>
        /// Scans every chart object on the sheet and returns a clone of the first chart whose
        /// attached GUID equals chartGuid, or null if none does.
        /// </summary>
        private Chart GetChart(Guid chartGuid)
        {
            using (var chartObjects = ChartObjects(Type.Missing))
            {
                for (int i = 0; i < chartObjects.Count; i++)
                {
                    using (var chartObject = chartObjects[i])
                    {
                        using (var chart = chartObject.Chart)
                        {
                            // The chart wrapper is disposed at the end of the block, so the match
                            // is returned as a clone.
                            if (LinkingMetadataHelper.GetAttachedChartGuid(chart).Equals(chartGuid))
                            {
                                return chart.Clone();
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a clone of the chart in the chart object with exactly this name, or null when
        /// the collection or item lookup yields nothing.
        /// </summary>
        private Chart GetChart(string chartName)
        {
            using (var chartObjects = ChartObjects(Type.Missing))
            {
                if (chartObjects != null)
                {
                    using (var item = chartObjects.GetItem(chartName))
                    {
                        if (item != null)
                        {
                            using (var chart = item.Chart)
                            {
                                return chart.Clone();
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Tries the GUID first, then looks for a chart object whose name, cell positions, chart
        /// type and, when given, series source ranges all match. Failing that it falls back to
        /// charts that match the name plus position only, then the name plus type and source.
        /// Positions and types are compared as strings, so callers must pass them in the same form
        /// those ToString calls produce.
        /// </summary>
        private Chart GetChart(string chartName, string topLeftCell, string bottomRightCell, string chartType,
            string sourceRangeAddress, Guid chartGuid)
        {
            // Collects the chart objects with the right name that failed the full match, for the
            // two fallback passes below.
            var matchingNameAndPositionCharts = new List<ChartObject>();
            // Every chart object fetched in the loop is recorded here and disposed in finally,
            // including those kept as candidates, which is why candidates are not disposed inside
            // the loop.
            var disposedChartObjects = new List<IDisposable>();
            // A GUID match returns before the try block, so it skips the positional checks.
            if (!chartGuid.Equals(Guid.Empty))
            {
                Chart chartByGuid = GetChart(chartGuid);
                if (chartByGuid != null)
                {
                    return chartByGuid;
                }
            }

            try
            {
                using (var chartObjects = ChartObjects(Type.Missing))
                {
                    // The loop reads each chart object by position and keeps it alive until the
                    // finally block runs.
                    for (int i = 0; i < chartObjects.Count; i++)
                    {
                        var chartObj = chartObjects[i];
                        disposedChartObjects.Add(chartObj);
                        if (chartObj != null && chartObj.Name == chartName)
                        {
                            using (var topLeftChartCell = chartObj.TopLeftCell)
                            using (var bottomRightChartCell = chartObj.BottomRightCell)
                            {
                                // Top-left and bottom-right cells must both match as text before
                                // the chart type is checked.
                                if (topLeftChartCell.ToString().Equals(topLeftCell) &&
                                    bottomRightChartCell.ToString().Equals(bottomRightCell))
                                {
                                    using (var objChart = chartObj.Chart)
                                    {
                                        if (objChart.ChartType.ToString().Equals(chartType))
                                        {
                                            // An empty or null source address turns off the series
                                            // source comparison, so name, position and type alone
                                            // decide.
                                            if (String.IsNullOrEmpty(sourceRangeAddress) ||
                                                objChart.GetSeriesSourceRanges().Equals(sourceRangeAddress))
                                            {
                                                return objChart.Clone();
                                            }
                                        }
                                    }
                                }
                            }

                            // Reached when the full match failed for a chart with the same name;
                            // it becomes a candidate for the fallback passes.
                            matchingNameAndPositionCharts.Add(chartObj);
                        }
                    }
                }

                if (matchingNameAndPositionCharts.Count > 0)
                {
                    // First fallback: name and both corner cells match, ignoring type and source
                    // ranges.
                    foreach (ChartObject item in matchingNameAndPositionCharts)
                    {
                        using (var topLeftItemCell = item.TopLeftCell)
                        using (var bottomRightItemCell = item.BottomRightCell)
                        {
                            if (topLeftItemCell.ToString().Equals(topLeftCell) &&
                                bottomRightItemCell.ToString().Equals(bottomRightCell))
                            {
                                using (var itemChart = item.Chart)
                                {
                                    return itemChart.Clone();
                                }
                            }
                        }
                    }

                    // Second fallback: name, chart type and optional source ranges match, ignoring
                    // position.
                    foreach (ChartObject item in matchingNameAndPositionCharts)
                    {
                        using (var objChart = item.Chart)
                        {
                            if (objChart.ChartType.ToString().Equals(chartType))
                            {
                                if (String.IsNullOrEmpty(sourceRangeAddress) ||
                                    objChart.GetSeriesSourceRanges().Equals(sourceRangeAddress))
                                {
                                    return objChart.Clone();
                                }
                            }
                        }
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so returned charts must be
                // clones that outlive their chart objects.
                DisposableListManager.DisposeAndClear(disposedChartObjects);
            }
        }

        /// <summary>
        /// The pattern is not anchored, so any name that contains it counts, such as
        /// xMELMEFENChart1s2t3y.
        /// </summary>
        private Boolean IsMELMEFENChart(string chartName)
        {
            var melmefenName = new Regex(@"MELMEFENChart(\d+)s(\d+)t(\d+)");
            return melmefenName.IsMatch(chartName);
        }

        /// <summary>
        /// Finds a chart object whose name equals chartName or matches the same pattern with equal
        /// first and second numbers, ignoring the number after t. For example, MELMEFENChart3s7t2
        /// finds MELMEFENChart3s7t9.
        /// </summary>
        private Chart GetMELMEFENChart(string chartName)
        {
            var melmefenName = new Regex(@"MELMEFENChart(\d+)s(\d+)t(\d+)");
            var melmefenMatch = melmefenName.Match(chartName);
            string chartNameMatch = null;

            // The final item lookup by name reuses this collection, so it stays open for the whole
            // search.
            using (var chartObjects = ChartObjects(Type.Missing))
            {
                // The loop does not stop at a match; later items overwrite chartNameMatch, so the
                // last match in collection order is used, even after an exact name match.
                foreach (ChartObject item in chartObjects)
                {
                    if (item.Name == chartName)
                    {
                        chartNameMatch = item.Name;
                    }
                    else if (melmefenName.IsMatch(item.Name))
                    {
                        var match = melmefenName.Match(item.Name);
                        // Group 1 is the number after MELMEFENChart and group 2 the number after
                        // s; group 3 is not compared.
                        if (match.Groups[1].Value == melmefenMatch.Groups[1].Value
                            && match.Groups[2].Value == melmefenMatch.Groups[2].Value)
                        {
                            chartNameMatch = item.Name;
                        }
                    }
                }

                // Null here means no chart matched the name or the pattern, so null is returned.
                if (chartNameMatch != null)
                {
                    using (var item = chartObjects.GetItem(chartNameMatch))
                    {
                        if (item != null)
                        {
                            using (var chart = item.Chart)
                            {
                                return chart.Clone();
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Two wrappers count as equal when they hold the same interop object reference, so names
        /// and indices play no part.
        /// </summary>
        public bool AreWorksheetsEqual(Worksheet worksheetToCompare)
        {
            return WrappedObject == worksheetToCompare.WrappedObject;
        }
    }
}
