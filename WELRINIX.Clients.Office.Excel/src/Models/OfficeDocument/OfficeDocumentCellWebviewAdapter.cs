using WELRINIX.Clients.Office.Common.Dispose;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ComSourceInterfaces = System.Runtime.InteropServices.ComSourceInterfacesAttribute;
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Cell wrapper for page scripts. Every navigation member (Parent, Cells, Rows, Offset and so
    /// on) returns a fresh adapter that owns the object it wraps, so the caller has to dispose each
    /// one separately.
    /// </summary>
    [ComVisible(true)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeDocumentCellWebviewAdapter))]
    public class OfficeDocumentCellWebviewAdapter : Disposable, IOfficeDocumentCellWebviewAdapter
    {
        private IOfficeDocumentCell documentCell;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentCellWebviewAdapter"/> class.
        /// </summary>
        /// <param name="documentCell">The document cell.</param>
        public OfficeDocumentCellWebviewAdapter(IOfficeDocumentCell documentCell)
        {
            this.documentCell = documentCell;
        }

        /// <summary>
        /// The container where the object is currently defined.
        /// </summary>
        public IOfficeDocumentSheetWebviewAdapter Parent
        {
            // The sheet adapter takes over the parent object. Disposing it does not dispose this
            // cell.
            get { return new OfficeDocumentSheetWebviewAdapter(documentCell.Parent); }
        }

        /// <summary>
        /// The column index within the sheet.
        /// </summary>
        public int Column
        {
            get { return documentCell.Column; }
        }

        /// <summary>
        /// The row index within the sheet.
        /// </summary>
        public int Row
        {
            get { return documentCell.Row; }
        }

        /// <summary>
        /// The cell value.
        /// </summary>
        public object Value
        {
            get { return documentCell.Value; }
            set { documentCell.Value = value; }
        }

        /// <summary>
        /// The cell formula.
        /// </summary>
        public object Formula
        {
            get { return documentCell.Formula; }
            set { documentCell.Formula = value; }
        }

        /// <summary>
        /// A string-typed entry point for scripts, which can call a method more easily than assign
        /// to an object-typed property. It routes through the Formula setter.
        /// </summary>
        public void SetFormula(string newFormula)
        {
            Formula = newFormula;
        }
        
        /// <summary>
        /// A string-typed counterpart of the Value setter. The cell always receives a string, never
        /// a number.
        /// </summary>
        public void SetValue(string newValue)
        {
            Value = newValue;
        }

        /// <summary>
        /// Returns a cell address according with the referencing options provided.
        /// </summary>
        /// <param name="rowAbsolute">Indicates whether to use absolute row referencing.</param>
        /// <param name="columnAbsolute">Indicates whether to use absolute column referencing.</param>
        /// <param name="referenceStyle">Indicates the reference style to use.</param>
        /// <param name="external">Indicates whether to use external referencing.</param>
        /// <returns>A cell address according with the referencing options provided.</returns>
        public string Address(object rowAbsolute = null, object columnAbsolute = null, object referenceStyle = null, object external = null)
        {
            // After dispose, or when built around a null cell, this returns an empty string
            // instead of throwing. No other member has this guard.
            if (documentCell == null) return string.Empty;
            return documentCell.Address(rowAbsolute, columnAbsolute, referenceStyle, external);
        }

        /// <summary>
        /// Returns the entire column container.
        /// </summary>
        public IOfficeDocumentCellWebviewAdapter EntireColumn
        {
            get { return new OfficeDocumentCellWebviewAdapter(documentCell.EntireColumn); }
        }

        /// <summary>
        /// The cell container.
        /// </summary>
        public IOfficeDocumentCellWebviewAdapter Cells
        {
            get { return new OfficeDocumentCellWebviewAdapter(documentCell.Cells); }
        }

        /// <summary>
        /// Gets the cell with the specified index.
        /// </summary>
        /// <param name="rowIndex">The index of the row within the cell container.</param>
        /// <param name="columnIndex">The index of the column within the cell container.</param>
        /// <returns>The cell within the cell container with the specified index.</returns>
        public IOfficeDocumentCellWebviewAdapter this[object rowIndex = null, object columnIndex = null]
        {
            // Row and column are passed through untyped, so both indexing style and base come from
            // the wrapped cell.
            get { return new OfficeDocumentCellWebviewAdapter(documentCell[rowIndex, columnIndex]); }
        }

        /// <summary>
        /// Offsets a range of cells.
        /// </summary>
        /// <param name="rowOffset">The offset of the rows.</param>
        /// <param name="columnOffset">The offset of the columns.</param>
        /// <returns>The resulting range with the offset specified.</returns>
        public IOfficeDocumentCellWebviewAdapter Offset(object rowOffset = null, object columnOffset = null)
        {
            return new OfficeDocumentCellWebviewAdapter(documentCell.Offset(rowOffset, columnOffset));
        }

        /// <summary>
        /// Gets the application that owns the object.
        /// </summary>
        public IOfficeApplicationWebviewAdapter Application
        {
            // Returns a new application adapter. Disposing it disposes the application object that
            // the cell returned.
            get { return new OfficeApplicationWebviewAdapter(documentCell.Application); }
        }

        /// <summary>
        /// Gets the amount of cells within the collection.
        /// </summary>
        public int Count
        {
            get { return documentCell.Count; }
        }

        /// <summary>
        /// Gets a long 64-bits quantity representing the amount of cells in the collection.
        /// </summary>
        public long CountLarge
        {
            // Use this where the cell count can exceed int range, as with whole-column or
            // whole-sheet ranges.
            get { return documentCell.CountLarge; }
        }

        /// <summary>
        /// Gets the collection of rows.
        /// </summary>
        public IOfficeDocumentCellWebviewAdapter Rows
        {
            get { return new OfficeDocumentCellWebviewAdapter(documentCell.Rows); }
        }

        /// <summary>
        /// Gets the collection of columns.
        /// </summary>
        public IOfficeDocumentCellWebviewAdapter Columns
        {
            get { return new OfficeDocumentCellWebviewAdapter(documentCell.Columns); }
        }

        /// <summary>
        /// Autofits the column's size.
        /// </summary>
        public void AutoFit()
        {
            documentCell.AutoFit();
        }

        /// <summary>
        /// Selects the cell in its corresponding document interface.
        /// </summary>
        public void Select()
        {
            documentCell.Select();
        }

        /// <summary>
        /// Copies the currently selected cell range in the corresponding document interface.
        /// </summary>
        public void Copy()
        {
            documentCell.Copy();
        }

        /// <summary>
        /// Special pastes a cell range from an active copy.
        /// </summary>
        /// <param name="pasteType">The type of information being pasted from the copy.</param>
        public void PasteSpecial(object pasteType = null)
        {
            documentCell.PasteSpecial(pasteType);
        }

        /// <summary>
        /// Gets or sets the WrapText setting for a cell.
        /// </summary>
        public Object WrapText
        {
            get { return documentCell.WrapText; }
            set { documentCell.WrapText = value; }
        }

        /// <summary>
        /// Cleans up managed objects.
        /// </summary>
        public override void DisposeManaged()
        {
            // Always treat base
            base.DisposeManaged();

            // Dispose document cell object
            if (documentCell != null)
            {
                // A RemotingException leaves documentCell set, so a repeated dispose call tries
                // again.
                try
                {
                    documentCell.Dispose();
                    documentCell = null;
                }
                catch (RemotingException)
                {
                }
            }
        }
    }
}
