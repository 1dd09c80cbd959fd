using WELRINIX.Clients.Office.Common.Dispose;
using System;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using ComDefaultInterface = System.Runtime.InteropServices.ComDefaultInterfaceAttribute;
using ClassInterface = System.Runtime.InteropServices.ClassInterfaceAttribute;
using ClassInterfaceType = System.Runtime.InteropServices.ClassInterfaceType;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// COM-visible cell wrapper with a fixed Guid. It mirrors OfficeDocumentCellWebviewAdapter, but
    /// Address has no null guard and there are no SetValue or SetFormula helpers.
    /// </summary>
    [ComVisible(true)]
    [Guid("8E0A4E17-D103-42CA-82CA-DCD4E2150503")]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [ComDefaultInterfaceAttribute(typeof(IOfficeDocumentCellAdapter))]
    public class OfficeDocumentCellAdapter : Disposable, IOfficeDocumentCellAdapter
    {
        private IOfficeDocumentCell documentCell;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentCellAdapter"/> class.
        /// </summary>
        /// <param name="documentCell">The document cell.</param>
        public OfficeDocumentCellAdapter(IOfficeDocumentCell documentCell)
        {
            this.documentCell = documentCell;
        }

        /// <summary>
        /// The container where the object is currently defined.
        /// </summary>
        public IOfficeDocumentSheetAdapter Parent
        {
            // A new sheet adapter is built on each read. The caller owns it.
            get { return new OfficeDocumentSheetAdapter(documentCell.Parent); }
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
        /// Returns a cell address according with the referencing options provided.
        /// </summary>
        /// <param name="rowAbsolute">Indicates whether to use absolute row referencing.</param>
        /// <param name="columnAbsolute">Indicates whether to use absolute column referencing.</param>
        /// <param name="referenceStyle">Indicates the reference style to use.</param>
        /// <param name="external">Indicates whether to use external referencing.</param>
        /// <returns>A cell address according with the referencing options provided.</returns>
        public string Address(object rowAbsolute = null, object columnAbsolute = null, object referenceStyle = null, object external = null)
        {
            // Unlike the webview variant, a disposed or null cell throws here instead of returning
            // an empty string.
            return documentCell.Address(rowAbsolute, columnAbsolute, referenceStyle, external);
        }

        /// <summary>
        /// Returns the entire column container.
        /// </summary>
        public IOfficeDocumentCellAdapter EntireColumn
        {
            get { return new OfficeDocumentCellAdapter(documentCell.EntireColumn); }
        }

        /// <summary>
        /// The cell container.
        /// </summary>
        public IOfficeDocumentCellAdapter Cells
        {
            get { return new OfficeDocumentCellAdapter(documentCell.Cells); }
        }

        /// <summary>
        /// Gets the cell with the specified index.
        /// </summary>
        /// <param name="rowIndex">The index of the row within the cell container.</param>
        /// <param name="columnIndex">The index of the column within the cell container.</param>
        /// <returns>The cell within the cell container with the specified index.</returns>
        public IOfficeDocumentCellAdapter this[object rowIndex = null, object columnIndex = null]
        {
            // Indexes are passed through untyped, so the wrapped cell decides their
            // interpretation.
            get { return new OfficeDocumentCellAdapter(documentCell[rowIndex, columnIndex]); }
        }

        /// <summary>
        /// Offsets a range of cells.
        /// </summary>
        /// <param name="rowOffset">The offset of the rows.</param>
        /// <param name="columnOffset">The offset of the columns.</param>
        /// <returns>The resulting range with the offset specified.</returns>
        public IOfficeDocumentCellAdapter Offset(object rowOffset = null, object columnOffset = null)
        {
            return new OfficeDocumentCellAdapter(documentCell.Offset(rowOffset, columnOffset));
        }

        /// <summary>
        /// Gets the application that owns the object.
        /// </summary>
        public IOfficeApplicationAdapter Application
        {
            // Each read builds a new application adapter. Disposing it disposes the application
            // object that the cell returned.
            get { return new OfficeApplicationAdapter(documentCell.Application); }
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
            // 64-bit count for ranges whose size can exceed int range.
            get { return documentCell.CountLarge; }
        }

        /// <summary>
        /// Gets the collection of rows.
        /// </summary>
        public IOfficeDocumentCellAdapter Rows
        {
            get { return new OfficeDocumentCellAdapter(documentCell.Rows); }
        }

        /// <summary>
        /// Gets the collection of columns.
        /// </summary>
        public IOfficeDocumentCellAdapter Columns
        {
            get { return new OfficeDocumentCellAdapter(documentCell.Columns); }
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
                // A RemotingException is swallowed and the field stays set, so a later dispose
                // call tries again.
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
