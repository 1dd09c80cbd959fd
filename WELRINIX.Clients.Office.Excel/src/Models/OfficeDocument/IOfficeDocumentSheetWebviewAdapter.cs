using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Sheet adapter for document library.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOfficeDocumentSheetWebviewAdapter {
        /// <summary>
        /// Gets the range for a cell defined by a top-left and bottom-right cell
        /// </summary>
        /// <param name="topLeftCellAddress">Top-left cell range address</param>
        /// <param name="bottomRightCellAddress">Bottom-Right cell range address</param>
        IOfficeDocumentCellWebviewAdapter Range(string topLeftCellAddress, string bottomRightCellAddress);

        /// <summary>
        /// Disposes the adapter
        /// </summary>
        void Dispose();
    }
}
