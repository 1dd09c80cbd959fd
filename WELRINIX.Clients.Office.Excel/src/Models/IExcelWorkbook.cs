using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Exposes the workbook object model to COM clients
    /// </summary>
    [ComVisible(true)]
    [Guid("7D0E75F0-BC35-4621-AD17-51DBD00C8925")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelWorkbook : IOfficeWrapper {
        /// <summary>
        /// Gets the collection of worksheets
        /// </summary>
        IExcelSheets Sheets {
            // Indexing into this collection returns raw objects, not typed worksheets.
            get;
        }

        /// <summary>
        /// Gets the name of the workbook
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the full name (including path)
        /// </summary>
        string FullName { get; }
        
        /// <summary>
        /// Gets the link sources
        /// </summary>
        object LinkSources { get; }
        
        /// <summary>
        /// Gets whether the the workbook is a XLA (addin)
        /// </summary>
        bool IsAddin { get; }
        
        /// <summary>
        /// Gets the document custom properties
        /// </summary>
        IExcelDocumentProperties CustomProperties { get; }
        
        /// <summary>
        /// Gets the Defined Names collection, can be used to get the names that the user entered into the defined name entry box.
        /// </summary>
        IExcelNames Names { get; }

        /// <summary>
        /// Indicates that the workbook has been saved since the last modification
        /// </summary>
        bool Saved { get; set; }
    }
}
