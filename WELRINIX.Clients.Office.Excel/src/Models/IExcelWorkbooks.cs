using System.Collections;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Exposes the workbooks object model to COM clients
    /// </summary>
    [ComVisible(true)]
    [Guid("D2C212BF-BBD0-4898-8371-D8E0792856B0")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelWorkbooks {
        /// <summary>
        /// Gets the workbooks enumerator
        /// </summary>
        IEnumerator Workbooks {
            // This enumerator is a property rather than a method, so each read may produce a new
            // enumerator that starts again from the first workbook.
            get;
        }

        /// <summary>
        /// Gets the number of open workbooks
        /// </summary>
        int Count { get; }
    }
}
