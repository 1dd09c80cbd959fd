/*
 * Hands out the Office model through one read-only property. The interface is IUnknown-only, so
 * late-bound script cannot call it.
 */
namespace WELRINIX.Clients.Office.Common.Models {
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("C64B2A88-D815-4BF8-87F0-309D1D4C2A9C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOfficeModelProvider {
        IOfficeModel Model { get; }
    }
}
