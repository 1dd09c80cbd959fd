/*
 * Collection of OLE objects, enumerated non-generically; Add inserts a new object by ProgId.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [Guid("CAC2889C-721C-4D1B-BC78-CA4BB3DF67AC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface IExcelOleObjects
    {
        IEnumerator OleObjects { get; }

        IExcelOleObject Add(string progId);
    }
}
