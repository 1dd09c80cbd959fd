/*
 * Reads a table result in row ranges. RowCount and ColumnCount give its size, GetData returns a
 * two-dimensional block, and GetFormats fills number format and alignment arrays and returns a
 * bool.
 */
namespace WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions {
    using System;
    using System.Runtime.InteropServices;

    #pragma warning disable 1591
    [ComVisible(true)]
    [Guid("D573CEBE-C19D-4932-9597-5D1F94A44D17")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITableResultAccessor {
        int RowCount {
            get;
        }

        int ColumnCount {
            get;
        }

        object[,] GetData(int rowIndex, int rowCount);

        bool GetFormats(out object[] numberFormats, out object[] horizontalAlignment);

        /// <summary>
        /// Dispose is declared directly rather than inherited from IDisposable, so a using
        /// statement on this type does not compile.
        /// </summary>
        void Dispose();
    }
}
