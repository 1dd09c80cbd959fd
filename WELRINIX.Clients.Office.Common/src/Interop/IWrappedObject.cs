/*
 * Dual COM interface that hands back the object it wraps through InnerObject.
 */
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Interop
{
    [ComVisible(true)]
    [Guid("2D39A799-CD5D-49F4-8BBB-244FB270AA8C")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IWrappedObject
    {
        object InnerObject { get; }
    }
}
