using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Encapsulates the Sheets collection
    /// </summary>
    [ComVisible(true)]
    [Guid("BCE93662-AFC1-4AA7-9509-53B967A1DBDD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelSheets {
        /// <summary>
        /// Number of worksheets in the collection
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Gets the worksheet at a certain index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        object this[int index] {
            // The item is marshalled as a raw IUnknown because the collection can hold more than
            // worksheets, so callers must query for the interface they need.
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        /// <summary>
        /// Adds a new worksheet to the front of the collection
        /// </summary>
        /// <returns></returns>
        IExcelWorksheet AddToFront();
    }
}
