namespace FENDALIO.WindowsHelper
{
    using System;
    using FENDALIO.Exceptions;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;

    /// <summary>
    /// Simply calls <see cref="User32.FindWindowEx"/> to find the requested window.
    /// </summary>
    public class DefaultWindowRetrieverStrategy : IWindowRetrieverStrategy
    {
        #region IWindowRetrieverStrategy Members

        /// <summary>
        /// Calls <see cref="User32.FindWindowEx(IntPtr, IntPtr, string, string)" />.
        /// </summary>
        /// <param name="className">Name of the class of the window being sought.</param>
        /// <param name="caption">Caption of the window being sought.</param>
        /// <param name="parent">Pointer to window on whose <see cref="System.Windows.Forms.Control.Controls"/> it
        ///   exists.</param>
        /// <param name="throwOnNotFound">Indicates if an exception is to be thrown if the window is not found.</param>
        /// <returns>The <see cref="IntPtr"/> to window's handle.</returns>
        public IntPtr GetWindow(string className, string caption, IntPtr parent, bool throwOnNotFound = false)
        {
            // Only direct children of parent are searched, starting from the first child; a zero
            // parent makes FindWindowEx search the top-level windows.
            IntPtr window = User32.FindWindowEx(parent, IntPtr.Zero, className, caption);

            // By default a missing window returns IntPtr.Zero; the exception is thrown only on
            // request.
            if (window == IntPtr.Zero && throwOnNotFound)
            {
                throw new WindowNotFoundException(String.Format(ResourceStrings.WindowsHelper_NoWindowFoundForClassCaption, className, caption));
            }
            return window;
        }

        #endregion IWindowRetrieverStrategy Members
    }
}
