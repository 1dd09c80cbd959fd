using System;
using System.Runtime.Remoting;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Common.Dispose;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// Wraps an OfficeDocumentSheet and exposes a simplified API that is suitable to be exposed to the textual-based UI (e.g. a web browser).
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOfficeDocumentSheetWebviewAdapter))]
    public class OfficeDocumentSheetWebviewAdapter : Disposable, IOfficeDocumentSheetWebviewAdapter
    {
        /// <summary>
        /// The adapted sheet.
        /// </summary>
        private IOfficeDocumentSheet sheet;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeDocumentSheetWebviewAdapter"/> class.
        /// </summary>
        /// <param name="sheet">The sheet.</param>
        public OfficeDocumentSheetWebviewAdapter(IOfficeDocumentSheet sheet)
        {
            // The adapter takes ownership of the sheet: disposing the adapter disposes the sheet.
            this.sheet = sheet;
        }

        /// <summary>
        /// Returns a <see cref="Range"/> object that represents a range of cells.
        /// </summary>
        /// <param name="topLeftCellAddress">The A1 formatted address within the Sheet's <see cref="OfficeDocumentSheet.RangeResize"/> to use to initialize the Cell Range with</param>
        /// <param name="bottomRightCellAddress">The A1 formatted address within the Sheet's <see cref="OfficeDocumentSheet.RangeResize"/> to use to initialize the Cell Range with</param>
        /// <returns>An <see cref="OfficeDocumentCellWebviewAdapter"/> object</returns>
        public IOfficeDocumentCellWebviewAdapter Range(string topLeftCellAddress, string bottomRightCellAddress)
        {
            // Each call wraps a new cell adapter around the range; this adapter keeps no reference
            // to the ranges it hands out.
            return new OfficeDocumentCellWebviewAdapter(this.sheet.Range(topLeftCellAddress, bottomRightCellAddress));
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        public override void DisposeManaged()
        {
            // The base cleanup runs first; after that the sheet is disposed only once, because the
            // field is set to null.
            base.DisposeManaged();

            if (this.sheet != null)
            {
                try
                {
                    this.sheet.Dispose();
                    // If Dispose throws a RemotingException, this line is skipped and the field
                    // stays set, so a later dispose tries again.
                    this.sheet = null;
                }
                catch (RemotingException)
                {
                    //ignore Excel errors (e.g. RPC server is unavailable)
                }
            }
        }
    }
}
