/*
 * Wraps a form button, exposing as read-write text the macro name it runs.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("3C8325D1-1D7C-4EB6-9724-D24B0EB7E147")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IExcelButton
    {
        string OnAction { get; set; }
    }
}
