using System;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Sheet adapter for the document library. C.f. IOfficeDocumentSheetWebviewAdapter
    /// </summary>
    public interface IOfficeDocumentSheet : IDisposable {

        /// <summary>
        /// Gets a cell defined by a top-left and bottom-right cell
        /// </summary>
        /// <param name="topLeftCellAddress">Top-left cell range address</param>
        /// <param name="bottomRightCellAddress">Bottom-Right cell range address</param>
        IOfficeDocumentCell Range(string topLeftCellAddress, string bottomRightCellAddress);
    }
}
