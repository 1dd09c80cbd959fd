using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Represents a cell in the document (ie. a range of 1x1 or NxM)
    /// </summary>
    public interface IOfficeDocumentCell : IDisposable {

        /// <summary>
        /// Returns the application instance
        /// </summary>
        IOfficeApplication Application { get; }

        /// <summary>
        /// Returns the worksheet of this cell's range
        /// </summary>
        IOfficeDocumentSheet Parent { get; }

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
        /// <param name="RowAbsolute"></param>
        /// <param name="ColumnAbsolute"></param>
        /// <param name="referenceStyle"></param>
        /// <param name="external"></param>
        /// <returns></returns>
        string Address(
            object RowAbsolute = null,
            object ColumnAbsolute = null,
            object referenceStyle = null,
            object external = null
            );

        /// <summary>
        /// Returns an entire column
        /// </summary>
        IOfficeDocumentCell EntireColumn { get; }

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
        IOfficeDocumentCell Rows { get; }

        /// <summary>
        /// Returns columns in a range
        /// </summary>
        IOfficeDocumentCell Columns { get; }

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
        /// Retrieves the doc cells within this instance, so cache results to avoid more calls as required
        /// </summary>
        IOfficeDocumentCell Cells { get; }

        /// <summary>
        /// Gets a doc cell at a given offset starting at the upper left of this instance.
        /// </summary>
        IOfficeDocumentCell this[object rowIndex = null, object columnIndex = null] { get; }

        /// <summary>
        /// Gets a doc cell at a given offset starting at the upper left of this instance (and returns the current instance).
        /// </summary>
        IOfficeDocumentCell Offset(object rowOffset = null, object columnOffset = null);

        /// <summary>
        /// Updates the formula and value
        /// </summary>
        /// <param name="formula">Formula to set</param>
        void UpdateFormula(object formula);
    }
}
