using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common.Remote;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Wraps a Worksheet COM object and releases it on dispose.
    /// </summary>
    public class ExcelDocumentSheet : RemoteObject, IOfficeDocumentSheet
    {
        private Worksheet sheet;

        public ExcelDocumentSheet(Worksheet sheet) : base(true)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Gets the cell range originating in the top left cell and expanding to the bottom right cell.
        /// </summary>
        public IOfficeDocumentCell Range(string topLeftCellAddress, string bottomRightCellAddress)
        {
            // A null bottom-right address becomes Missing, so a single address such as "A1"
            // returns just that cell. The wrapped Range is not released by this class.
            return new ExcelDocumentCell(sheet.Range[topLeftCellAddress, bottomRightCellAddress ?? System.Type.Missing]);
        }

        /// <summary>
        /// Undoes all necessary operations before releasing the sheet from memory
        /// </summary>
        public override void DisposeUnmanaged()
        {
            base.DisposeUnmanaged();
            if (sheet != null)
            {
                Marshal.ReleaseComObject(sheet);
                // Cleared so a second dispose does not release the sheet again.
                sheet = null;
            }
        }
    }
}
