/*
 * Exposes buttons through a non-generic IEnumerator, so items arrive as object and need casting.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    [Guid("031B0B53-8503-4D95-B81E-6D53D1B5EC07")]
    public interface IExcelButtons
    {
        IEnumerator Buttons { get; }
    }
}
