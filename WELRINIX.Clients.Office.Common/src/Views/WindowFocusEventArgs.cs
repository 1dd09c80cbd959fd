/*
 * Carries the two window handles of a focus change, the one gaining focus and the one losing it,
 * both fixed at construction.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Views
{
    public class WindowFocusEventArgs : EventArgs
    {
        public IntPtr GainingFocusHandle { get; private set; }
        public IntPtr LostFocusHandle { get; private set; }
        public WindowFocusEventArgs(IntPtr gainingFocusHandle, IntPtr lostFocusHandle)
        {
            GainingFocusHandle = gainingFocusHandle;
            LostFocusHandle = lostFocusHandle;
        }
    }
}
