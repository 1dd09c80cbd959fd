using System;
using FENDALIO.PlatformInvoke;

namespace FENDALIO.WordWrappers.Utils
{
    /// <summary>
    /// Finds the top-level window of a process whose caption contains a given text.
    /// </summary>
    public class MainWindowFinder
    {
        public IntPtr FindMainWindow(int processId, string caption)
        {
            IntPtr found = IntPtr.Zero;
            // The window text match is a case-insensitive substring test, so a caption of "Word"
            // matches "Document1 - Word".
            User32.EnumWindows(new User32.EnumThreadWindowsCallback((hWnd, lParam) =>
            {
                int windowProcessId = 0;
                User32.GetWindowThreadProcessId(hWnd, ref windowProcessId);
                if (windowProcessId == processId && User32.GetWindowText(hWnd).IndexOf(caption, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    found = hWnd;
                    // Returning false stops EnumWindows at the first match.
                    return false;
                }
                return true;
            }), IntPtr.Zero);
            // IntPtr.Zero when no top-level window of the process contains the caption.
            return found;
        }
    }
}
