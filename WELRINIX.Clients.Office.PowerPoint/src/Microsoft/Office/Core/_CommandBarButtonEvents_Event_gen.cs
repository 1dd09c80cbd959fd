/*
 * Declares the delegate signature for click events raised by an Office command bar button.
 */
namespace Microsoft.Office.Core
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using stdole;
    using Microsoft.Office.Interop.PowerPoint;

    /// <summary>
    /// CancelDefault is marshalled in and out, so the value a handler leaves in it goes back to the
    /// caller.
    /// </summary>
    [TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_ClickEventHandler")]
    public delegate void _CommandBarButtonEvents_ClickEventHandler([In()] [MarshalAs(UnmanagedType.Interface)] CommandBarButton Ctrl, [In()] [Out()] ref bool CancelDefault);
}
