/*
 * Exposes an IBrowser instance to COM callers through one read-only property.
 */
namespace WELRINIX.Clients.Office.Common.Views
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual, so the Browser property can be reached both through the vtable and through IDispatch.
    /// </summary>
    [ComVisible(true)]
    [ComConvertible(ignoreOverload: true)]
    [Guid("A8CF1B17-F12F-42ED-B6C3-0AE02415F12B")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IBrowserProvider
    {
        /// <summary>
        /// Gets the browser.
        /// </summary>
        /// <value>The browser.</value>
        IBrowser Browser { get; }
    }
}
