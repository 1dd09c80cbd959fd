using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Exposes the worksheet object model to COM clients
    /// </summary>
    [ComVisible(true)]
    [Guid("6D9A1411-3412-4E4E-9E51-57AA355B3252")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IExcelWorksheet : IOfficeWrapper {
        /// <summary>
        /// Gets the index of the sheet in the collection
        /// </summary>
        int Index { get; }

        /// <summary>
        /// Returns a range at a given row and column
        /// </summary>
        /// <param name="row"></param>
        /// <param name="column"></param>
        /// <returns></returns>
        IExcelRange GetCell(int row, int column);

        /// <summary>
        /// Gets the range defined by the top-left and bottom-right cells
        /// </summary>
        /// <param name="topLeft">Upper-left cell</param>
        /// <param name="bottomRight">Bottom-right cell</param>
        IExcelRange GetRange(IExcelRange topLeft, IExcelRange bottomRight);

        /// <summary>
        /// Gets the range defined by the passed address
        /// </summary>
        /// <param name="address">Range address, (e.g. A1:C3)</param>
        IExcelRange GetRangeFromAddress(string address);

        /// <summary>
        /// Gets the workbook that this worksheet belongs to
        /// </summary>
        IExcelWorkbook Workbook { get; }

        /// <summary>
        /// A Range object that represents the used range of the worksheet
        /// </summary>
        IExcelRange UsedRange { get; }

        /// <summary>
        /// Gets or sets the name of the worksheet
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets the Name Collection for this worksheet
        /// </summary>
        IExcelNames Names { get; }

        /// <summary>
        /// Gets the rows comprising this worksheet
        /// </summary>
        IExcelRange Rows { get; }

        /// <summary>
        /// Gets the columns comprising this worksheet
        /// </summary>
        IExcelRange Columns { get; }

        /// <summary>
        /// Evaluate a method or property as expected by Application.Evaluate.  This method
        /// executes in the active workbook, regardless of the worksheet it is called from.
        /// </summary>
        object Evaluate(object name);

        /// <summary>
        /// Gets the collection of buttons
        /// </summary>
        IExcelButtons Buttons { get; }

        /// <summary>
        /// Gets the collection of OLE objects
        /// </summary>
        IExcelOleObjects OleObjects { get; }

        /// <summary>
        /// Tells Excel to hide this worksheet
        /// </summary>
        void Hide();

        /// <summary>
        /// Brings this worksheet into view (in Excel)
        /// </summary>
        void Activate();

        /// <summary>
        /// Gets the autofilter object for this worksheet
        /// </summary>
        IExcelAutoFilter AutoFilter { get; }

        /// <summary>
        /// Selects this worksheet
        /// </summary>
        void Select();

    }
}
