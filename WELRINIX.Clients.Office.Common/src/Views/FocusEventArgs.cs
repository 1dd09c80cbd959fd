/*
 * Event data carrying a window handle, set at construction and read-only afterwards.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Views
{
    public class FocusEventArgs : EventArgs
    {
        public IntPtr Handle { get; private set; }
        public FocusEventArgs(IntPtr handle)
        {
            Handle = handle;
        }
    }
}
