using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Represents a cell in the document (ie. a range of 1x1 or NxM)
    /// </summary>
    [ComVisible(true)]
    [Guid("9eeff1d0-e197-40a8-8e2a-d9d64dd7c1a5")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentCellAdapter {

        /// <summary>
        /// Gets the first column index of this cell's range
        /// </summary>
        int Column { get; }
        /// <summary>
        /// Gets the first row index of this cell's range
        /// </summary>
        int Row { get; }
        /// <summary>
        /// Gets/Sets the value of this cell (by convention, a single cell)
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Gets/Sets the formula of this cell (by convention, an empty string)
        /// </summary>
        object Formula { get; set; }

        /// <summary>
        /// Returns an address
        /// </summary>
        /// <param name="rowAbsolute"></param>
        /// <param name="columnAbsolute"></param>
        /// <param name="referenceStyle"></param>
        /// <param name="external"></param>
        /// <returns></returns>
        string Address(
            object rowAbsolute = null,
            object columnAbsolute = null,
            object referenceStyle = null,
            object external = null
            );

        /// <summary>
        /// Returns an entire column
        /// </summary>
        IOfficeDocumentCellAdapter EntireColumn { get; }

        /// <summary>
        /// Retrieves the doc cells within this instance, so cache results to avoid more calls as required
        /// </summary>
        IOfficeDocumentCellAdapter Cells { get; }

        /// <summary>
        /// Gets a doc cell at a given offset starting at the upper left of this instance.
        /// </summary>
        IOfficeDocumentCellAdapter this[object rowIndex = null, object columnIndex = null] { get; }

        /// <summary>
        /// Gets a doc cell at a given offset starting at the upper left of this instance (and returns the current instance).
        /// </summary>
        IOfficeDocumentCellAdapter Offset(object rowOffset = null, object columnOffset = null);

        /// <summary>
        /// Parent sheet
        /// </summary>
        IOfficeDocumentSheetAdapter Parent { get; }

        /// <summary>
        /// Application instance
        /// </summary>
        IOfficeApplicationAdapter Application { get; }

        /// <summary>
        /// Count of cells in the range
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Count of cells in the range
        /// </summary>
        long CountLarge { get; }

        /// <summary>
        /// Returns rows in a range
        /// </summary>
        IOfficeDocumentCellAdapter Rows { get; }

        /// <summary>
        /// Returns columns in a range
        /// </summary>
        IOfficeDocumentCellAdapter Columns { get; }

        /// <summary>
        /// AutoFits the rows and columns in the range
        /// </summary>
        void AutoFit();

        /// <summary>
        /// Selects the cell (makes it the 'active' cell)
        /// </summary>
        void Select();

        /// <summary>
        /// Copies the cell range
        /// </summary>
        void Copy();

        /// <summary>
        /// Pastes the special cell data into the cell
        /// </summary>
        /// <param name="pasteType"></param>
        void PasteSpecial(object pasteType = null);

        /// <summary>
        /// Get set cell text wrapping
        /// </summary>
        object WrapText { get; set; }

        /// <summary>
        /// Dispose the adapter (note: does not call dispose on owned objects)
        /// </summary>
        void Dispose();
    }
}
