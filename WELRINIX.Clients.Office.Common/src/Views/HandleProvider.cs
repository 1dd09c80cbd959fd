/*
 * Minimal IWin32Window whose handle is whatever value a caller assigns.
 */
using System;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Common.Views
{
  public class HandleProvider : IWin32Window
  {
    public HandleProvider()
    {
    }

    public IntPtr Handle { get; set; }
  }
}
