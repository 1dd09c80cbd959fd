/*
 * Exposes a wrapped object, marshalled as IDispatch, through an IUnknown-only interface, so native
 * callers can reach the underlying late-bound object.
 */
namespace WELRINIX.Clients.Office.Common.Models {
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("851F2A1B-C682-41FA-951C-EA737667898E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOfficeWrapper {
        object Wrapped { [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
