/*
 * Wraps a Word Selection so that callers work through pooled wrapper objects instead of the raw
 * interop selection. CreateWrapper reuses a wrapper from the shared pool manager when it can.
 * Every property here that returns another Word object builds a fresh wrapper around it, which the
 * code here disposes with using blocks when it is done. Access to tables, cells and shapes is
 * guarded: TryGetTables checks the selection type and table count first, Cells and ShapeRange turn
 * some failures into null, and HasShapeRange builds on ShapeRange. All the information properties
 * go through get_Information and unbox Word's boxed result to the expected type.
 */
using System;
using System.Linq;
using FENDALIOEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

using FENDALIOWrapperPoolsManager = FENDALIO.ComWrappers.WrapperPoolsManager;
using System.Runtime.InteropServices;

using Office = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    public class SelectionWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Selection>
    {
        /// <summary>
        /// Private, so instances come only from CreateWrapper, which tries the pool before
        /// constructing.
        /// </summary>
        private SelectionWrapper(Microsoft.Office.Interop.Word.Selection wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// GetWrapper returns a recycled instance or null. The as cast also gives null if the pool
        /// hands back an object of another type, and in either null case a new wrapper is
        /// constructed. A recycled wrapper is pointed at wrappedObject through Initialize before it
        /// is returned.
        /// </summary>
        public static SelectionWrapper CreateWrapper(Microsoft.Office.Interop.Word.Selection wrappedObject)
        {
            SelectionWrapper wrap = FENDALIOWrapperPoolsManager.GetWrapper(typeof(SelectionWrapper)) as SelectionWrapper;

            if (wrap != null)
                wrap.Initialize(wrappedObject);
            else
                wrap = new SelectionWrapper(wrappedObject);

            return wrap;
        }

        #region Selection Members

        /// <summary>
        /// Hands out the wrapped interop selection itself, so anything done with it bypasses this
        /// wrapper's methods.
        /// </summary>
        public Office.Selection GetUnsafeSelection()
        {
            return this.WrappedObject;
        }

        #region Properties

        /// <summary>
        /// Builds a new DocumentWrapper on every read, so two reads give two separate wrappers to
        /// dispose.
        /// </summary>
        public DocumentWrapper Document
        {
            get
            {
                return DocumentWrapper.CreateWrapper(this.WrappedObject.Document);
            }
        }

        /// <summary>
        /// Like Document, each read wraps Word's current Range of the selection in a new wrapper.
        /// </summary>
        public RangeWrapper Range
        {
            get
            {
                return RangeWrapper.CreateWrapper(this.WrappedObject.Range);
            }
        }

        /// <summary>
        /// Returns true and hands out tables only when the selection is not an insertion point and
        /// contains at least one table. For example, a selection of plain paragraphs gets a wrapper
        /// whose Count is 0; the finally block disposes it, and the method returns false with
        /// tables still null.
        /// </summary>
        public bool TryGetTables(out TablesWrapper tables)
        {
            tables = null;
            bool result = false;

            // An insertion point cannot span a table, so Word's Tables collection is not queried
            // for it.
            if (this.Type != WordEnums.WordSelectionType.wdSelectionIP)
            {
                TablesWrapper tableWrapper = null;
                try
                {
                    tableWrapper = TablesWrapper.CreateWrapper(this.WrappedObject.Tables);
                    if (tableWrapper.Count > 0)
                    {
                        tables = tableWrapper;
                        // Clearing the local moves ownership to the out parameter, so the finally
                        // block does not dispose the wrapper being returned.
                        tableWrapper = null;
                        result = true;
                    }

                }
                finally
                {
                    // Runs on both the empty-collection path and the exception path, so a wrapper
                    // that is not handed out is always disposed; an exception still propagates
                    // after this.
                    if (tableWrapper != null)
                    {
                        tableWrapper.Dispose();
                        tableWrapper = null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Makes no checks, unlike TryGetTables: the returned wrapper may hold zero tables, and
        /// Word decides what happens for an insertion point.
        /// </summary>
        public TablesWrapper GetTables()
        {
            return TablesWrapper.CreateWrapper(WrappedObject.Tables);
        }

        /// <summary>
        /// Throws NoTablesInSelectionException whenever TryGetTables returns false, which covers
        /// both an insertion point and a selection with no tables.
        /// </summary>
        public TablesWrapper Tables
        {
            get
            {
                TablesWrapper tables = null;
                if (this.TryGetTables(out tables))
                    return tables;

                throw new NoTablesInSelectionException("Use TryGetTables() instead.  You know what happens when you assume.");
            }
        }

        /// <summary>
        /// Any exception from Word or from wrapper creation is swallowed and null is returned, so
        /// callers must check for null before they use the cells.
        /// </summary>
        public CellsWrapper Cells
        {
            get
            {
                try
                {
                    return CellsWrapper.CreateWrapper(this.WrappedObject.Cells);
                }
                catch
                {
                }

                return null;
            }
        }

        public InlineShapesWrapper InlineShapes
        {
            get
            {
                return InlineShapesWrapper.CreateWrapper(this.WrappedObject.InlineShapes);
            }
        }

        /// <summary>
        /// Returns null only for a COMException that carries the error code checked below and whose
        /// message contains "Command failed". Any other COMException is rethrown, and other
        /// exception types are not caught here.
        /// </summary>
        public FloatingShapeRangeWrapper ShapeRange
        {
            get
            {
                try
                {
                    return FloatingShapeRangeWrapper.CreateWrapper(this.WrappedObject.ShapeRange);
                }
                catch (COMException ex)
                {
                    // The cast to uint lets the negative int ErrorCode be compared with the
                    // hexadecimal HRESULT literal.
                    if ((uint)ex.ErrorCode == 0x800A1066
                        && ex.Message.Contains("Command failed"))
                    {
                        return null;
                    }
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Casts Word's selection type number straight to the wrapper enum, so the two enums must
        /// share numeric values.
        /// </summary>
        public WordEnums.WordSelectionType Type
        {
            get
            {
                return (WordEnums.WordSelectionType)this.WrappedObject.Type;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The interop Collapse takes its optional argument as ref object, so the direction is
        /// boxed into a local first.
        /// </summary>
        public void Collapse(WordEnums.WordCollapseDirection direction)
        {
            object dir = direction;
            this.WrappedObject.Collapse(ref dir);
        }

        public void InsertAfter(string text)
        {
            this.WrappedObject.InsertAfter(text);
        }

        public void InsertColumnsRight()
        {
            this.WrappedObject.InsertColumnsRight();
        }

        /// <summary>
        /// The row count is boxed because the interop signature takes it as ref object.
        /// </summary>
        public void InsertRowsBelow(int numRowsToAdd)
        {
            object numRows = numRowsToAdd;
            this.WrappedObject.InsertRowsBelow(ref numRows);
        }

        public void InsertParagraphAfter()
        {
            this.WrappedObject.InsertParagraphAfter();
        }

        /// <summary>
        /// Passing Type.Missing for both arguments omits them, so Word applies its own default unit
        /// and count.
        /// </summary>
        public void Delete()
        {
            object unit = System.Type.Missing;
            object count = System.Type.Missing;

            this.WrappedObject.Delete(ref unit, ref count);
        }

        public void TypeText(string text)
        {
            this.WrappedObject.TypeText(text);
        }

        public void SetRange(int start, int end)
        {
            this.WrappedObject.SetRange(start, end);
        }

        /// <summary>
        /// Only the separator, column count and autofit behaviour are passed. The other 13
        /// arguments are Type.Missing, so Word chooses the row count and formatting itself. The new
        /// Word table is returned wrapped in a TableWrapper.
        /// </summary>
        public TableWrapper ConvertToTable(WordEnums.WordTableFieldSeparator separator, int numColumns
                                                                     , WordEnums.WordAutoFitBehavior autoFitBehavior)
        {
            object oSeparator = separator;                      //Separator
            object oNumRows = System.Type.Missing;              //NumRows
            object oNumColumns = numColumns;                    //NumColumns
            object oInitialColumnWidth = System.Type.Missing;   //InitialColumnWidth
            object oFormat = System.Type.Missing;               //Format
            object oApplyBorders = System.Type.Missing;         //ApplyBorders
            object oApplyShading = System.Type.Missing;         //ApplyShading
            object oApplyFont = System.Type.Missing;            //ApplyFont
            object oApplyColor = System.Type.Missing;           //ApplyColor
            object oApplyHeadingRows = System.Type.Missing;     //ApplyHeadingRows
            object oApplyLastRow = System.Type.Missing;         //ApplyLastRow
            object oApplyFirstColumn = System.Type.Missing;     //ApplyFirstColumn
            object oApplyLastColumn = System.Type.Missing;      //ApplyLastColumn
            object oAutoFit = System.Type.Missing;              //AutoFit
            object oAutoFitBehavior = autoFitBehavior;          //AutoFitBehavior
            object oDefaultTableBehavior = System.Type.Missing; //DefaultTableBehavior

            return TableWrapper.CreateWrapper(this.WrappedObject.ConvertToTable(ref oSeparator, ref oNumRows
                                                                                        , ref oNumColumns, ref oInitialColumnWidth
                                                                                        , ref oFormat, ref oApplyBorders
                                                                                        , ref oApplyShading, ref oApplyFont
                                                                                        , ref oApplyColor, ref oApplyHeadingRows
                                                                                        , ref oApplyLastRow, ref oApplyFirstColumn
                                                                                        , ref oApplyLastColumn, ref oAutoFit
                                                                                        , ref oAutoFitBehavior, ref oDefaultTableBehavior));

        }

        #endregion

        #region Information Related
        /// <summary>
        /// Every information property funnels through here. Its callers unbox the result, and an
        /// unboxing cast succeeds only when Word's boxed value has exactly the target type;
        /// otherwise it throws InvalidCastException.
        /// </summary>
        private object get_Information(Office.WdInformation wdInfo)
        {
            return this.WrappedObject.get_Information(wdInfo);
        }

        public bool IsInEndnotePane
        {
            get
            {
                return (bool)get_Information(Office.WdInformation.wdInEndnote);
            }
        }
        public bool IsInFootnoteEndnotePane
        {
            get
            {
                return (bool)get_Information(Office.WdInformation.wdInFootnoteEndnotePane);
            }
        }

        public bool IsInHeaderFooter
        {
            get
            {
                return (bool)get_Information(Office.WdInformation.wdInHeaderFooter);
            }
        }

        public bool IsWithinTable
        {
            get
            {
                return (bool)get_Information(Office.WdInformation.wdWithInTable);
            }
        }

        /// <summary>
        /// Reads the horizontal position relative to the text boundary from Word's information
        /// query and unboxes it as float.
        /// </summary>
        public float HorizontalPosition
        {
            get
            {
                return (float)get_Information(Office.WdInformation.wdHorizontalPositionRelativeToTextBoundary);
            }
        }

        public float VerticalPosition
        {
            get
            {
                return (float)get_Information(Office.WdInformation.wdVerticalPositionRelativeToTextBoundary);
            }
        }

        public int ActiveEndPageNumber
        {
            get
            {
                return (int)get_Information(Office.WdInformation.wdActiveEndPageNumber);
            }
        }

        public bool InCommentPane
        {
            get
            {
                return (bool)get_Information(Office.WdInformation.wdInCommentPane);
            }
        }

        /// <summary>
        /// Any failure of the query or the cast gives -1 instead of an exception.
        /// </summary>
        public int FirstCharacterPos
        {
            get
            {
                try
                {
                    return (int)get_Information(Office.WdInformation.wdFirstCharacterColumnNumber);
                }
                catch
                {
                    return -1;
                }
            }
        }

        #endregion

        #region Quick Edit Functions
        /// <summary>
        /// Each read wraps Word's Rows collection for the selection in a new RowsWrapper.
        /// </summary>
        public RowsWrapper Rows
        {
            get
            {
                return RowsWrapper.CreateWrapper(this.WrappedObject.Rows);
            }
        }
        #endregion


        #region Additional Selection Features - May Not Be Used

        public void TypeParagraph()
        {
            this.WrappedObject.TypeParagraph();
        }

        public MITEZA.WordWrappers.ParagraphFormatWrapper ParagraphFormat
        {
            get { return MITEZA.WordWrappers.ParagraphFormatWrapper.CreateWrapper(this.WrappedObject.ParagraphFormat); }
        }

        public FontWrapper Font
        {
            get { return FontWrapper.CreateWrapper(this.WrappedObject.Font); }
        }

        /// <summary>
        /// Takes Word's own WdUnits value directly and returns whatever count Word reports.
        /// </summary>
        public int Expand(Office.WdUnits unit)
        {
            object unitArg = unit;
            return this.WrappedObject.Expand(ref unitArg);
        }

        /// <summary>
        /// Converts the library's unit enum to Word's WdUnits and passes the extend mode as an int;
        /// by default the selection is moved, not extended. Returns Word's result.
        /// </summary>
        public int MoveRight(WordEnums.WordUnits unit, int count, WordEnums.WordMovementType extend = WordEnums.WordMovementType.wdMove)
        {
            object unitArg = (Office.WdUnits)unit;
            object countArg = count;
            object extendArg = (int)extend;
            return this.WrappedObject.MoveRight(ref unitArg, ref countArg, ref extendArg);
        }

        #endregion

        #region Shape Related

        /// <summary>
        /// Returns false for wdNoSelection without asking Word, and also when reading the shape
        /// range fails in the ways handled below.
        /// </summary>
        public bool HasShapeRange()
        {
            if (this.Type == WordEnums.WordSelectionType.wdNoSelection)
                return false;
            
            try
            {
                // ShapeRange may return null; a using block accepts null, and the Count read below
                // then throws NullReferenceException, which is handled as no shapes.
                using (FloatingShapeRangeWrapper tempRange = this.ShapeRange)
                {
                    return (tempRange.Count > 0);
                }
            }
            catch (Exception ex)
            {
                // Only COMException and NullReferenceException mean no shape range here; any other
                // exception is rethrown.
                if ((ex is COMException)
                    || (ex is NullReferenceException))
                {
                    return false;
                }
                else
                    throw;
            }
        }

        #endregion
        #endregion
    }

    #region Exception Classes
    /// <summary>
    /// Thrown by the Tables property when TryGetTables finds no usable tables.
    /// </summary>
    public class NoTablesInSelectionException : Exception
    {
        public NoTablesInSelectionException()
        {
        }

        public NoTablesInSelectionException(string message) : base(message)
        {
        }
    }
    #endregion

}
