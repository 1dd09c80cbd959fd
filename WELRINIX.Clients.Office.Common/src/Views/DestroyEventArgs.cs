/*
 * Event arguments that carry a single window handle, set once at construction.
 */
using System;

namespace WELRINIX.Clients.Office.Common.Views
{
  public class DestroyEventArgs : EventArgs
  {
    public IntPtr Handle { get; private set; }
    public DestroyEventArgs(IntPtr handle)
    {
      Handle = handle;
    }
  }
}
