/*
 * Describes how a custom task pane fits into the host window layout: the parent and surrounding
 * pane handles, the windows to watch for changes, and pixel offsets applied when sizing.
 * Implementations raise RequestResize and CanShowChanged, and New returns another strategy
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace LanbeLio.Client.InternalServices.Interfaces
{
    public interface ICustomTaskPaneStrategy : IDisposable
    {
        event EventHandler RequestResize;
        event EventHandler CanShowChanged;
        int ElementHostMinimizedWidthOffsetFudgeFactor { get; }
        int ElementHostMaximizedWidthOffsetFudgeFactor { get; }
        nint ParentWindow { get; }
        nint TopPane { get; }
        nint BottomPane { get; }
        nint RightPane { get; }
        WindowChangeInfo WindowChangeInfo { get; }
        IEnumerable<nint> WindowChangesToSubscribeTo { get; }
        void PostResizeProcessing();
        bool CanShow { get; }
        void LoadWindows();

        ICustomTaskPaneStrategy New();

        void OnBeforePaneLaunch(nint hwnd);

        int VerticalScrollbarOffset { get; }

        string appWindowClassName { get; }

        string RightPaneWindowClass { get; }

        string RightPaneWindowCaption { get; }

        bool IsRightPaneVisible { get; }
        /// <summary>
        /// The position is passed by ref, so an implementation adjusts the caller's point in place.
        /// </summary>
        void CtpPositionAdjustment(ref Point ctpLeftTopPosition);
    }
}
