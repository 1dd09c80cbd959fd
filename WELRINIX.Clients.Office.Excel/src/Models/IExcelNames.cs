/*
 * Collection of defined names, enumerated through a non-generic IEnumerator; Add takes the name,
 * its reference as an object and a visibility flag.
 */
using WELRINIX.Clients.Office.Common.Models;
using System.Collections;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("A74DA61E-D89A-44C6-9284-E25E7AE8CDB8")]
    public interface IExcelNames : IOfficeWrapper
    {
        IEnumerator Names { get; }

        IExcelName Add(string name, object refersToLocal, bool visible);
    }
}
