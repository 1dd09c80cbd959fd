namespace FENDALIO.WindowsHelper
{
    using System;
    using System.Diagnostics;
    using FENDALIO.Exceptions;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;

    /// <summary>
    /// Utilizes window enumeration, as opposed to a wrapper Win32 API function, to retrieve windows.
    /// </summary>
    public class EnumeratingWindowRetrieverStrategy : IWindowRetrieverStrategy
    {
        #region IWindowRetrieverStrategy Members

        /// <summary>
        /// Enumerate windows looking for the first to exhibit the specified properties.
        /// </summary>
        /// <param name="className">Name of the class of the window being sought.</param>
        /// <param name="captionName">Caption of the window being sought.</param>
        /// <param name="parent">Pointer to window on whose <see cref="System.Windows.Forms.Control.Controls"/> it
        ///   exists.</param>
        /// <param name="throwOnNotFound">Indicates if an exception is to be thrown if the window is not found.</param>
        /// <returns>The <see cref="IntPtr"/> to window's handle.</returns>
        public IntPtr GetWindow(string className, string captionName, IntPtr parent, bool throwOnNotFound = false)
        {
            // A zero parent means the current process's main window, which is itself zero if the
            // process has no visible main window.
            if (parent == IntPtr.Zero)
            {
                Process process = Process.GetCurrentProcess();
                parent = process.MainWindowHandle;
            }

            var windowFinder = new WindowFinder();

            Func<IntPtr, bool> compareWindows = hwnd =>
                {
                    if (!string.IsNullOrEmpty(className))
                    {
                        string tClassName = User32.GetClassName(hwnd);

                        // A trailing '*' turns the class name into a prefix match; "XL*" matches
                        // "XLDESK". Without it, the comparison is exact and case-sensitive.
                        if (className.EndsWith("*"))
                        {
                            if (!tClassName.StartsWith(className.Substring(0, className.Length - 1)))
                            {
                                return false;
                            }
                        }
                        else if (tClassName != className)
                        {
                            return false;
                        }
                    }

                    // Reading the caption length plus 10 characters lets a longer title differ
                    // from the target instead of being truncated to equal it.
                    if (!string.IsNullOrEmpty(captionName) && User32.GetWindowText(hwnd, captionName.Length + 10) != captionName)
                    {
                        return false;
                    }

                    return true;
                };

            // Only the first window that satisfies both tests is returned, in the order the finder
            // enumerates them.
            IntPtr window = windowFinder.FindFirstWindow(parent, compareWindows);

            if (throwOnNotFound == true && window == IntPtr.Zero)
            {
                throw new WindowNotFoundException(String.Format(ResourceStrings.WindowsHelper_NoWindowFoundForClassCaption, className, captionName));
            }

            return window;
        }

        #endregion IWindowRetrieverStrategy Members
    }
}
