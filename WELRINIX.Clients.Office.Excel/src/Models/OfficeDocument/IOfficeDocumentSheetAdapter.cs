using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument {
    /// <summary>
    /// Adapter for sheet coordination
    /// </summary>
    [ComVisible(true)]
    [Guid("d0f55222-9033-4f7d-a78e-ae6495218713")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IOfficeDocumentSheetAdapter {
        /// <summary>
        /// Gets the range for a cell defined by a top-left and bottom-right cell
        /// </summary>
        /// <param name="topLeftCellAddress">Top-left cell range address</param>
        /// <param name="bottomRightCellAddress">Bottom-Right cell range address</param>
        IOfficeDocumentCellAdapter Range(string topLeftCellAddress, string bottomRightCellAddress);

        /// <summary>
        /// Disposes the adapter
        /// </summary>
        void Dispose();
    }
}
