/*
 * Wraps an Excel interop range so callers work through wrapper objects, typed enums and exceptions
 * instead of raw COM calls. CreateWrapper reuses a pooled instance when WrapperPoolsManager
 * supplies one and otherwise builds a new one. Initialize clears the lazily filled caches
 * (address, sheet name, cell count, entire-row/column/sheet flags) so the wrapper starts with no
 * answers about an earlier range. Most members forward to the wrapped object and turn the COM code
 * 0x800A03EC into InvalidOperationException or a named exception. Formula writing runs
 * SetFormulas, GetFormattedObjects, ResizeFor, Resize and then Formula, so the range is reshaped
 * to the data before the write.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using Worksheet = FENDALIO.ExcelWrappers.Worksheet;
using Application = FENDALIO.ExcelWrappers.Application;
using Workbook = FENDALIO.ExcelWrappers.Workbook;
using Name = FENDALIO.ExcelWrappers.Name;
using ExcelPictureAppearance = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelPictureAppearance;
using ExcelCopyPictureFormat = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCopyPictureFormat;
using ExcelPasteType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelPasteType;
using ExcelPasteSpecialOperation = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelPasteSpecialOperation;
using ExcelAutoFilterOperator = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelAutoFilterOperator;
using ExcelAutoFillType = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelAutoFillType;
using ExcelDirection = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelDirection;
using ExcelReferenceStyle = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelReferenceStyle;
using ExcelConstants = FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelConstants;
using AggregatedBoolResult = FENDALIO.OfficeWrappers.OfficeWrapperEnums.AggregatedBoolResult;
using System.Reflection;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Exceptions;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using FENDALIO.Utilities;
using Microsoft.CSharp.RuntimeBinder;
using System.Text;
using FENDALIO.ExcelWrappers.Utils;
using System.Linq;
using FENDALIO.PlatformInvoke;
using FENDALIO.OfficeWrappers;
using MITEZA.Localization;
using CultureInfo = System.Globalization.CultureInfo;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Represents an Excel Range object.
    /// </summary>
    public class Range : ComWrapper<global::Microsoft.Office.Interop.Excel.Range>, IEnumerable<Cell>, IEnumerableComWrapperLarge<Cell>
    {
        #region Member variables
        /// <summary>
        /// Built on the first read of Address and reused by later reads until Initialize or Dispose
        /// clears it.
        /// </summary>
        private Address _address;
        /// <summary>
        /// Filled by WorksheetName on first use; Intersect compares this name for both ranges, so
        /// the sheet is fetched from Excel only once per wrapper.
        /// </summary>
        private string _worksheetName;
        /// <summary>
        /// Cell count taken once from the int-typed Count by CellCount; it stays null until first
        /// asked for.
        /// </summary>
        private int? _cellCount;
        /// <summary>
        /// Null means not computed yet; IsEntireRow fills it by comparing this range's column count
        /// with the sheet's.
        /// </summary>
        private bool? _isEntireRow;
        /// <summary>
        /// Null until IsEntireColumn compares this range's row count with the sheet's row count.
        /// </summary>
        private bool? _isEntireColumn;
        /// <summary>
        /// Derived from the two flags above on first use, so reading IsEntireWorksheet also fills
        /// both of them.
        /// </summary>
        private bool? _isEntireWorksheet;
        #endregion

        #region Initialization

        /// <summary>
        /// Creates the wrapper object for a Range object.
        /// </summary>
        /// <param name="wrappedObject">The object to wrap.</param>
        /// <returns>The wrapper object, or null if no wrapper was necessary.</returns>
        public static Range CreateWrapper(global::Microsoft.Office.Interop.Excel.Range wrappedObject)
        {
            // A wrapper taken from the pool is pointed at the new interop object; when the pool
            // gives nothing a fresh wrapper is built. Callers cannot tell the two paths apart,
            // which is why the caches must start empty either way.
            Range wrapper = WrapperPoolsManager.GetWrapper(typeof(Range)) as Range;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Range(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Resets every cache field to null; a wrapper that kept them would report the previous
        /// range's address, sheet name, cell count and entire-row/column answers.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            _address = null;
            _worksheetName = null;
            _cellCount = null;
            _isEntireRow = null;
            _isEntireColumn = null;
            _isEntireWorksheet = null;
        }

        #endregion

        #region Constructors

        protected Range(global::Microsoft.Office.Interop.Excel.Range wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        /// <summary>
        /// Creates a new wrapper around the same Excel range.
        /// </summary>
        public Range Clone()
        {
            // The interop object goes through the reference-count helper before being wrapped
            // again, giving a second wrapper over the same range; Subtract relies on this to keep
            // a cell after the using block disposes that cell's own wrapper.
            return CreateWrapper((global::Microsoft.Office.Interop.Excel.Range)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        /// <summary>
        /// Gets the wrapped Excel range.
        /// </summary>
        public global::Microsoft.Office.Interop.Excel.Range GetUnsafeRange()
        {
            // Hands out the raw interop range, so the caller works outside this class's error
            // translation and caches.
            return WrappedObject;
        }

        /// <summary>
        /// Returns the intersection of two ranges, or null if they do not belong to the same worksheet.
        /// </summary>
        public static Range Intersect(Range r1, Range r2)
        {
            // Every application, worksheet and workbook wrapper obtained in this method is
            // disposed by its using block before the method returns.
            using (Application app1 = r1.Application)
            using (Application app2 = r2.Application)
            {
                // Checks run from widest to narrowest: same Excel instance by window handle, same
                // workbook, then same sheet. Excel's Intersect is called only when all three
                // match, so Sheet1!A1:B2 against Sheet2!A1 returns null with no Intersect call to
                // Excel.
                if (app1.Handle != app2.Handle)
                {
                    return null;
                }

                using (Worksheet sheet1 = r1.Worksheet)
                using (Worksheet sheet2 = r2.Worksheet)
                using (Workbook book1 = sheet1.Workbook)
                using (Workbook book2 = sheet2.Workbook)
                {
                    // Workbooks are compared by FullName, which includes the folder, so two open
                    // files with the same name in different folders count as different workbooks.
                    if (book1.FullName != book2.FullName)
                    {
                        return null;
                    }
                }

                // WorksheetName is cached on each wrapper, so after the first use this comparison
                // needs no COM call.
                if (r1.WorksheetName != r2.WorksheetName)
                {
                    return null;
                }

                // A null result from here is what Subtract, HasOverlappings and TrimToUsedRange
                // read as no shared cells.
                return app1.Intersect(r1, r2);
            }
        }

        /// <summary>
        /// Returns the union of two ranges.
        /// </summary>
        public static Range Union(Range r1, Range r2)
        {
            // Excel is asked through the first range's application; unlike Intersect, nothing
            // checks that both ranges share an instance, workbook or sheet.
            using (Application app = r1.Application)
            {
                return app.Union(r1, r2);
            }
        }

        /// <summary>
        /// Returns the cells of the first range that are not part of the second range, or null if there are none.
        /// </summary>
        public static Range Subtract(Range r1, Range r2)
        {
            // Walks every cell of every area of r1 and keeps those that r2 does not touch, growing
            // the result by one Union per kept cell. Example: r1 = A1:A3 and r2 = A2 keeps A1,
            // then unions A3, giving A1,A3. With n kept cells this makes n-1 Union calls plus one
            // Intersect per cell, so large ranges are slow.
            Range result = null;
            using (Areas areas = r1.Areas)
            {
                foreach (Range area in areas)
                {
                    using (area)
                    using (Range cells = area.Cells)
                    {
                        foreach (Range cell in cells)
                        {
                            // The loop variable is disposed at the end of each pass, which is why
                            // a kept cell is cloned rather than stored directly.
                            using (cell)
                            using (Range intersection = Intersect(cell, r2))
                            {
                                // A non-null intersection means the cell overlaps r2, so it is
                                // left out of the result.
                                if (intersection != null)
                                {
                                    continue;
                                }

                                if (result == null)
                                {
                                    result = cell.Clone();
                                    continue;
                                }

                                // The new union replaces the old result, whose wrapper is disposed
                                // so only one result wrapper stays alive per step.
                                Range union = Union(result, cell);
                                result.Dispose();
                                result = union;
                            }
                        }
                    }
                }
            }
            // Null when every cell of r1 lies in r2.
            return result;
        }

        public Application Application
        {
            get
            {
                // Null when the wrapper holds no interop object; the callers in this class dispose
                // the returned wrapper through using blocks.
                if (WrappedObject != null)
                {
                    return Application.CreateWrapper(WrappedObject.Application);
                }
                return null;
            }
        }

        public Address Address
        {
            get
            {
                // Created on first access and shared by every later read on this wrapper.
                return _address ?? (_address = new Address(this));
            }
        }

        public bool AllowEdit
        {
            get
            {
                try
                {
                    // A DBNull answer from Excel falls through to the final false.
                    object allowEdit = WrappedObject.AllowEdit;
                    if (!Convert.IsDBNull(allowEdit))
                    {
                        return Convert.ToBoolean(allowEdit);
                    }
                }
                catch (COMException exception)
                {
                    // Only this error code becomes an InvalidOperationException; any other COM
                    // error is swallowed and the getter returns false.
                    if (exception.ErrorCode == unchecked((int)0x800A03EC))
                    {
                        throw new InvalidOperationException(ResourceStrings.UnableTogetAllowEditPropertyOfSelectionException);
                    }
                }
                return false;
            }
        }

        public Range Depenedents
        {
            get
            {
                // The native dependents check runs first so the interop Dependents property is
                // read only when there is something to return; with no dependents the result is
                // null.
                if (HasDependents)
                {
                    global::Microsoft.Office.Interop.Excel.Range dependents = WrappedObject.Dependents;
                    if (dependents != null)
                    {
                        return CreateWrapper(dependents);
                    }
                }
                return null;
            }
        }

        public Borders Borders
        {
            get
            {
                // The Borders wrapper receives this range along with the interop borders object.
                return Borders.CreateWrapper(WrappedObject.Borders, this);
            }
        }

        public Style Style
        {
            get
            {
                // Excel returns Style as object, so it is cast to the interop Style before
                // wrapping.
                return Style.CreateWrapper((global::Microsoft.Office.Interop.Excel.Style)WrappedObject.Style);
            }
        }

        public Characters GetCharacters(object start, object length)
        {
            // Start and length go to Excel untouched, so Type.Missing can be passed for either to
            // use Excel's default.
            return Characters.CreateWrapper(WrappedObject.get_Characters(start, length));
        }

        public Cell GetCell(int rowIndex, int columnIndex)
        {
            // Indexes are 1-based and relative to the range's top-left cell: GetCell(1, 1) is that
            // cell, and GetCell(2, 3) is one row down and two columns right of it.
            return Cell.CreateWrapper((global::Microsoft.Office.Interop.Excel.Range)WrappedObject.Cells[rowIndex, columnIndex]);
        }

        public int CellCount
        {
            get
            {
                // Read once and reused. Excel's int Count fails on ranges with more cells than an
                // int holds, such as a whole sheet, which is why IsRangeASingleCell and IsEmpty
                // rule out whole rows, columns and sheets before reaching this property.
                if (!_cellCount.HasValue)
                {
                    _cellCount = WrappedObject.Count;
                }
                return _cellCount.Value;
            }
        }

        public Worksheets Worksheets
        {
            get
            {
                // Goes range, then sheet, then workbook; the intermediate wrappers are disposed
                // and only the Worksheets wrapper is handed back.
                using (Worksheet sheet = Worksheet)
                using (Workbook book = sheet.Workbook)
                {
                    return book.Worksheets;
                }
            }
        }

        public Hyperlinks Hyperlinks
        {
            get
            {
                return Hyperlinks.CreateWrapper(WrappedObject.Hyperlinks);
            }
        }

        public void ClearHyperlinks()
        {
            WrappedObject.ClearHyperlinks();
        }

        public int RowCount
        {
            get
            {
                // A temporary Rows wrapper is built and disposed for each read; unlike CellCount,
                // the result is not cached.
                using (Range rows = Rows)
                {
                    return rows.Count;
                }
            }
        }

        public int Count
        {
            get
            {
                // Not cached and limited to int; CountLarge below covers ranges too large for it.
                return WrappedObject.Count;
            }
        }

        public long CountLarge
        {
            get
            {
                // Excel returns CountLarge as object, so it is cast to long here.
                return (long)WrappedObject.CountLarge;
            }
        }

        public int ColumnCount
        {
            get
            {
                using (Range columns = Columns)
                {
                    return columns.Count;
                }
            }
        }

        public bool? MergeCells
        {
            get
            {
                // Excel reports a mix of merged and unmerged cells as DBNull, which this property
                // returns as null.
                if (Convert.IsDBNull(WrappedObject.MergeCells))
                {
                    return null;
                }
                return (bool)WrappedObject.MergeCells;
            }
            set
            {
                WrappedObject.MergeCells = value;
            }
        }

        public AggregatedBoolResult MergeCellsAggregated
        {
            get
            {
                // Same reading as MergeCells, but the mixed case maps to
                // AggregatedBoolResult.Mixed instead of null.
                if (Convert.IsDBNull(WrappedObject.MergeCells))
                {
                    return AggregatedBoolResult.Mixed;
                }
                return BoolToAggregatedBoolResult((bool)WrappedObject.MergeCells);
            }
            set
            {
                // Writing Mixed leaves the range unchanged, so a value read from the getter can
                // always be written back without effect.
                if (value != AggregatedBoolResult.Mixed)
                {
                    WrappedObject.MergeCells = AggregatedBoolResultToBool(value);
                }
            }
        }

        public static AggregatedBoolResult BoolToAggregatedBoolResult(bool b)
        {
            if (b)
            {
                return AggregatedBoolResult.True;
            }
            return AggregatedBoolResult.False;
        }

        public static bool AggregatedBoolResultToBool(AggregatedBoolResult b)
        {
            // Mixed has no boolean meaning, so callers must check for it before converting.
            if (b == AggregatedBoolResult.Mixed)
            {
                throw new InvalidOperationException(ResourceStrings.BooleanValueUndefinedException);
            }
            return b == AggregatedBoolResult.True;
        }

        public Range MergeArea
        {
            get
            {
                return CreateWrapper(WrappedObject.MergeArea);
            }
        }

        public bool HasPrecedents
        {
            get
            {
                // Answered by the native helper working on the interop object, not by an interop
                // property.
                return NativeImports.RangeHasPrecedents(WrappedObject);
            }
        }

        public bool HasDependents
        {
            get
            {
                return NativeImports.RangeHasDependents(WrappedObject);
            }
        }

        public object Formula
        {
            get
            {
                return WrappedObject.Formula;
            }
            set
            {
                try
                {
                    WrappedObject.Formula = value;
                }
                catch (COMException exception)
                {
                    // Within this error code the message text chooses the exception: the two known
                    // messages are passed on, and anything else gets a general message. COM errors
                    // with other codes are swallowed.
                    if (exception.ErrorCode == unchecked((int)0x800A03EC))
                    {
                        if (exception.Message.Contains("You cannot change part of an array"))
                        {
                            throw new InvalidOperationException("You cannot change part of an array.");
                        }
                        if (exception.Message.Contains("Cannot make changes to a table or XML mapping when multiple sheets are selected."))
                        {
                            throw new InvalidOperationException("Cannot make changes to a table or XML mapping when multiple sheets are selected.");
                        }
                        throw new InvalidOperationException("Unable to set the formula to the Range.");
                    }
                }
            }
        }

        public object Value
        {
            get
            {
                // Type.Missing asks for the default value type, so dates come back as DateTime;
                // Value2 below returns them as raw numbers.
                return WrappedObject.get_Value(Type.Missing);
            }
            set
            {
                WrappedObject.set_Value(Type.Missing, value);
            }
        }

        public object Value2
        {
            get
            {
                return WrappedObject.Value2;
            }
            set
            {
                WrappedObject.Value2 = value;
            }
        }

        /// <summary>
        /// Gets / sets the value of the range as XML spreadsheet data.
        /// </summary>
        public string ValueXml
        {
            get
            {
                // The XML spreadsheet data type makes Excel return and accept the whole range as
                // one XML string instead of cell values.
                return (string)WrappedObject.get_Value(XlRangeValueDataType.xlRangeValueXMLSpreadsheet);
            }
            set
            {
                WrappedObject.set_Value(XlRangeValueDataType.xlRangeValueXMLSpreadsheet, value);
            }
        }

        public string Text
        {
            get
            {
                // The as cast yields null whenever Excel returns something other than a string;
                // GetCellText calls ToString on this result.
                return WrappedObject.Text as string;
            }
        }

        public int Column
        {
            get
            {
                return WrappedObject.Column;
            }
        }

        public Range EntireColumn
        {
            get
            {
                return CreateWrapper(WrappedObject.EntireColumn);
            }
        }

        public void TrySetEntireColumnHidden(bool hidden)
        {
            Range entireColumn = null;
            // Failures while getting the whole column or setting Hidden are logged, not thrown,
            // and the finally block disposes the column wrapper on both paths.
            try
            {
                entireColumn = CreateWrapper(WrappedObject.EntireColumn);
                // Goes through the wrapper's Hidden setter, so its COM error mapping applies
                // before the exception reaches the log.
                entireColumn.Hidden = hidden;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
            finally
            {
                if (entireColumn != null)
                {
                    entireColumn.Dispose();
                }
            }
        }

        public Range Columns
        {
            get
            {
                return CreateWrapper(WrappedObject.Columns);
            }
        }

        public int Row
        {
            get
            {
                return WrappedObject.Row;
            }
        }

        public Range EntireRow
        {
            get
            {
                return CreateWrapper(WrappedObject.EntireRow);
            }
        }

        public Range Rows
        {
            get
            {
                return CreateWrapper(WrappedObject.Rows);
            }
        }

        public void TrySetEntireRowHidden(bool hidden)
        {
            Range entireRow = null;
            try
            {
                // Same pattern as TrySetEntireColumnHidden, applied to the whole rows of this
                // range.
                entireRow = CreateWrapper(WrappedObject.EntireRow);
                entireRow.Hidden = hidden;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
            finally
            {
                if (entireRow != null)
                {
                    entireRow.Dispose();
                }
            }
        }

        public Range Cells
        {
            get
            {
                return CreateWrapper(WrappedObject.Cells);
            }
        }

        /// <summary>
        /// Gets the range as a cell if it is a single cell; otherwise null.
        /// </summary>
        public Cell SingleCell
        {
            get
            {
                // Whole rows, columns and sheets are excluded before the cell count is read, so
                // only a true one-cell range is wrapped as a Cell.
                if (IsRangeASingleCell)
                {
                    return Cell.CreateWrapper(WrappedObject.Cells);
                }
                return null;
            }
        }

        public string WorksheetName
        {
            get
            {
                // The name is fetched once and cached; Initialize and Dispose clear it.
                if (_worksheetName != null)
                {
                    return _worksheetName;
                }

                using (Worksheet sheet = Worksheet)
                {
                    _worksheetName = sheet.Name;
                    return _worksheetName;
                }
            }
        }

        public Worksheet Worksheet
        {
            get
            {
                return Worksheet.CreateWrapper(WrappedObject.Worksheet);
            }
        }

        public Areas Areas
        {
            get
            {
                return Areas.CreateWrapper(WrappedObject.Areas);
            }
        }

        public Font Font
        {
            get
            {
                return Font.CreateWrapper(WrappedObject.Font);
            }
        }

        public Validation Validation
        {
            get
            {
                return Validation.CreateWrapper(WrappedObject.Validation);
            }
        }

        public bool Hidden
        {
            get
            {
                try
                {
                    return Convert.ToBoolean(WrappedObject.Hidden);
                }
                catch (COMException exception)
                {
                    // Only this error code is mapped; other COM errors make the getter return
                    // false.
                    if (exception.ErrorCode == unchecked((int)0x800A03EC))
                    {
                        throw new InvalidOperationException(ResourceStrings.UnableToSetHiddenPropertyOfNonEntireRowOrColumnSelection);
                    }
                }
                return false;
            }
            set
            {
                try
                {
                    // The setter maps the same code to the same message and swallows other COM
                    // errors.
                    WrappedObject.Hidden = value;
                }
                catch (COMException exception)
                {
                    if (exception.ErrorCode == unchecked((int)0x800A03EC))
                    {
                        throw new InvalidOperationException(ResourceStrings.UnableToSetHiddenPropertyOfNonEntireRowOrColumnSelection);
                    }
                }
            }
        }

        public double Width
        {
            get
            {
                // -1 stands for a DBNull width, where Excel gives no single value; callers must
                // treat it as no value.
                if (!Convert.IsDBNull(WrappedObject.Width))
                {
                    return (double)WrappedObject.Width;
                }
                return -1;
            }
        }

        public double Height
        {
            get
            {
                // Same -1 marker as Width when Excel gives DBNull for the height.
                if (!Convert.IsDBNull(WrappedObject.Height))
                {
                    return (double)WrappedObject.Height;
                }
                return -1;
            }
        }

        public Interior Interior
        {
            get
            {
                return Interior.CreateWrapper(WrappedObject.Interior);
            }
        }

        [Obsolete("This property has been replaced with HorizontalAlignmentAggregated property")]
        public ExcelConstants? HorizontalAlignment
        {
            get
            {
                // Obsolete form: a DBNull (mixed alignment) becomes null instead of
                // ExcelConstants.Mixed.
                if (WrappedObject.HorizontalAlignment is DBNull)
                {
                    return null;
                }
                return (ExcelConstants)WrappedObject.HorizontalAlignment;
            }
            set
            {
                WrappedObject.HorizontalAlignment = value;
            }
        }

        public ExcelConstants HorizontalAlignmentAggregated
        {
            get
            {
                // Mixed alignment across the cells reads as ExcelConstants.Mixed; writing Mixed
                // back is ignored by the setter.
                if (WrappedObject.HorizontalAlignment is DBNull)
                {
                    return ExcelConstants.Mixed;
                }
                return (ExcelConstants)WrappedObject.HorizontalAlignment;
            }
            set
            {
                if (value != ExcelConstants.Mixed)
                {
                    WrappedObject.HorizontalAlignment = value;
                }
            }
        }

        [Obsolete("This property has been replaced with VerticalAlignmentAggregated property")]
        public ExcelConstants? VerticalAlignment
        {
            get
            {
                if (WrappedObject.VerticalAlignment is DBNull)
                {
                    return null;
                }
                return (ExcelConstants)WrappedObject.VerticalAlignment;
            }
            set
            {
                WrappedObject.VerticalAlignment = value;
            }
        }

        public ExcelConstants VerticalAlignmentAggregated
        {
            get
            {
                // Same mapping as HorizontalAlignmentAggregated, for the vertical setting.
                if (WrappedObject.VerticalAlignment is DBNull)
                {
                    return ExcelConstants.Mixed;
                }
                return (ExcelConstants)WrappedObject.VerticalAlignment;
            }
            set
            {
                if (value != ExcelConstants.Mixed)
                {
                    WrappedObject.VerticalAlignment = value;
                }
            }
        }

        public bool? WrapText
        {
            get
            {
                // DBNull here means the cells disagree and is reported as null; Orientation,
                // AddIndent, IndentLevel and ShrinkToFit follow the same rule.
                if (Convert.IsDBNull(WrappedObject.WrapText))
                {
                    return null;
                }
                return (bool)WrappedObject.WrapText;
            }
            set
            {
                WrappedObject.WrapText = value;
            }
        }

        public int? Orientation
        {
            get
            {
                if (WrappedObject.Orientation is DBNull)
                {
                    return null;
                }
                return (int)WrappedObject.Orientation;
            }
            set
            {
                WrappedObject.Orientation = value;
            }
        }

        public bool? AddIndent
        {
            get
            {
                if (Convert.IsDBNull(WrappedObject.AddIndent))
                {
                    return null;
                }
                return (bool)WrappedObject.AddIndent;
            }
            set
            {
                WrappedObject.AddIndent = value;
            }
        }

        public ExcelConstants ReadingOrder
        {
            get
            {
                // No DBNull check: the cast expects Excel to return one numeric reading order for
                // the whole range.
                return (ExcelConstants)WrappedObject.ReadingOrder;
            }
            set
            {
                // Written as the int value of the wrapper enum, so its numbers must match Excel's
                // reading-order constants.
                WrappedObject.ReadingOrder = (int)value;
            }
        }

        public int? IndentLevel
        {
            get
            {
                if (WrappedObject.IndentLevel is DBNull)
                {
                    return null;
                }
                return (int)WrappedObject.IndentLevel;
            }
            set
            {
                WrappedObject.IndentLevel = value;
            }
        }

        public bool? ShrinkToFit
        {
            get
            {
                if (Convert.IsDBNull(WrappedObject.ShrinkToFit))
                {
                    return null;
                }
                return (bool)WrappedObject.ShrinkToFit;
            }
            set
            {
                WrappedObject.ShrinkToFit = value;
            }
        }

        public double OutlineLevel
        {
            get
            {
                // 1 is the result when Excel gives DBNull, raises a COM error or returns a
                // non-double; ExpandGroupingForRowOrColumm treats level 1 as not grouped.
                double level = 1;
                try
                {
                    if (!(WrappedObject.OutlineLevel is DBNull))
                    {
                        level = (double)WrappedObject.OutlineLevel;
                    }
                }
                catch (COMException)
                {
                }
                catch (InvalidCastException)
                {
                }
                return level;
            }
            set
            {
                WrappedObject.OutlineLevel = value;
            }
        }

        public bool ShowDetail
        {
            get
            {
                // Defaults to true (details shown) on DBNull, a COM error or a non-bool answer.
                bool showDetail = true;
                try
                {
                    if (!(WrappedObject.ShowDetail is DBNull))
                    {
                        showDetail = (bool)WrappedObject.ShowDetail;
                    }
                }
                catch (COMException)
                {
                }
                catch (InvalidCastException)
                {
                }
                return showDetail;
            }
            set
            {
                WrappedObject.ShowDetail = value;
            }
        }

        public Comment Comment
        {
            get
            {
                // A null interop comment means the range has none, and no wrapper is created.
                global::Microsoft.Office.Interop.Excel.Comment comment = WrappedObject.Comment;
                if (comment == null)
                {
                    return null;
                }
                return Comment.CreateWrapper(comment);
            }
        }

        public string PrefixCharacter
        {
            get
            {
                // Null when Excel gives DBNull or raises a COM error.
                string prefix = null;
                try
                {
                    if (!(WrappedObject.PrefixCharacter is DBNull))
                    {
                        prefix = (string)WrappedObject.PrefixCharacter;
                    }
                }
                catch (COMException)
                {
                }
                return prefix;
            }
        }

        public string FormulaArray
        {
            get
            {
                // Null on DBNull, a COM error or a non-string answer.
                string formulaArray = null;
                try
                {
                    if (!(WrappedObject.FormulaArray is DBNull))
                    {
                        formulaArray = (string)WrappedObject.FormulaArray;
                    }
                }
                catch (COMException)
                {
                }
                catch (InvalidCastException)
                {
                }
                return formulaArray;
            }
            set
            {
                WrappedObject.FormulaArray = value;
            }
        }

        /// <summary>
        /// Gets the external absolute address of every cell as a reference formula, or null if it cannot be determined.
        /// </summary>
        public string[,] AddressArray
        {
            get
            {
                try
                {
                    // The array is 0-based while Excel's Item is 1-based, so cell (row, column)
                    // lands at [row-1, column-1]; a 2x3 range gives a string[2, 3].
                    string[,] addresses = new string[RowCount, ColumnCount];
                    int rowCount = RowCount;
                    int columnCount = ColumnCount;
                    for (int row = 1; row <= rowCount; row++)
                    {
                        for (int column = 1; column <= columnCount; column++)
                        {
                            // The arguments give an absolute, external A1 reference that includes
                            // workbook and sheet, and the leading = turns each entry into a
                            // reference formula. A COM error anywhere in the loop discards the
                            // partial array and yields null.
                            addresses[row - 1, column - 1] = "=" + ((global::Microsoft.Office.Interop.Excel.Range)WrappedObject.get_Item(row, column)).get_Address(true, true, XlReferenceStyle.xlA1, true, false);
                        }
                    }
                    return addresses;
                }
                catch (COMException)
                {
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the displayed text of the cell. Error cells give an empty string.
        /// </summary>
        public string GetCellText()
        {
            // The ISERROR check comes first, so error cells give an empty string before Text,
            // Value and Value2 are ever read.
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                try
                {
                    if (wf.IsError(WrappedObject))
                    {
                        return "";
                    }
                }
                catch (InvalidCastException ex)
                {
                    // Only an InvalidCastException with this HRESULT is logged and passed over,
                    // letting the text path continue; any other cast failure is rethrown.
                    if (ex.HResult == unchecked((int)0x80004002))
                    {
                        Logger.Default.Error("Catching Native unknown error calling into worksheetFunction.IsError - " + ex.Message);
                    }
                    else
                    {
                        throw;
                    }
                }

                // Text is the displayed string and is kept unless it differs from the string form
                // of Value2.
                string cellText = Text.ToString();
                object value = Value;
                object value2 = Value2;
                try
                {
                    // The comparison is trimmed and case-insensitive in the current culture.
                    // Example: 1234.5 displayed as 1,234.50 differs from 1234.5, so the result
                    // becomes Value.ToString(). A date cell, whose Value is DateTime and Value2 a
                    // double, is rebuilt from the OLE Automation date as a short date string
                    // instead.
                    if (value2 != null && string.Compare(Text.Trim(), Value2.ToString().Trim(), StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        if (value is DateTime && value2 is double)
                        {
                            cellText = DateTime.FromOADate((double)value2).ToShortDateString();
                        }
                        else
                        {
                            cellText = value.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the comparison are logged and the displayed Text is returned.
                    Logger.Default.Error(ex);
                }
                return cellText;
            }
        }

        /// <summary>
        /// Returns true if no cell of the range holds a value.
        /// </summary>
        public bool AreValuesEmpty()
        {
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                // COUNTA counts every non-empty cell, including formulas that return an empty
                // string, so such cells make this false; IsEmpty treats them as empty.
                return wf.CountA(WrappedObject) == 0;
            }
        }

        /// <summary>
        /// Joins the text of all cells of the given range with the given separator.
        /// </summary>
        public string GetRangeText(Range rw, string range_values_separator)
        {
            // Works on the rw argument, not on this range. A null rw or any failure, which is
            // logged, gives an empty string.
            string rangeText = "";
            string joined = "";
            if (rw == null)
            {
                return "";
            }

            try
            {
                int rowCount = rw.RowCount;
                int columnCount = rw.ColumnCount;
                for (int row = 1; row <= rowCount; row++)
                {
                    for (int column = 1; column <= columnCount; column++)
                    {
                        using (Cell cell = rw.GetCell(row, column))
                        {
                            // Every cell is prefixed with the separator, and the first separator
                            // is cut off afterwards. Example: separator ", " and cells a and b
                            // build ", a, b", then Substring(2) returns "a, b". A null separator
                            // concatenates as nothing and cuts zero characters.
                            joined = joined + range_values_separator + cell.GetCellText();
                        }
                    }
                }
                rangeText = joined.Substring((range_values_separator ?? string.Empty).Length);
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex);
            }
            return rangeText;
        }

        /// <summary>
        /// Gets the range with the specified name of the active worksheet.
        /// </summary>
        public Range this[string regionName]
        {
            get
            {
                // Resolved by the interop Range property of this range, so an A1 address is read
                // relative to this range's top-left cell.
                return CreateWrapper(WrappedObject.get_Range(regionName));
            }
        }
        /// <summary>
        /// Returns a cell from the data set. Supports IEnumerable. Combine with "For Each".
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public Cell this[long index]
        {
            // index is zero-based and checked against CountLarge, then shifted by one for Excel's
            // 1-based Item: index 0 returns the first cell and index CountLarge-1 the last.
            get
            {
                // Check the given index.
                if (index < 0 || index > this.CountLarge - 1)
                {
                    throw new IndexOutOfRangeException(
                        string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count,
                            ResourceStrings.Ranges));
                }

                return Cell.CreateWrapper((global::Microsoft.Office.Interop.Excel.Range)WrappedObject.get_Item(index + 1, System.Type.Missing));
            }
        }

        #region IEnumerable<CellWrapper> members

        /// <summary>
        /// Returns an IEnumerator to iterate through the Range with "foreach".
        /// </summary>
        /// <returns>An IEnumerator used for iteration.</returns>
        public System.Collections.Generic.IEnumerator<Cell> GetEnumerator()
        {
            return new ComWrapperEnumeratorLarge<Cell>(this);
        }

        #endregion member Group: IEnumerable<CellWrapper>

        #region IEnumerable member

        /// <summary>
        /// Returns an IEnumerator to iterate through the Range with "for".
        /// </summary>
        /// <returns>An IEnumerator used for iteration.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        public object ColumnWidth
        {
            get
            {
                // Returned as object because Excel gives DBNull when the widths differ across the
                // range; RowHeight below behaves the same way.
                return WrappedObject.ColumnWidth;
            }
            set
            {
                WrappedObject.ColumnWidth = value;
            }
        }

        public object RowHeight
        {
            get
            {
                return WrappedObject.RowHeight;
            }
            set
            {
                WrappedObject.RowHeight = value;
            }
        }

        /// <summary>
        /// Deletes the range, shifting the remaining cells in the given direction.
        /// </summary>
        public void Delete(global::Microsoft.Office.Interop.Excel.XlDeleteShiftDirection xlDeleteShiftDirection)
        {
            try
            {
                WrappedObject.Delete(xlDeleteShiftDirection);
            }
            catch (COMException exception)
            {
                // The array message becomes CannotChangePartOfArrayException. The decimal constant
                // -2146827284 equals the hex code tested first, so the same code with any other
                // message becomes the protected-workbook exception. Other COM errors end here
                // without logging, and non-COM exceptions are logged.
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode &&
                    !string.IsNullOrEmpty(exception.Message) && exception.Message.Contains("You cannot change part of an array"))
                {
                    throw new CannotChangePartOfArrayException(ResourceStrings.CannotChangePartOfArray);
                }
                else if (-2146827284 == exception.ErrorCode)
                {
                    throw new InvalidOperationException(ResourceStrings.DeleteFailedWorkbookProtected);
                }
            }
            catch (Exception ex)
            {
                // Delete failed - Probably not much we can do here.
                Logger.Default.Error(ex);
            }

        }

        public string GetAddressLocal(ExcelReferenceStyle xlReferenceStyle)
        {
            // Absolute row and column are used by default.
            return (GetAddressLocal(true, true, xlReferenceStyle));
        }

        public string GetAddressLocal(bool rowAbsolute, bool columnAbsolute, ExcelReferenceStyle xlReferenceStyle)
        {
            // The local address uses the user's language settings, unlike get_Address; the
            // external and relative-to arguments are left to Excel's defaults.
            return WrappedObject.get_AddressLocal(rowAbsolute, columnAbsolute, (XlReferenceStyle)xlReferenceStyle,
                Type.Missing, Type.Missing);
        }


        public bool? UseStandardWidth
        {
            get
            {
                // DBNull, where the cells disagree, becomes null; otherwise the value is converted
                // to bool. UseStandardHeight follows the same rule.
                return WrappedObject.UseStandardWidth is DBNull ? (bool?)null : Convert.ToBoolean(WrappedObject.UseStandardWidth);
            }
            set
            {
                WrappedObject.UseStandardWidth = value;
            }
        }

        public bool? UseStandardHeight
        {
            get
            {
                return WrappedObject.UseStandardHeight is DBNull ? (bool?)null : Convert.ToBoolean(WrappedObject.UseStandardHeight);
            }
            set
            {
                WrappedObject.UseStandardHeight = value;
            }
        }

        public string GetAddressLocal(bool rowAbsolute, bool columnAbsolute, bool external)
        {
            // The style is fixed to A1 here, and the caller chooses whether workbook and sheet are
            // included.
            return WrappedObject.get_AddressLocal(rowAbsolute, columnAbsolute, XlReferenceStyle.xlA1,
                external, Type.Missing);
        }

        public bool Locked
        {
            get
            {
                // A mixed (DBNull) lock state counts as locked.
                return (Convert.IsDBNull(WrappedObject.Locked) || (bool)WrappedObject.Locked);
            }
            set
            {
                WrappedObject.Locked = value;
            }
        }

        public bool HasHiddenColumns
        {
            get
            {
                using (Range entireColumns = Columns)
                {
                    // Each step uses the zero-based long indexer, which asks Excel for column
                    // colIndex+1 of the Columns range, then reads Hidden; the loop stops at the
                    // first hidden column. Hidden can throw InvalidOperationException for the
                    // mapped COM error.
                    for (int colIndex = 0; colIndex < entireColumns.Count; colIndex++)
                    {
                        using (Range col = entireColumns[colIndex])
                        {
                            if (col.Hidden)
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool HasHiddenRows
        {
            get
            {
                using (Range entireRows = Rows)
                {
                    // Same walk as HasHiddenColumns, over the Rows of this range.
                    for (int rowIndex = 0; rowIndex < entireRows.Count; rowIndex++)
                    {
                        using (Range row = entireRows[rowIndex])
                        {
                            if (row.Hidden)
                                return true;
                        }
                    }
                }
                return false;
            }
        }

        public bool HasOverlappings
        {
            get
            {
                using (Areas areas = Areas)
                {
                    // Only ranges with several areas can overlap. Every pair (i, j) with i < j is
                    // tested once, so 4 areas mean 6 Intersect calls, and the first non-null
                    // intersection ends the search.
                    if (areas.Count > 1)
                    {
                        for (int i = 0; i < areas.Count; i++)
                        {
                            for (int j = i + 1; j < areas.Count; j++)
                            {
                                using (Range current = areas[i])
                                using (Range next = areas[j])
                                using (Range inter = Intersect(current, next))
                                {
                                    if (inter != null)
                                        return true;
                                }
                            }
                        }
                    }
                    return false;
                }
            }
        }

        public bool? HasArray
        {
            get
            {
                // DBNull becomes null, meaning Excel gave no single answer for the range.
                return WrappedObject.HasArray is DBNull ? (bool?)null : Convert.ToBoolean(WrappedObject.HasArray);
            }
        }

        public Range CurrentArray
        {
            get
            {
                return CreateWrapper(WrappedObject.CurrentArray);
            }
        }

        public Range CurrentRegion
        {
            get
            {
                // Excel's current region: the block around this range bounded by empty rows and
                // columns.
                return CreateWrapper(WrappedObject.CurrentRegion);
            }
        }
        public bool IsValidForCopy
        {
            get
            {
                try
                {
                    // The entire-column and entire-row checks come first, so the cell count is
                    // only read for ranges that are neither; all three values are cached after the
                    // first call.
                    return !IsEntireColumn && !IsEntireRow && HasValidCellCount;
                }
                catch (COMException)
                {
                    //for whole column selection, it throws COM exception
                    return false;
                }
            }
        }

        /// <summary>
        /// Enumerates the cells of the range through the native ProperEnumerateRange method.
        /// </summary>
        /// <param name="callback"></param>
        /// <param name="getFormulaAndValue"></param>
        /// <param name="callbackOnEmptyFormula"></param>
        /// <param name="oneCallPerMergedArea"></param>
        /// <param name="state"></param>
        public void ProperEnumerate(NativeImports.ProperEnumerateRangeCallback callback, bool getFormulaAndValue = true, bool callbackOnEmptyFormula = true, bool oneCallPerMergedArea = true, object state = null)
        {
            // The native enumerator's own state argument is ignored: the managed state travels in
            // the closure and IntPtr.Zero goes to the native side. Null formula and value strings
            // reach the callback as empty strings, and a failing HRESULT is raised as the matching
            // .NET exception.
            Marshal.ThrowExceptionForHR(NativeImports.ProperEnumerateRange(WrappedObject, (c, a, f, v, rowIndex, colIndex) => callback(c, state, f ?? string.Empty, v ?? string.Empty, rowIndex, colIndex), getFormulaAndValue, callbackOnEmptyFormula, oneCallPerMergedArea, IntPtr.Zero));
        }


        /// <summary>
        /// Picks the passed range info based on the callback to the caller
        /// </summary>
        /// <param name="callback"></param>
        public void GetRangeInfo(NativeImports.GetRangeInfoCallback callback)
        {
            // Row and column counts are read first and handed to the native helper together with
            // the interop object and the callback.
            int rows = RowCount;
            int columns = ColumnCount;
            NativeImports.GetRangeInfo(WrappedObject, rows, columns, callback);

        }

        public int Left
        {
            get
            {
                // Excel gives points as a double; Convert.ToInt32 rounds to the nearest integer,
                // with .5 going to the even neighbour. Top below behaves the same way.
                return Convert.ToInt32(WrappedObject.Left);
            }
        }

        public int Top
        {
            get
            {
                return Convert.ToInt32(WrappedObject.Top);
            }
        }

        public virtual Comment AddComment(string text)
        {
            if (WrappedObject != null)
            {
                // An existing comment is deleted first, since Excel's AddComment fails on a cell
                // that already has one.
                if (WrappedObject.Comment != null)
                {
                    WrappedObject.Comment.Delete();
                }

                // A null from Excel leads to a null result rather than a wrapper.
                Microsoft.Office.Interop.Excel.Comment comment = WrappedObject.AddComment(text);
                if (comment != null)
                {
                    return Comment.CreateWrapper(comment);
                }
            }
            return null;
        }

        public void ClearComments()
        {
            if (WrappedObject != null)
            {
                WrappedObject.ClearComments();
            }
        }

        public void Calculate()
        {
            try
            {
                WrappedObject.Calculate();
            }
            catch (COMException excep)
            {
                // Only unexpected COM errors are logged.
                if (excep.ErrorCode != unchecked((int)0x800A03EC))
                {
                    Logger.Default.Error(excep);
                }
            }
        }

        public void CopyPicture(ExcelPictureAppearance Appearance, ExcelCopyPictureFormat Format)
        {
            try
            {
                // A single merged cell is copied as its whole merge area.
                if (WrappedObject.Count == 1 && (bool)WrappedObject.MergeCells)
                {
                    // The merge area of a merged cell spans more than one cell, so this recursive
                    // call goes straight to the interop CopyPicture. Count is tested before the
                    // bool cast, so that cast is only reached for one cell.
                    using (Range mergedCell = MergeArea)
                    {
                        mergedCell.CopyPicture(Appearance, Format);
                    }
                }
                else
                {
                    WrappedObject.CopyPicture((XlPictureAppearance)Appearance, (XlCopyPictureFormat)Format);
                }
            }
            catch (COMException exception)
            {
                const int copyPictureFailed = unchecked((int)0x800A03EC);
                // The code alone is not enough: the copy-failed message picks
                // CopyPictureFailedException, a busy-clipboard message picks
                // CannotCopyRangeToClipboardException, and anything else is only logged.
                if (copyPictureFailed == exception.ErrorCode && !string.IsNullOrEmpty(exception.Message) &&
                        exception.Message.Contains("CopyPicture method of Range class failed"))
                {
                    throw new CopyPictureFailedException("CopyPicture method of Range class failed");
                }
                else if (!string.IsNullOrEmpty(exception.Message) && exception.Message.Contains("Another program might be using it right now"))
                    throw new CannotCopyRangeToClipboardException("The Clipboard cannot be emptied. Another program might be using the Clipboard.");

                else
                    Logger.Default.Error(exception);
            }
        }

        public void Select()
        {
            // Edit mode is checked first so the caller gets a clear exception instead of a failed
            // GoTo.
            if (IsExcelEditMode())
            {
                throw new ApplicationInEditModeException(ResourceStrings.PleaseLeaveEditModeInExcel);
            }

            using (Application xlApp = Application)
            {
                // Selection goes through the application's GoTo with this range.
                xlApp.GoTo(this);
            }
        }

        /// <summary>
        /// Selects the range without doing a goto.
        /// Throws if Excel is in edit mode and the check is requested.
        /// </summary>
        public void SelectWithoutGoTo(bool isCheckNeeded = true)
        {
            // The whole sequence runs inside Application.ExecuteSelectionOperation; passing
            // isCheckNeeded false skips the edit-mode check.
            Application.ExecuteSelectionOperation(() =>
            {
                if (isCheckNeeded && IsExcelEditMode())
                {
                    throw new ApplicationInEditModeException(ResourceStrings.PleaseLeaveEditModeInExcel);
                }

                using (Application xlApp = Application)
                {
                    // Excel's window is brought forward, then workbook, worksheet and range are
                    // activated in that order; Excel's Select fails on a sheet that is not active,
                    // so the activation must come before Select.
                    User32.SetForegroundWindow(xlApp.Handle);
                }

                ((_Workbook)((_Worksheet)WrappedObject.Worksheet).Parent).Activate();
                ((_Worksheet)WrappedObject.Worksheet).Activate();
                WrappedObject.Activate();
                WrappedObject.Select();
            });
        }

        /// <summary>
        /// Checks if Excel application is in edit mode.
        /// </summary>
        /// <returns>
        /// True if in edit mode.
        /// False if not in edit mode.
        /// </returns>
        public bool IsExcelEditMode()
        {
            // The application is reached through worksheet and workbook, and each wrapper is
            // disposed after use.
            using (Worksheet ws = Worksheet)
            using (Workbook wb = ws.Workbook)
            using (Application app = wb.Application)
            {
                return app.IsExcelEditMode;
            }
        }

        /// <summary>
        /// Returns whether a single cell has a formula or is part of a formula array.
        /// </summary>
        /// <returns>True if the range has a formula; false if not.</returns>
        public bool HasFormula
        {
            get
            {
                // HasFormula arrives as object: true, false, or DBNull for a mix.
                // DBNull.ToString() is empty, which bool.TryParse rejects, so a mixed range
                // reports false; HasFormulaForAdjustFormulaReference reports true for the same
                // case.
                if (WrappedObject == null || WrappedObject.HasFormula == null)
                {
                    return false;
                }
                bool result = false;

                if (bool.TryParse(WrappedObject.HasFormula.ToString(), out result))
                {
                    return result;
                }
                return false;
            }
        }

        public bool IsEmpty()
        {
            // Multi-cell ranges and whole sheets are scanned area by area. IsEntireWorksheet is
            // checked first so CellCount is not read for a whole sheet.
            if (IsEntireWorksheet || CellCount > 1)
            {
                object[,] vals = null;
                using (Areas areas = Areas)
                {
                    foreach (Range area in areas)
                    {
                        using (area)
                        {
                            // A one-cell area returns a scalar Value2 and a larger area a 1-based
                            // object[,]; either path returns false at the first value whose string
                            // form is not empty.
                            object areaValue = area.WrappedObject.Value2;
                            if (!(areaValue is object[,]) && !Convert.IsDBNull(areaValue) && areaValue != null && !string.IsNullOrEmpty(areaValue.ToString()))
                            {
                                return false;
                            }
                            vals = areaValue as object[,];
                            if (vals != null)
                            {
                                var temp = vals;

                                var height = temp.GetUpperBound(0);
                                var width = temp.GetUpperBound(1);

                                for (var y = temp.GetLowerBound(0); y <= height; y++)
                                {
                                    for (var x = temp.GetLowerBound(1); x <= width; x++)
                                    {
                                        var value = temp[y, x];
                                        // An empty string counts as empty, so a cell whose formula
                                        // returns "" does not make the range non-empty.
                                        if (!Convert.IsDBNull(value) && value != null && !string.IsNullOrEmpty(value.ToString()))
                                        {
                                            //if it contains number or text it should return false
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //when all cells are empty
                return true;
            }

            // Single cell: a null Value2 or an empty string form means empty.
            string formulaValueAsString = null;
            if (WrappedObject.Value2 != null)
            formulaValueAsString = WrappedObject.Value2.ToString();
            return string.IsNullOrEmpty(formulaValueAsString);
        }

        public void Resize(int nRows, int nCols)
        {
            // Same shape means there is nothing to do; each side of the check builds a temporary
            // Rows or Columns wrapper.
            if (nRows == RowCount && nCols == ColumnCount)
                return;

            try
            {
                // Resize keeps the top-left cell: on A1, Resize(3, 2) gives A1:B3. The new interop
                // object replaces the wrapped one in place, so this wrapper now stands for the
                // resized range.
                var xlRange = WrappedObject.get_Resize(nRows, nCols);
                ReplaceWrappedComObject(xlRange);
            }
            catch (COMException exp)
            {
                // This code is reported with the requested sizes in the message; any other COM
                // error is rethrown as is.
                if (exp.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(string.Format(ResourceStrings.CannotCreateRangeWithDimensions, nRows, nCols));
                }
                throw;
            }
        }

        public void Resize(int nRows, int nCols, out Range newRange)
        {
            // Leaves this wrapper unchanged and hands back a new one that the caller must dispose;
            // newRange stays null if the call throws.
            newRange = null;
            try
            {
                var xlRange = WrappedObject.get_Resize(nRows, nCols);
                newRange = CreateWrapper(xlRange);
            }
            catch (COMException exp)
            {
                if (exp.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(string.Format(ResourceStrings.CannotCreateRangeWithDimensions, nRows, nCols));
                }
                throw;
            }
        }

        public Range GetResized(int nRows, int nCols)
        {
            try
            {
                var xlRange = WrappedObject.get_Resize(nRows, nCols);
                // Like the out overload, but returns the new wrapper; the caller owns and disposes
                // it.
                return CreateWrapper(xlRange);
            }
            catch (COMException exp)
            {
                if (exp.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(string.Format(ResourceStrings.CannotCreateRangeWithDimensions, nRows, nCols));
                }
                throw;
            }
        }

        public void Move(int nRows, int nCols)
        {
            // A zero shift returns without any COM call.
            if (nRows == 0 && nCols == 0)
                return;
            try
            {
                // Offset keeps the shape and moves it: Move(1, 0) on B2:C3 gives B3:C4, and this
                // wrapper now points there. COM errors are logged and rethrown.
                var xlRange = WrappedObject.get_Offset(nRows, nCols);
                ReplaceWrappedComObject(xlRange);

            }
            catch (COMException exp)
            {
                Logger.Default.Error(exp);
                throw;
            }

        }

        /// <summary>
        /// Returns one cell at given offset from existing range. Will fail if range argument is multi-cell.
        /// </summary>
        /// <param name="rowOffset"></param>
        /// <param name="columnOffset"></param>
        /// <returns>Returns null if Range is Entire Row or Column</returns>
        public Range GetCellAtOffset(int rowOffset, int columnOffset, Range rangeToUse = null)
        {
            Range cell = null;
            {
                try
                {
                    // With rangeToUse, that wrapper is repointed at the offset range and returned,
                    // so a loop can reuse one wrapper instead of creating one per step; otherwise
                    // a new wrapper is created.
                    if (rangeToUse != null)
                    {
                        rangeToUse.ReplaceWrappedComObject(WrappedObject.get_Offset(rowOffset, columnOffset));
                        cell = rangeToUse;

                    }
                    else
                    {
                        cell = CreateWrapper(WrappedObject.get_Offset(rowOffset, columnOffset));
                    }

                }
                catch (COMException excep)
                {
                    // The mapped code becomes InvalidOperationException; other COM errors are
                    // swallowed and the method returns null.
                    if (excep.ErrorCode == unchecked((int)0x800A03EC))
                    {
                        throw new InvalidOperationException(ResourceStrings.CouldNotGetCellAtOffset);
                    }
                }
            }
            return cell;
        }

        public Range NavigateArrow(bool TowardPrecedent, int ArrowNumber, int LinkNumber)
        {

            // The arrow navigation runs inside ExecuteSelectionOperation, and Excel's object
            // result is cast to an interop range before wrapping.
            return Application.ExecuteSelectionOperation(() => CreateWrapper((global::Microsoft.Office.Interop.Excel.Range)WrappedObject.NavigateArrow(TowardPrecedent, ArrowNumber, LinkNumber)));

        }

        /// <summary>
        /// Sets the value of the range
        /// </summary>
        /// <param name="value">The value to set — can be an array.</param>
        public void SetValue(object value, bool useUSEnglishCulture = true)
        {
            // The culture context is built from the en-US culture and the negated flag and is
            // disposed once the write ends. Null and DBNull values are skipped, so they never
            // clear the range.
            using (new CultureContext(Cultures.EnUsCulture, !useUSEnglishCulture))
            {
                if (!Convert.IsDBNull(value) && value != null)
                {
                    WrappedObject.set_Value(Type.Missing, value);
                }
            }
        }

        /// <summary>
        /// Sets the formulas of the range. Assumes the range dimensions are large enough for one result at a time.
        /// </summary>
        /// <param name="formulas">The formulas to set — can be an array.</param>
        public void SetFormulas<T>(IList<T> formulas, ArrayLayout layout, bool useUSEnglishCulture = true) where T : class
        {
            // Delegates to the full overload with no formatter.
            SetFormulas(formulas, layout, null, useUSEnglishCulture);
        }

        /// <summary>
        /// Gets the formulas in a formatted object array
        /// </summary>
        /// <param name="formulas">The formulas to format.</param>
        /// <returns>The formulas in a formatted object array.</returns>
        private object[,] GetFormattedObjects<T>(IList<T> formulas, global::FENDALIO.ExcelWrappers.Utils.ArrayLayout layout, Func<object, object> formulaFormatter) where T : class
        {
            // ResizeFor runs before the array is built, so both IsEqual and SetFormulas reshape
            // the range to the data as a side effect.
            int count = formulas.Count;

            // Resize accordingly for the new array
            ResizeFor(formulas, layout);

            int rowIncrement;
            int colIncrement;
            object[,] addresses;
            // Across gives one row of count cells, item i at [0, i]; Down gives count rows of one
            // cell, item i at [i, 0]. Example: three formulas Across make an object[1, 3].
            if (layout == ArrayLayout.Across)
            {
                rowIncrement = 0;
                colIncrement = 1;
                addresses = new object[1, count];
            }
            else if (layout == ArrayLayout.Down)
            {
                rowIncrement = 1;
                colIncrement = 0;
                addresses = new object[count, 1];
            }
            else
            {
                //Matrix
                int maxOrdCount = 1;
                // Each Matrix item must be an IList holding one row; the width is the longest row,
                // so rows of length 2 and 3 make a [2, 3] array whose shorter row ends in null.
                if (formulas.Count > 0)
                {
                    maxOrdCount = formulas.Max(x => ((IList)x).Count);
                }
                rowIncrement = 0;
                colIncrement = 0;
                addresses = new object[count, maxOrdCount];
            }

            if (layout == ArrayLayout.Matrix)
            {
                // Matrix entries are arbitrary objects, so a formatter is required to turn each
                // one into a cell formula.
                if (formulaFormatter == null)
                {
                    throw new InvalidOperationException(ResourceStrings.MatrixResultsMustSpecifyFormatter);
                }

                for (int i = 0; i < count; i++)
                {
                    IList list = (IList)formulas[i];
                    for (int j = 0; j < list.Count; j++)
                    {
                        object formulaXLS = formulaFormatter(list[j]);
                        addresses[i, j] = formulaXLS;
                    }
                }
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    object formulaXLS = null;
                    // Without a formatter the items are placed as they are.
                    if (formulaFormatter != null)
                    {
                        formulaXLS = formulaFormatter(formulas[i]);
                    }
                    else
                    {
                        formulaXLS = formulas[i];
                    }

                    // One of the two increments is 0, so i advances only along the layout's
                    // direction.
                    addresses[rowIncrement * i, colIncrement * i] = formulaXLS;
                }
            }
            return addresses;
        }

        /// <summary>
        /// IsEqual with dimensions check.
        /// </summary>
        /// <param name="formulas"></param>
        /// <param name="layout"></param>
        /// <param name="formulaFormatter"></param>
        /// <returns></returns>
        public bool IsEqual<T>(IList<T> formulas, ArrayLayout layout, Func<object, object> formulaFormatter) where T : class
        {
            // With zero or one cell, only the first formatted entry is compared with the current
            // Formula, both as strings.
            if (CellCount <= 1)
            {
                var formulaArray = GetFormattedObjects(formulas, layout, formulaFormatter);
                var newFormula = string.Empty;
                if (formulaArray != null)
                {
                    newFormula = formulaArray[0, 0] != null ? formulaArray[0, 0].ToString() : string.Empty;
                }
                var oldFormula = Formula != null ? Formula.ToString() : string.Empty;
                return string.Equals(newFormula, oldFormula);
            }

            var toPasteObjectArray = GetFormattedObjects(formulas, layout, formulaFormatter);
            // For a multi-cell range Excel returns Formula as a 1-based object[,], hence the +1
            // offsets against the 0-based new array.
            var existingObjectArray = (object[,])Formula;

            //For each element in the formula array, and the existing array,
            try
            {
                // Column by column, with ordinal string comparison; the first difference gives
                // false, and an existing array smaller than the new one also gives false through
                // the caught IndexOutOfRangeException.
                for (var col = 0; col < toPasteObjectArray.GetLength(1); col++)
                {
                    for (var row = 0; row < toPasteObjectArray.GetLength(0); row++)
                    {
                        var newValue = toPasteObjectArray[row, col] != null ? toPasteObjectArray[row, col].ToString() : string.Empty;
                        var oldValue = existingObjectArray[row + 1, col + 1] != null ? existingObjectArray[row + 1, col + 1].ToString() : string.Empty;
                        if (!string.Equals(newValue, oldValue)) return false;
                    }
                }
            }
            catch (IndexOutOfRangeException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the formulas of the range. Assumes the range dimensions are large enough for one result at a time. Converts objects to proper formulas.
        /// </summary>
        /// <param name="formulas">The formulas to set — can be an array.</param>
        /// <param name="formulaFormatter">A delegate to format the formulas before they are written. (For instance, writing formulas w/ the & formula for substitutions or custom wrappers).</param>
        public void SetFormulas<T>(IList<T> formulas, ArrayLayout layout, Func<object, object> formulaFormatter, bool useUSEnglishCulture = true) where T : class
        {
            // A null list throws, while an empty list returns without touching the range.
            if (formulas == null)
            {
                throw new ArgumentNullException(ResourceStrings.Formulas);
            }
            if (formulas.Count <= 0)
            {
                return;
            }

            object[,] addressArray = GetFormattedObjects(formulas, layout, formulaFormatter);

            // needToResize is false because GetFormattedObjects has already resized the range.
            SetFormulas(addressArray, false, useUSEnglishCulture);
        }

        /// <summary>
        /// Sets the formulas of the range. Assumes the range dimensions are large enough for one result at a time.
        /// </summary>
        /// <param name="formulas">The formulas to set — can be an array.</param>
        public void SetFormulas(object[,] formulas, bool useUSEnglishCulture = true)
        {
            // The public array overload resizes the range to the array before writing.
            SetFormulas(formulas, true, useUSEnglishCulture);
        }

        /// <summary>
        /// Sets the formulas of the range. Assumes the range dimensions are large enough for one result at a time.
        /// </summary>
        /// <param name="formulas">The formulas to set — can be an array.</param>
        private void SetFormulas(object[,] formulas, bool needToResize, bool useUSEnglishCulture)
        {
            Type t = formulas.GetType();
            // Check if is array and sub type is really object
            if ((t.IsArray) && (t != typeof(object[,])))
            {
                // Array covariance lets a string[,] arrive typed as object[,]; such an array is
                // rejected here, so callers must build a real object[,].
                throw new ArgumentException(ResourceStrings.FormulaMustBeActualObject);
            }

            try
            {
                using (new CultureContext(Cultures.EnUsCulture, !useUSEnglishCulture))
                {
                    if (!Convert.IsDBNull(formulas) && formulas != null)
                    {
                        //It is important to Resize to match the dimensions since the Formula is actually an array
                        if (needToResize)
                        {
                            // Dimensions come from the bounds, so 0-based and 1-based arrays both
                            // work: bounds 0..2 and 0..1 give Resize(3, 2).
                            Resize(formulas.GetUpperBound(0) - formulas.GetLowerBound(0) + 1,
                                formulas.GetUpperBound(1) - formulas.GetLowerBound(1) + 1);
                        }
                       

                        // Assigning the whole object[,] to Formula fills one formula per cell in a
                        // single COM call.
                        WrappedObject.Formula = formulas;

                       
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure while writing, the resize included, is logged and rethrown, so
                // callers see the error.
                Logger.Default.Error(ex, ResourceStrings.ErrorWritingFormulasToGivenRange);
                throw;
            }
        }

        /// <summary>
        /// Sets the formula of the range. Assumes the range dimensions are large enough for one result.  Returns True if cells set successfully.
        /// </summary>
        /// <param name="formula">The formula to set. — Cannot be an array.</param>
        public bool TrySetFormula(string formula)
        {
            try
            {
                // COM failures give false; any other exception passes through.
                WrappedObject.Formula = formula;
            }
            catch (COMException) { return false; }
            return true;
        }

        /// <summary>
        /// Sets the formula of the range. Assumes the range dimensions are large enough for one result.
        /// </summary>
        /// <param name="formula">The formula to set. — Cannot be an array.</param>
        public void SetFormula(object formula, bool useUSEnglishCulture = true)
        {
            // The single formula goes through the array path, so a multi-cell range is first
            // resized to its top-left cell.
            object[,] formulas = new object[1, 1];
            formulas[0, 0] = formula;
            SetFormulas(formulas, useUSEnglishCulture);

        }

        public void ResizeFor<T>(IList<T> formulas, ArrayLayout layout)
        {
            // Checks that the data fits between this range's first row or column and the sheet's
            // limit, then resizes to the data's height y and width x.
            using (Application app = this.Application)
            {
                int x, y;
                if (layout == ArrayLayout.Across)
                {
                    x = formulas.Count; // the width of the array
                    y = 1; // the height of the array

                    //Get the number of columns
                    int BeginXCol = app.ColumnCountInWorksheet - Column;
                    // Room is measured as the sheet's column count minus the start column.
                    // Example: with 100 columns and Column 98 the room is 2, so 2 formulas pass
                    // and 3 throw.
                    if (x > BeginXCol)
                    {
                        throw new IndexOutOfRangeException(string.Format(ResourceStrings.WritingThisArrayExceedWorkbookSize + " {0} " + ResourceStrings.Columns + ")", app.ColumnCountInWorksheet.ToString()));
                    }
                    
                }
                else if (layout == ArrayLayout.Down)
                {
                    y = formulas.Count; // the height of the array
                    x = 1; // the width of the array

                    //Get the number of rows
                    int BeginXRow = app.RowCountInWorksheet - Row;
                    // Same measure for rows when writing Down.
                    if (y > BeginXRow)
                    {
                        throw new IndexOutOfRangeException(string.Format(ResourceStrings.WritingThisArrayExceedWorkbookSize + " {0} " + ResourceStrings.Rows + ")", app.RowCountInWorksheet.ToString()));
                    }
                    
                }
                else if (layout == ArrayLayout.Matrix && typeof(T).GetInterface(typeof(IList).FullName) != null)
                {
                    //Get the number of rows
                    int BeginXRow = app.RowCountInWorksheet - Row;
                    //Get the number of columns
                    int BeginXCol = app.ColumnCountInWorksheet - Column;

                    // Matrix applies only when T is itself a list type: height is the number of
                    // rows and width the longest row. The row limit is checked before the column
                    // limit, so only the first overflow is reported.
                    y = formulas.Count; // the height of the array
                    x = 1; // the width of the array
                    if (y > 0)
                    {
                        x = formulas.Max(v => ((IList)v).Count);
                    }

                    if (y > BeginXRow)
                    {
                        throw new IndexOutOfRangeException(string.Format(ResourceStrings.WritingThisArrayExceedWorkbookSize + " {0} " + ResourceStrings.Rows + ")", app.RowCountInWorksheet.ToString()));
                    }
                    else if (x > BeginXCol)
                    {
                        throw new IndexOutOfRangeException(string.Format(ResourceStrings.WritingThisArrayExceedWorkbookSize + " {0} " + ResourceStrings.Columns + ")", app.ColumnCountInWorksheet.ToString()));
                    }
                    
                }
                else
                {
                    // Any other layout, including Matrix over non-list items, resizes to a single
                    // cell.
                    y = 1;
                    x = 1;
                }
                Resize(y, x);
            }
        }

        /// <summary>
        /// Gets / sets the number format of the range.
        /// </summary>
        public string NumberFormat
        {
            get
            {
                // ToString is called on Excel's object, so a DBNull for mixed formats reads as an
                // empty string.
                return WrappedObject.NumberFormat.ToString();
            }
            set
            {
                WrappedObject.NumberFormat = (value);
            }
        }

        public string NumberFormatLocal
        {
            get
            {
                // Convert.ToString turns null or DBNull into an empty string.
                return (Convert.ToString(WrappedObject.NumberFormatLocal));
            }
            set
            {
                WrappedObject.NumberFormatLocal = (value);
            }
        }

        /// <summary>
        /// Returns the name of the range, wrapped.
        /// </summary>
        public Name Name
        {
            get
            {
                try
                {
                    // Excel's Name is cast to the interop Name; a range with no name raises a COM
                    // error, which is reported as NoNamedRangeExistsOnRangeException.
                    return Name.CreateWrapper((global::Microsoft.Office.Interop.Excel.Name)WrappedObject.Name);
                }
                catch (COMException)
                {

                    throw new NoNamedRangeExistsOnRangeException(ResourceStrings.NoNameExistsOnThisRange);
                }
            }
            set
            {
                // Names are created through the workbook's Names collection instead, as the
                // message states.
                throw new NotImplementedException("To create a Workbook level Name that refers to this range, use Workbook.Names.Add(string, Range, bool)");
            }
        }

        /// <summary>
        /// Tries to get name of this Range.
        /// </summary>
        /// <param name="name">Name of this range. Empty string if this range has no name or name could not be determined.</param>
        /// <returns></returns>
        public bool TryGetNameString(out string name)
        {
            try
            {
                // Only the no-name exception is caught; other failures still propagate.
                using (var nameObj = this.Name)
                {
                    name = nameObj.NameString;
                    return true;
                }
            }
            catch (NoNamedRangeExistsOnRangeException)
            {
                name = string.Empty;
                return false;
            }
        }



        /// <summary>
        /// Sets the number format of the range.
        /// </summary>
        public void SetNumberFormat(string format, bool useUSEnglishCulture = true)
        {
            using (new CultureContext(Cultures.EnUsCulture, !useUSEnglishCulture))
            {
                // Null or empty formats are ignored; the format passes through
                // NumberFormatHelper.NormalizeNumberFormat, and the normalized string is what
                // Excel receives.
                if (!string.IsNullOrEmpty(format) && !Convert.IsDBNull(format))
                {
                    string aFormatterId = format;
                    NumberFormatHelper.NormalizeNumberFormat(format, out aFormatterId);
                    WrappedObject.NumberFormat = (aFormatterId);
                }
            }
        }

        public void PasteSpecial(ExcelPasteType xlPasteType, ExcelPasteSpecialOperation xlPasteSpecialOperation, bool skipBlanks = false, bool transpose = false)
        {
            try
            {
                // The wrapper enums are cast straight to the interop enums, so their numeric
                // values must stay equal. The mapped code becomes InvalidOperationException with
                // Excel's message, and other COM errors are swallowed.
                WrappedObject.PasteSpecial((XlPasteType)xlPasteType, (XlPasteSpecialOperation)xlPasteSpecialOperation, skipBlanks, transpose);
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(excep.Message);
                }
            }
        }

        /// <summary>
        /// Replaces text within the range.
        /// </summary>
        public void Replace(string what, string replacement)
        {
            // All optional search settings are left as Type.Missing; Excel keeps such settings
            // between find and replace calls, so earlier searches can affect this one.
            WrappedObject.Replace(what, replacement, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        /// <summary>
        /// Autofits the current selection.
        /// </summary>
        public void AutoFit()
        {
            try
            {
                WrappedObject.AutoFit();
            }
            catch (COMException exception)
            {
                // Other COM errors are swallowed.
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode)
                {
                    throw new InvalidOperationException(ResourceStrings.CouldNotAutoFitSelectedRange);
                }
            }
        }

        /// <summary>
        /// Identifies the range used for AutoFiltering a selected range.
        /// </summary>
        public void AutoFilter(int ColumnIndex = 0, Object Criteria1 = null, ExcelAutoFilterOperator AutoFilterOperator = ExcelAutoFilterOperator.xlAnd, Object Criteria2 = null, bool VisibleDropDown = true)
        {
            // A column index of 0 or less and null criteria become Type.Missing, so a call with
            // every argument defaulted passes Excel no field and no criteria.
            Object ColumnIndexOrMissing = Type.Missing;
            if (Criteria1 == null)
            { Criteria1 = Type.Missing; }

            if (Criteria2 == null)
            { Criteria2 = Type.Missing; }

            if (ColumnIndex > 0)
                ColumnIndexOrMissing = ColumnIndex;

            try
            {
                WrappedObject.AutoFilter(ColumnIndexOrMissing, Criteria1, (XlAutoFilterOperator)AutoFilterOperator, Criteria2, VisibleDropDown);
            }
            catch (COMException exception)
            {
                // Unlike AutoFit, other COM errors are rethrown here.
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode)
                    throw new InvalidOperationException(string.Format(ResourceStrings.CouldNotToggleAutoFiltrationToSelectedRange, exception.Message));

                throw;
            }
        }

        public void Activate()
        {
            try
            {
                // Activation runs inside ExecuteSelectionOperation; the mapped code becomes
                // InvalidOperationException, and other COM errors are swallowed.
                Application.ExecuteSelectionOperation(() => { WrappedObject.Activate(); });
            }
            catch (COMException exception)
            {
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode)
                    throw new InvalidOperationException(ResourceStrings.CouldNotActivateSingleCellOfSelectedRange);
            }
        }

        public void AutoFill(Range destination, ExcelAutoFillType autoFillType)
        {
            try
            {
                // destination is the interop range to fill, and Excel requires it to include this
                // source range.
                WrappedObject.AutoFill(destination.WrappedObject, (XlAutoFillType)autoFillType);
            }
            catch (COMException e)
            {
                if ((unchecked(((int)0x800A03ECL))) == e.ErrorCode)
                    throw new InvalidOperationException(ResourceStrings.CouldNotAutoFillSelectedRange);
            }
        }

        public void FillRight()
        {
            WrappedObject.FillRight();
        }

        public void FillDown()
        {
            WrappedObject.FillDown();
        }

        public Cell End(ExcelDirection direction)
        {
            // get_End moves from the range to the edge of the data region in the given direction,
            // as Ctrl plus an arrow key does.
            return Cell.CreateWrapper(WrappedObject.get_End((XlDirection)direction));
        }

        /// <summary>
        /// The first cell after the given one (or after the range's first cell) that holds what is
        /// looked for; null when there is none.
        /// </summary>
        public Cell Find(string what, Range after, OfficeWrapperEnums.ExcelFindLookIn lookIn, OfficeWrapperEnums.ExcelLookAt lookAt, OfficeWrapperEnums.ExcelSearchOrder searchOrder, OfficeWrapperEnums.ExcelSearchDirection searchDirection, bool matchCase)
        {
            // A null after becomes Type.Missing; the two trailing Missing arguments leave byte
            // matching and format search to Excel.
            Microsoft.Office.Interop.Excel.Range cell = WrappedObject.Find(what, after == null ? Type.Missing : after.WrappedObject,
                (XlFindLookIn)lookIn, (XlLookAt)lookAt, (XlSearchOrder)searchOrder, (XlSearchDirection)searchDirection, matchCase, Type.Missing, Type.Missing);
            return cell != null ? Cell.CreateWrapper(cell) : null;
        }

        public Cell Find(string what, OfficeWrapperEnums.ExcelFindLookIn lookIn, OfficeWrapperEnums.ExcelLookAt lookAt, OfficeWrapperEnums.ExcelSearchOrder searchOrder, OfficeWrapperEnums.ExcelSearchDirection searchDirection, bool matchCase)
        {
            return Find(what, null, lookIn, lookAt, searchOrder, searchDirection, matchCase);
        }

        /// <summary>
        /// The cells of the range of the given kind; null when there are none.
        /// </summary>
        public Range SpecialCells(OfficeWrapperEnums.ExcelCellType type, object value)
        {
            // With value Type.Missing, Excel picks the cells of the given type regardless of
            // value.
            try
            {
                return CreateWrapper(WrappedObject.SpecialCells((XlCellType)type, value));
            }
            catch (COMException)
            {
                // Excel reports "No cells were found." as an error.
                return null;
            }
        }

        public Range SpecialCells(OfficeWrapperEnums.ExcelCellType type)
        {
            return SpecialCells(type, Type.Missing);
        }

        public Cell FindNext(Range cellAfter)
        {
            try
            {
                // Excel resumes after cellAfter using the settings of the previous Find.
                Microsoft.Office.Interop.Excel.Range cell = WrappedObject.FindNext(cellAfter.WrappedObject);

                if (cell != null)
                    return Cell.CreateWrapper(cell);
                else
                    return null;
            }
            catch (COMException)
            {
                // A failed call yields null when cellAfter spans several cells; for a single cell
                // the COM error is rethrown.
                if (cellAfter == null || cellAfter.Count > 1)
                    return null;

                throw;
            }
        }

        /// <summary>
        /// Indicates if the range is a particular XlCellType (Special cell or not)
        /// </summary>
        /// <param name="xlCellType"></param>
        /// <returns>True if the cell is a particular XlCellType</returns>
        private bool IsCellType(XlCellType xlCellType)
        {
            object workingValue = Formula;

            string strFormula;
            if (workingValue is object[,])
            {
                strFormula = ((object[,])workingValue)[1, 1].ToString();
            }
            else if (workingValue is string)
            {
                strFormula = workingValue.ToString();
            }
            else
            {
                throw new NotImplementedException("LanbeLio.Excel.Wrappers.Range.IsCellType don't support this type of Formula");
            }

            switch (xlCellType)
            {
                case XlCellType.xlCellTypeFormulas:
                    return strFormula.StartsWith("=");
                case XlCellType.xlCellTypeConstants:
                    if (strFormula.Length > 0)
                        return (strFormula[0] == '=' ? false: true);
                    else
                        return false;
                case XlCellType.xlCellTypeBlanks:
                    return string.IsNullOrEmpty(strFormula);
                case XlCellType.xlCellTypeVisible:
                    return !Convert.ToBoolean(EntireRow.Hidden) && !Convert.ToBoolean(EntireColumn.Hidden);

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Indicates if the range is a particular XlSpecialCellValue, as an addition in addition to the other predicates.
        /// </summary>
        /// <param name="xlSpecialCellsValue"></param>
        /// <returns></returns>
        private bool IsSpecialCellsValue(XlSpecialCellsValue xlSpecialCellsValue)
        {
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                var checkCellNumber = wf.IsNumber(Value2);
                var checkCellText = wf.IsText(Value2);
                var checkCellLogical = wf.IsLogical(Value2);
                var checkCellError = wf.IsError(Value2);

                return ((int)(xlSpecialCellsValue & XlSpecialCellsValue.xlNumbers) > 0 & checkCellNumber) ||
                        ((int)(xlSpecialCellsValue & XlSpecialCellsValue.xlTextValues) > 0 & checkCellText) ||
                        ((int)(xlSpecialCellsValue & XlSpecialCellsValue.xlLogical) > 0 & checkCellLogical) ||
                        ((int)(xlSpecialCellsValue & XlSpecialCellsValue.xlErrors) > 0 & checkCellError);
            }
        }

        public bool IsText()
        {
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                // ISTEXT is evaluated on Value2, so a number stored as text counts as text.
                return wf.IsText(Value2);
            }
        }

        public bool IsNumber()
        {
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                // ISNUMBER is evaluated on Value2, where dates are plain numbers, so date cells
                // count as numbers.
                return wf.IsNumber(Value2);
            }
        }

        public bool IsErrorRange()
        {
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                // Unlike IsText and IsNumber, the range itself is passed to ISERROR rather than
                // its Value2.
                return wf.IsError(WrappedObject);
            }
        }

        public bool IsErrRange()
        {
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                // ISERR differs from ISERROR in being false for #N/A.
                return wf.IsErr(WrappedObject);
            }
        }

        public string Proper()
        {
            // More than one cell throws before any worksheet function is called; Convert.ToString
            // turns a null value into an empty string.
            if (CellCount > 1)
            {
                throw new InvalidOperationException(ResourceStrings.CouldNotCapitalizeExecuteProperFunctionForNonSingleCellSelection);
            }
            
            using (Application app = this.Application)
            using (WorksheetFunction wf = app.WorksheetFunction)
            {
                return wf.Proper(Convert.ToString(Value));
            }
        }

        private bool ExpandGroupingForRowOrColumm(Range range)
        {
            // Both reads use the wrapper properties, which already fall back to true and 1 on
            // failure; these catches cover anything they let through.
            bool showDetail = true;
            try
            {
                showDetail = range.ShowDetail;
            }
            catch
            {
                // Try-catch in case there are no row/column grouping and ShowDetail property is not supported
            }

            double level = 1;
            try
            {
                level = range.OutlineLevel;
            }
            catch
            {
                // Try-catch in case there are no row/column grouping and OutlineLevel property is not supported
            }
            // Only a grouped (level above 1) and collapsed row or column is expanded, and true is
            // returned even if setting ShowDetail fails. Example: outline level 2 with details
            // hidden returns true; level 1 returns false with no change.
            if (level > 1 && !showDetail)
            {
                try
                {
                    range.ShowDetail = true;

                }
                catch
                {
                    // We're just trying to expand the grouping. Don't have to throw exception if we fail.
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Expand grouping for column which includes this range.
        /// </summary>
        /// <returns></returns>
        public bool ExpandColumnGrouping()
        {
            using (Range entireColumn = EntireColumn)
            {
                return ExpandGroupingForRowOrColumm(entireColumn);
            }
        }

        /// <summary>
        /// Expand grouping for row which includes this range.
        /// </summary>
        /// <returns></returns>
        public bool ExpandRowGrouping()
        {
            using (Range entireRow = EntireRow)
            {
                return ExpandGroupingForRowOrColumm(entireRow);
            }
        }


        private bool CollapseGroupingForRowOrColumn(Microsoft.Office.Interop.Excel.Range range)
        {
            bool showDetail = true;
            try
            {
                // Works on the raw interop range, so only COM errors are caught here, and the
                // defaults true and 1 apply when Excel rejects a read.
                showDetail = (bool)range.ShowDetail;
            }
            catch (COMException)
            {
                // Try-catch in case there are no row/column grouping and ShowDetail property is not supported
            }

            double level = 1;
            try
            {
                level = (double)range.OutlineLevel;
            }
            catch (COMException)
            {
                // Try-catch in case there are no row/column grouping and OutlineLevel property is not supported
            }
            // Collapses only a grouped row or column whose details are showing; a failure while
            // setting ShowDetail propagates to the caller.
            if (level > 1)
            {
                if (showDetail)
                {
                    range.ShowDetail = false;
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Collapse grouping for column which includes this range.
        /// </summary>
        /// <returns></returns>
        public bool CollapseGroupingForColumn()
        {
            // Passes the interop object of a new EntireColumn wrapper straight to the collapse
            // helper; CollapseGroupingForRow does the same with EntireRow.
            return CollapseGroupingForRowOrColumn(EntireColumn.WrappedObject);
        }

        /// <summary>
        /// Collapse grouping for row which includes this range.
        /// </summary>
        /// <returns></returns>
        public bool CollapseGroupingForRow()
        {
            return CollapseGroupingForRowOrColumn(EntireRow.WrappedObject);
        }

        public bool IsEntireRow
        {
            get
            {
                if (_isEntireRow == null)
                {
                    using (Worksheet xlSheet = Worksheet)
                    {
                        // A range spanning every column of the sheet counts as entire row(s); the
                        // answer stays cached until Initialize.
                        _isEntireRow = (ColumnCount == xlSheet.ColumnCount);
                    }
                }
                return _isEntireRow.Value;
            }
        }

        /// <summary>
        /// Indicates if the range is a single cell.
        /// </summary>
        public bool IsRangeASingleCell
        {
            get
            {
                // Whole sheet, column and row are ruled out first, so CellCount is only read for
                // smaller ranges; the cached flags keep repeated calls cheap. IsRangeAMultiCell
                // below uses the same order.
                return !IsEntireWorksheet && !IsEntireColumn && !IsEntireRow && CellCount == 1;
            }
        }

        public bool IsRangeAMultiCell
        {
            get
            {
                return !IsEntireWorksheet && !IsEntireColumn && !IsEntireRow && CellCount > 1;
            }
        }

        public bool IsEntireColumn
        {
            get
            {
                if (_isEntireColumn == null)
                {
                    using (Worksheet xlSheet = Worksheet)
                    {
                        // Spanning every row of the sheet means entire column(s); cached like
                        // IsEntireRow.
                        _isEntireColumn = (RowCount == xlSheet.RowCount);
                    }
                }
                return _isEntireColumn.Value;
            }
        }

        public bool IsEntireWorksheet
        {
            get
            {
                if (_isEntireWorksheet == null)
                {
                    // Both flags must hold, and reading this fills all three caches.
                    _isEntireWorksheet = IsEntireRow && IsEntireColumn;
                }

                return _isEntireWorksheet.Value;
            }
        }

        public bool HasValidCellCount
        {
            get
            {
                try
                {
                    // A successful read is never negative, so the answer amounts to whether the
                    // count could be read without a COM error.
                    var count = CellCount;
                    return count >= 0;
                }
                catch (COMException)
                {
                    return false;
                }
            }
        }

        #region Grouping and Merging

        public void Group()
        {
            try
            {
                // The mapped code is reported as CannotGroupUngroupSelectedRange; other COM errors
                // are swallowed, as in Ungroup.
                WrappedObject.Group(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch (COMException exception)
            {
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode)
                    throw new CannotGroupUngroupSelectedRange(ResourceStrings.CouldNotGroupSelectedRangeWithMoreThan8NestedGroups);
            }
        }

        public void Ungroup()
        {
            try
            {
                WrappedObject.Ungroup();
            }
            catch (COMException exception)
            {
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode)
                    throw new CannotGroupUngroupSelectedRange(ResourceStrings.CouldNotUngroupSelectedRangeWithLessThanOneGroup);
            }
        }

        public void UnMerge()
        {
            try
            {
                WrappedObject.UnMerge();
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(ResourceStrings.CouldNotUnMergeSelectedRange);
                }
            }
        }

        public void Insert(object shiftDirection = null)
        {
            try
            {
                {
                    // A null shift direction becomes Type.Missing, leaving the direction to Excel.
                    WrappedObject.Insert(shiftDirection ?? System.Type.Missing, Type.Missing);
                }
            }
            catch (COMException e)
            {
                if ((unchecked(((int)0x800A03ECL))) == e.ErrorCode &&
                    !string.IsNullOrEmpty(e.Message) && e.Message.Contains("You cannot change part of an array"))
                {
                    throw new CannotChangePartOfArrayException(ResourceStrings.CannotChangePartOfArray);
                }
                else if ((unchecked(((int)0x800A03ECL))) == e.ErrorCode)
                    throw new InvalidOperationException(e.Message);
            }
        }

        public void Delete()
        {
            try
            {
                WrappedObject.Delete(Type.Missing);
            }
            catch (COMException exception)
            {
                // COM errors leave this method, either as CannotChangePartOfArrayException or
                // rethrown as is; a throw inside one catch clause is not caught by the next, so
                // only non-COM exceptions reach the logging catch.
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode &&
                    !string.IsNullOrEmpty(exception.Message) && exception.Message.Contains("You cannot change part of an array"))
                {
                    throw new CannotChangePartOfArrayException(ResourceStrings.CannotChangePartOfArray);
                }
                throw;
            }
            catch (Exception ex)
            {
                // Delete failed - Probably not much we can do here.
                Logger.Default.Error(ex);
            }
        }

        public void Copy()
        {
            try
            {
                // Same merged-cell rule as CopyPicture, tested with CountLarge so the check also
                // works on ranges too large for int.
                if ((long)WrappedObject.CountLarge == 1 && (bool)WrappedObject.MergeCells)
                {
                    using (Range mergedCell = MergeArea)
                    {
                        mergedCell.Copy();
                    }
                }
                else
                {
                    WrappedObject.Copy(Type.Missing);
                }
            }
            catch (COMException exception)
            {
                // Only the mapped code with the copy-failed message becomes
                // CannotCopyRangeToClipboardException; other COM errors are swallowed.
                if ((unchecked(((int)0x800A03ECL))) == exception.ErrorCode &&
                    !string.IsNullOrEmpty(exception.Message) &&
                    exception.Message.Contains("Copy method of Range class failed"))
                {
                    throw new CannotCopyRangeToClipboardException("Copy method of Range class failed");
                }
            }
        }

        public void Cut()
        {
            // Cut, Clear, ShowDependents, ShowPrecedents and Dirty share one pattern: the mapped
            // code becomes InvalidOperationException carrying Excel's message, and any other COM
            // error is swallowed.
            try
            {
                WrappedObject.Cut(Type.Missing);
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(excep.Message);
                }
            }
        }
        public void Clear()
        {
            try
            {
                WrappedObject.Clear();
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(excep.Message);
                }
            }
        }
        public void ShowDependents(bool remove = false)
        {
            try
            {
                // remove true removes the tracer arrows instead of adding them.
                WrappedObject.ShowDependents(remove);
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(excep.Message);
                }
            }
        }
        public void ShowPrecedents(bool remove = false)
        {
            try
            {
                WrappedObject.ShowPrecedents(remove);
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(excep.Message);
                }
            }
        }

        public void Dirty()
        {
            try
            {
                WrappedObject.Dirty();
            }
            catch (COMException excep)
            {
                if (excep.ErrorCode == unchecked((int)0x800A03EC))
                {
                    throw new InvalidOperationException(excep.Message);
                }
            }
        }

        #endregion //Grouping and Merging
        public void NativeImportsColorFontForEachCellInRange(bool fontOption, int newFontColorIndex, int[] exceptionFontColorIndex,
          bool fillOption, int newFillColorIndex, int[] exceptionFillColorIndex, bool skipEmptyCells)
        {
            // Each exception array goes to the native side together with its length, and a
            // non-zero return code is raised as Win32Exception.
            int errorCode = FENDALIO.ExcelWrappers.Utils.NativeImports.ColorFontAndFillForEachCellInRange(WrappedObject,
                fontOption, newFontColorIndex, exceptionFontColorIndex, exceptionFontColorIndex.Length,
                fillOption, newFillColorIndex, exceptionFillColorIndex, exceptionFillColorIndex.Length,
                skipEmptyCells);
            if (errorCode != 0)
                throw new System.ComponentModel.Win32Exception(errorCode);
        }

        public override void Dispose()
        {
            // The caches are cleared before the base Dispose runs.
            if (_address != null)
            {
                _address = null;
            }

            if (_worksheetName != null)
            {
                _worksheetName = null;
            }

            base.Dispose();
        }

        /// <summary>
        /// Describes the range by its merge state and its R1C1 bounds or number of areas.
        /// </summary>
        public override string ToString()
        {
            StringBuilder description = new StringBuilder("Range: ");
            // A null MergeCells (mixed) counts as merged and is marked ?, while a definite true is
            // marked !. Example: merged B2:D4 prints "Range: (M!) R2C2:R4C4".
            if (MergeCells.GetValueOrDefault(true))
            {
                description.AppendFormat("(M{0}) ", MergeCells.HasValue ? "!" : "?");
            }

            using (Areas areas = Areas)
            {
                // Only a single area gets R1C1 bounds; the end row is Row + RowCount - 1, so B2
                // with 3 rows and 3 columns ends at R4C4. Several areas print as "n areas".
                if (areas.Count == 1)
                {
                    description.AppendFormat("R{0}C{1}", Row, Column);
                    if (CellCount > 1)
                    {
                        description.AppendFormat(":R{0}C{1}", Row + RowCount - 1, Column + ColumnCount - 1);
                    }
                }
                else
                {
                    description.AppendFormat("{0} areas", areas.Count);
                }
            }
            return description.ToString();
        }

        public void ClearFormat()
        {
            WrappedObject.ClearFormats();
        }

        public void ClearFormatEntireColumn()
        {
            // Works on the interop EntireColumn directly, with no wrapper created; the row variant
            // below does the same.
            WrappedObject.EntireColumn.ClearFormats();
        }

        public void ClearFormatEntireRow()
        {
            WrappedObject.EntireRow.ClearFormats();
        }

        public void SaveAsXPS(string FileName)
        {
            // Exports page 1 only, with document properties included, print areas ignored and the
            // file not opened afterwards.
            WrappedObject.ExportAsFixedFormat(XlFixedFormatType.xlTypeXPS, FileName, XlFixedFormatQuality.xlQualityStandard, true, true, 1, 1, false, Type.Missing);
        }

        public object PrintToFile(string ActivePrinter, string FileName)
        {
            // Prints page 1 once, without preview, to the given file through the given printer,
            // and returns Excel's result as is.
            return WrappedObject.PrintOutEx(1, 1, Type.Missing, false, ActivePrinter, true, Type.Missing, FileName);
        }

        public void ClearContents()
        {
            WrappedObject.ClearContents();
        }

        /// <summary>
        /// Gets whether hasFormula is True. It also returns true when it fails to know the Formula status.
        /// Use this for operations such as Formula adjustment where we MUST know the range has a formula.
        /// </summary>
        /// <returns></returns>
        public bool HasFormulaForAdjustFormulaReference()
        {
            // A mixed formula state counts as having a formula, the opposite of HasFormula, so
            // adjustment code never skips a range that may hold formulas. Example: one formula
            // cell plus one constant gives DBNull and returns true.
            if (Convert.IsDBNull(WrappedObject.HasFormula))
            {
                return true;
            }

            return Convert.ToBoolean(WrappedObject.HasFormula);
        }

        /// <summary>
        /// Trims a given Range to used range. 
        /// This can be used to trim leftovers from past EntireRow highlightings and EntireColumn highlighting.
        /// </summary>
        public Range TrimToUsedRange()
        {
            using (Worksheet wsh = this.Worksheet)
            using (Range used = wsh.UsedRange)
            {
                // Both ranges sit on the same sheet, so Intersect reaches Excel; a range wholly
                // outside the used range yields null.
                return global::FENDALIO.ExcelWrappers.Range.Intersect(this, used);
            }
        }

        /// <summary>
        /// Gives true if there are merged cells or when the value of MergeCells is null.
        /// </summary>
        public bool HasMergedCells()
        {
            // MergeCells has already turned DBNull into null, so a mixed range arrives as null and
            // ends at return true; only a definite false returns false.
            if (!Convert.IsDBNull(this.MergeCells))
            {
                if (this.MergeCells.HasValue)
                {
                    return this.MergeCells.Value;
                }
            }
            return true;
        }

        public void DoShowRangeTracerArrowsCommand(bool towardPrecedent)
        {
            // Both commands hand the interop object to native code; no error mapping happens in
            // this class.
            NativeImports.DoShowRangeTracerArrowsCommand(this.WrappedObject, towardPrecedent);
        }

        public void DoAutoColorRangeCommand(AutoColorSettingsArgs autoColorSettingsArgs)
        {
            NativeImports.DoAutoColorRangeCommand(this.WrappedObject, autoColorSettingsArgs);
        }

        /// <summary>
        /// Handed by value to the native auto-color command. As a C# struct it has sequential
        /// layout by default, so reordering its fields changes its layout.
        /// </summary>
        public struct AutoColorSettingsArgs
        {
            public bool SkipText;
            public bool SkipDates;
            public bool IgnorePartialInputs;
            public bool IgnoreMELMEFENFunctions;
            public bool IgnoreInputs;
            public bool IgnoreExternalWorkbookLinks;
            public bool IgnoreOtherWorksheetLinks;
            public bool IgnoreSameWorksheetLinks;
            public bool IgnoreHyperlinks;
            public bool IgnoreFormulas;
            /// <summary>
            /// Each color field pairs by name with an Ignore flag above, such as PartialInputsColor
            /// with IgnorePartialInputs; SkipText and SkipDates have no color field.
            /// </summary>
            public int PartialInputsColor;
            public int MELMEFENFunctionsColor;
            public int InputsColor;
            public int ExternalWorkbookLinksColor;
            public int OtherWorksheetLinksColor;
            public int SameWorksheetLinksColor;
            public int HyperlinksColor;
            public int FormulasColor;
        }
        
    }
}
