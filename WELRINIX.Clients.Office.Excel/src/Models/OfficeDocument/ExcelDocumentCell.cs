namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    #region Directives

    using System;

    using WELRINIX.Clients.Office.Common.Remote;

    using Microsoft.Office.Interop.Excel;

    #endregion

    /// <summary>
    /// Class ExcelDocumentCell. Implements the <see cref="WELRINIX.Clients.Office.Common.Remote.RemoteObject" />
    /// Implements the <see cref="WELRINIX.Clients.Office.Common.OfficeDocument.IOfficeDocumentCell" />
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Common.Remote.RemoteObject" />
    /// <seealso cref="WELRINIX.Clients.Office.Common.OfficeDocument.IOfficeDocumentCell" />
    public class ExcelDocumentCell : RemoteObject, IOfficeDocumentCell
    {
        #region Members

        /// <summary>
        /// The range
        /// </summary>
        private Range range;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelDocumentCell" /> class.
        /// 
        /// 2017-03-28 - Addition of constructor<para />
        /// </summary>
        public ExcelDocumentCell(Range range )
            : base( true )
        {
            // --------------------------------------
            // Validate parameters
            // --------------------------------------
            if (range == null)
            {
                // Rejecting null here lets every other member dereference range without a check,
                // up until disposal.
                throw new ArgumentNullException(paramName: "range");
            }

            this.range = range;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the parent.
        /// 
        /// 2017-03-28 - Addition of getter
        /// </summary>
        /// <value>The parent.</value>
        public IOfficeDocumentSheet Parent
        {
            get
            {
                // The parent object is cast to Worksheet, so a range whose parent is not a
                // worksheet throws InvalidCastException here. Each call creates a new sheet
                // wrapper.
                return new ExcelDocumentSheet((Worksheet)this.range.Parent);
            }
        }

        /// <summary>
        /// Gets the column.
        /// 
        /// 2017-03-28 - Addition of getter
        /// </summary>
        /// <value>The column.</value>
        public int Column
        {
            get
            {
                // This is the 1-based column number of the first cell in the range.
                return this.range.Column;
            }
        }

        /// <summary>
        /// Gets the row.
        /// 
        /// 2017-03-28 - Addition of getter
        /// </summary>
        /// <value>The row.</value>
        public int Row
        {
            get
            {
                // This is the 1-based row number of the first cell in the range.
                return this.range.Row;
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// 
        /// 2022-01-12 - Support Office 365
        /// 2017-03-28 - Addition of getter and setter
        /// </summary>
        /// <value>The value.</value>
        public Object Value
        {
            get
            {
                // For a single cell this is a scalar. For a multi-cell range Excel returns a
                // two-dimensional array whose indices start at 1.
                return this.range.Value;
            }

            set
            {
                this.range.Value = value;
            }
        }

        /// <summary>
        /// Gets or sets the formula.
        /// 
        /// 2017-03-28 - Addition of getter and setter
        /// </summary>
        /// <value>The formula.</value>
        public Object Formula
        {
            get
            {
                return this.range.Formula;
            }

            set
            {
                this.range.Formula = value;
            }
        }

        /// <summary>
        /// Addresses the specified row absolute.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <param name="rowAbsolute">The row absolute.</param>
        /// <param name="columnAbsolute">The column absolute.</param>
        /// <param name="referenceStyle">The reference style.</param>
        /// <param name="external">if set to <c>true</c> [external].</param>
        /// <returns>System.String.</returns>
        public String Address(
            Object rowAbsolute      = null,
            Object columnAbsolute   = null,
            Object referenceStyle   = null,
            Object external         = null )
        {
            // --------------------------------------
            // Default - rowAbsolute
            // --------------------------------------
            if (rowAbsolute == null)
            {
                // Type.Missing makes interop treat the argument as omitted, so Excel applies its
                // own default. Passing null would send an actual value instead.
                rowAbsolute = Type.Missing;
            }

            // --------------------------------------
            // Default - columnAbsolute
            // --------------------------------------
            if (columnAbsolute == null)
            {
                // As with rowAbsolute, a null caller value becomes Type.Missing so Excel keeps its
                // default for this flag.
                columnAbsolute = Type.Missing;
            }

            // --------------------------------------
            // Default - referenceStyle
            // --------------------------------------
            if (referenceStyle == null)
            {
                // This default is a concrete enum rather than Type.Missing because the call below
                // casts referenceStyle to XlReferenceStyle. Any other object type passed in throws
                // InvalidCastException at that cast.
                referenceStyle = XlReferenceStyle.xlA1;
            }

            // --------------------------------------
            // Default - external
            // --------------------------------------
            if (external == null)
            {
                // As above, a null external flag is passed as omitted so Excel uses its default.
                external = Type.Missing;
            }

            return this.range.get_Address(RowAbsolute: rowAbsolute, ColumnAbsolute: columnAbsolute, ReferenceStyle: (XlReferenceStyle)referenceStyle, External: external);
        }

        /// <summary>
        /// Gets the entire column.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <value>The entire column.</value>
        public IOfficeDocumentCell EntireColumn
        {
            get
            {
                // Each of these navigation members returns a new auto-disposing wrapper, so
                // disposing it leaves this instance untouched.
                return new ExcelDocumentCell(range: this.range.EntireColumn);
            }
        }

        /// <summary>
        /// Gets the cells.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <value>The cells.</value>
        public IOfficeDocumentCell Cells
        {
            get
            {
                return new ExcelDocumentCell(range: this.range.Cells);
            }
        }

        /// <summary>
        /// Gets the count.
        /// 
        /// 2017-03-28 - Addition of getter
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                // Count is an Int32. For very large ranges, such as a whole sheet of 1,048,576
                // rows by 16,384 columns, the cell count exceeds that type, and CountLarge is the
                // member to read.
                return this.range.Count;
            }
        }

        /// <summary>
        /// Gets the count large.
        /// 
        /// 2017-03-28 - Addition of getter
        /// </summary>
        /// <value>The count large.</value>
        public Int64 CountLarge
        {
            get
            {
                // This is the 64-bit counterpart of Count, for ranges whose cell count does not
                // fit in an int.
                return this.range.CountLarge;
            }
        }

        /// <summary>
        /// Gets the rows.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <value>The rows.</value>
        public IOfficeDocumentCell Rows
        {
            get
            {
                return new ExcelDocumentCell(range: this.range.Rows);
            }
        }

        /// <summary>
        /// Gets the columns.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <value>The columns.</value>
        public IOfficeDocumentCell Columns
        {
            get
            {
                return new ExcelDocumentCell(range: this.range.Columns);
            }
        }

        /// <summary>
        /// Gets the application.
        /// 
        /// 2017-03-28 - Addition of getter
        /// </summary>
        /// <value>The application.</value>
        public IOfficeApplication Application
        {
            get
            {
                return new ExcelApplication(application: this.range.Application);
            }
        }

        /// <summary>
        /// Gets or sets the cell by the index values.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <value>The cell.</value>
        public IOfficeDocumentCell this[ Object rowIndex = null, Object columnIndex = null]
        {
            get
            {
                // --------------------------------------
                // Default - rowIndex
                // --------------------------------------
                if (rowIndex == null)
                {
                    rowIndex = Type.Missing;
                }

                // --------------------------------------
                // Default - columnIndex
                // --------------------------------------
                if (columnIndex == null)
                {
                    columnIndex = Type.Missing;
                }

                // The indices are relative to this range's top-left cell and start at 1, so [1, 1]
                // is that cell itself. A null index is passed as omitted.
                return new ExcelDocumentCell(range: this.range[rowIndex, columnIndex]);
            }
        }

        /// <summary>
        /// Offsets the specified row offset.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <param name="rowOffset">The row offset.</param>
        /// <param name="columnOffset">The column offset.</param>
        /// <returns>IOfficeDocumentCell.</returns>
        public IOfficeDocumentCell Offset(Object rowOffset = null, Object columnOffset = null)
        {
            // --------------------------------------
            // Default - rowOffset
            // --------------------------------------
            if (rowOffset == null)
            {
                rowOffset = Type.Missing;
            }

            // --------------------------------------
            // Default - columnOffset
            // --------------------------------------
            if (columnOffset == null)
            {
                columnOffset = Type.Missing;
            }

            // Offsets are counted from this range, so Offset(1, 0) on B2 gives B3. A null offset
            // is passed as omitted, which Excel treats as no shift in that direction.
            return new ExcelDocumentCell(range: this.range.Offset[rowOffset, columnOffset]);
        }

        /// <summary>
        /// Autoes the fit.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        public void AutoFit()
        {
            this.range.AutoFit();
        }

        /// <summary>
        /// Selects this instance.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        public void Select()
        {
            this.range.Select();
        }

        /// <summary>
        /// Copies the selection to the clipboard.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        public void Copy()
        {
            // The copy goes to the clipboard, where PasteSpecial on another cell picks it up.
            this.range.Copy();
        }

        /// <summary>
        /// Pastes the special.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <param name="pasteType">Type of the paste.</param>
        public void PasteSpecial(Object pasteType = null)
        {
            // --------------------------------------
            // Default pasteType
            // --------------------------------------
            if (pasteType == null)
            {
                // A null pasteType defaults to pasting everything, not just values or formats.
                pasteType = XlPasteType.xlPasteAll;
            }

            // The paste source is the clipboard, so Copy on some range must run before this. A
            // pasteType that is not an XlPasteType throws InvalidCastException at the cast.
            this.range.PasteSpecial(Paste: (XlPasteType)pasteType);
        }

        /// <summary>
        /// Gets the wrapped text.
        /// 
        /// 2017-03-28 - Addition of getter and setter
        /// </summary>
        /// <value>The wrapped text.</value>
        public Object WrapText
        {
            get
            {
                return this.range.WrapText;
            }

            set
            {
                this.range.WrapText = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases unmanaged resources.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        public override void DisposeUnmanaged()
        {
            // --------------------------------------
            // Dispose base members
            // --------------------------------------
            base.DisposeUnmanaged();

            // --------------------------------------
            // Dispose members
            // --------------------------------------
            if (this.range != null)
            {
                // After disposal, range is null, so every member that dereferences it throws
                // NullReferenceException.
                this.range = null;
            }
        }

        /// <summary>
        /// Updates the formula.
        /// 
        /// 2017-03-28 - Addition of method
        /// </summary>
        /// <param name="formula">The formula.</param>
        public void UpdateFormula(Object formula)
        {
            // This goes through the Formula property, so it writes the range exactly as setting
            // Formula does.
            this.Formula = formula;
        }

        public Microsoft.Office.Interop.Excel.Range UnwrappedRange
        {
            get
            {
                // This exposes the same Range held by this wrapper, not a separate one. It returns
                // null once the wrapper has been disposed.
                return this.range;
            }
        }

        #endregion
    }
}
