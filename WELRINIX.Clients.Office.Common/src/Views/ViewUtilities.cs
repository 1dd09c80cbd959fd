using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace WELRINIX.Clients.Office.Common.Views
{
    /// <summary>
    /// Win32 and Windows Forms helpers for placing, showing and owning forms, plus small browser
    /// and string helpers.
    /// </summary>
    public static class ViewUtilities
    {
        #region User32 helpers

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool IsChild(IntPtr hwndParent, IntPtr hwndChild);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        private static extern bool GetWindowRect(IntPtr hWnd, ref Rectangle lpRect);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool AllowSetForegroundWindow(int dwProcessId);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool SetForegroundWindow(int hWnd);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern bool ShowWindow(int hWnd, ShowWindowCmd nCmdShow);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetAncestor(IntPtr hwnd, GAFlags gaFlags);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string lpClasssName, string lpWindowName);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLongPtr32(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", CharSet = CharSet.Auto)]
        public static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        /// <summary>
        /// SetWindowLong exists only on 32-bit user32 and SetWindowLongPtr only on 64-bit, so the
        /// entry point is picked from the pointer size.
        /// </summary>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            return IntPtr.Size == 4 ? SetWindowLongPtr32(hWnd, nIndex, dwNewLong) : SetWindowLongPtr64(hWnd, nIndex, dwNewLong);
        }
        public enum ShowWindowCmd : int
        {
            /// <summary>
            /// Forces a top-level window onto the taskbar when the window is minimized.
            /// </summary>
            SW_FORCEMINIMIZE = 11,
            /// <summary>
            /// Hides the window and activates another window.
            /// </summary>
            SW_HIDE = 0,
            /// <summary>
            /// Maximizes the specified window.
            /// </summary>
            SW_MAXIMIZE = 3,
            /// <summary>
            /// Minimizes the specified window and activates the next top-level 
            /// window in the Z order.
            /// </summary>
            SW_MINIMIZE = 6,
            /// <summary>
            /// Activates and displays the window. If the window is minimized or 
            /// maximized, the system restores it to its original size and position.
            /// An application should specify this flag when restoring a minimized window.
            /// </summary>
            SW_RESTORE = 9,
            /// <summary>
            /// Activates the window and displays it in its current size and position. 
            /// </summary>
            SW_SHOW = 5,
            /// <summary>
            /// Sets the show state based on the SW_* value specified in the 
            /// STARTUPINFO structure passed to the CreateProcess function by the 
            /// program that started the application.
            /// </summary>
            SW_SHOWDEFAULT = 10,
            /// <summary>
            /// Activates the window and displays it as a minimized window. 
            /// </summary>
            SW_SHOWMINIMIZED = 2,
            /// <summary>
            /// Displays the window as a minimized window. This value is similar to
            /// <see cref="SW_SHOWMINIMIZED"/>, except the window is not activated.
            /// </summary>
            SW_SHOWMINNOACTIVE = 7,
            /// <summary>
            /// Displays the window in its current size and position. This value is 
            /// similar to <see cref="SW_SHOW"/>, except the window is not activated.
            /// </summary>
            SW_SHOWNA = 8,
            /// <summary>
            /// Displays a window in its most recent size and position. This value 
            /// is similar to <see cref="SW_SHOWNORMAL"/>, except the window is not 
            /// actived.
            /// </summary>
            SW_SHOWNOACTIVATE = 4,
            /// <summary>
            /// Activates and displays a window. If the window is minimized or 
            /// maximized, the system restores it to its original size and position. 
            /// An application should specify this flag when displaying the window 
            /// for the first time.
            /// </summary>
            SW_SHOWNORMAL = 1,
        }

        public enum GAFlags : uint
        {
            GA_PARENT = 0x1,
            GA_ROOT = 0x2,
            GA_ROOTOWNER = 0x3,
            // the names the Word dialog host uses
            Root = GA_ROOT,
            RootOwner = GA_ROOTOWNER
        }

        #endregion

        public static bool IsChildWindow(IntPtr hwndParent, IntPtr hwndChild)
        {
            return IsChild(hwndParent, hwndChild);
        }

        /// <summary>
        /// If GetWindowRect fails, the empty Rectangle is returned. Its Width and Height fields
        /// actually hold the right and bottom edges, because the native RECT layout is left, top,
        /// right, bottom.
        /// </summary>
        public static Rectangle GetWindowDimensions(IntPtr hwnd)
        {
            var form = default(Rectangle);
            GetWindowRect(hwnd, ref form);
            return form;
        }
        
        public static void ShowCentered(this Form form, IWin32Window parent, bool allowBackground)
        {
            form.Center(parent);

            if (allowBackground)
            {
                form.Show();
            }
            else
            {
                // If the form is visible, this call results in it expanding across the screen
                if(!form.Visible)
                form.Show(parent);
            }
        }

        public static void ShowCentered(this Form form, Rectangle parentRect, Rectangle workingArea)
        {
            form.Center(parentRect, workingArea);
            form.Show();
        }

        #region Audit Data Window and Helper Methods

        /// <summary>
        /// Static state shared by every audit window in the process. It counts how often the window
        /// has hit each screen edge, so successive windows cascade instead of stacking on the same
        /// spot.
        /// </summary>
        private static int rightHits = 0;
        private static int leftHits = 0;
        private static int topHits = 0;
        private static int prevY = 0;
        private static int auditWindowOffset = 50;

        /// <summary>
        /// Handles edges cases for displying and shifting Audit Data window
        /// </summary>
        /// <param name="form">Audit Data window that's being shifted</param>
        /// <param name="workingArea">Area of the screen being worked in</param>
        private static void HandleAuditWindowEdgeCases(this Form form, Rectangle workingArea)
        {
            // After hitting the right edge, the window is moved up 50 px per hit, clamped at 0.
            // Once it reaches the top it moves left along the top, and once it reaches the left it
            // walks down from the previous Y. Reaching the next edge clears the counter for the
            // edge before it.
            if (form.Location.X + form.Width >= workingArea.Width && (topHits < 1 && leftHits < 1))
            {
                rightHits++;
                form.Location = new System.Drawing.Point(form.Location.X, Math.Max(0, form.Location.Y - auditWindowOffset * rightHits));
            }
            if (0 >= form.Location.Y || topHits > 0)
            {
                topHits++;
                form.Location = new System.Drawing.Point(Math.Max(0, form.Location.X - auditWindowOffset * topHits), 0);
            }
            if (0 >= form.Location.X || leftHits > 0)
            {
                leftHits++;
                form.Location = new System.Drawing.Point(0, Math.Min(prevY + auditWindowOffset, workingArea.Height - form.Height));
                prevY = form.Location.Y;
            }
            if (topHits > 0 && rightHits > 0) { rightHits = 0; }
            if (leftHits > 0 && topHits > 0) { topHits = 0; }
        }

        /// <summary>
        /// Show the Audit Data window centered
        /// </summary>
        /// <param name="form">Form to show</param>
        /// <param name="parent">Its parent, used to get centering point</param>
        /// <param name="allowBackground">Allow starting in background or not</param>
        public static void ShowAuditDataWindow(this Form form, IWin32Window parent, bool allowBackground)
        {
            var parentRect = default(Rectangle);
            try
            {
                GetWindowRect(parent.Handle, ref parentRect);
            }
            catch (Exception e)
            {
                Logger.Writer.WriteInfoMessage("Could not get Window Rectangle for {0}: ", parentRect);
                e.HandleException();
            }

            var screen = Screen.FromHandle(parent.Handle);
            var workingArea = screen.WorkingArea;

            //resets parameters if window has been closed and opened again
            if (form.Top == 0 && form.Left == 0)
            {
                topHits = 0;
                rightHits = 0;
                leftHits = 0;
            }

            // The current Left/Top are added as offsets on top of the centered point, so each call
            // moves the window further along the cascade.
            form.Center(parentRect, workingArea, form.Left, form.Top);
            form.HandleAuditWindowEdgeCases(workingArea);

            if (allowBackground) form.Show();
            else form.Show(parent);
        }

        #endregion

        public static void SetControlOwner(this Form form, IntPtr owner)
        {
            // -8 is GWL_HWNDPARENT; setting it changes the owner window, not the parent.
            SetWindowLong(form.Handle, -8, owner);
        }

        public static void Center(this Form form, IWin32Window parent)
        {
            var parentRect = default(Rectangle);
            GetWindowRect(parent.Handle, ref parentRect);

            var screen = Screen.FromHandle(parent.Handle);
            
            var workingArea = screen.WorkingArea;

            form.Center(parentRect, workingArea);
        }

        public static void Center(this Form form, Rectangle parentRect, Rectangle workingArea, int prevX = 0, int prevY = 0)
        {
            // Compute the width/height of the parent
            int width = parentRect.Width - parentRect.X;
            int height = parentRect.Height - parentRect.Y;

            // Set the start position to manual so we can mess with the Location property
            form.StartPosition = FormStartPosition.Manual;

            //Compute the X,Y
            int x = Math.Max(0, parentRect.X + ((width - form.Width) / 2)) + prevX;
            // With parent top 100, bottom 700 and form height 200: height is 600, so y = 100 +
            // (600 - 200) / 2 = 300.
            int y = Math.Max(0, parentRect.Y + ((height - form.Height) / 2)) + prevY;
            //If the resulting values would put the form off the screen
            //then replace those with values such that the form will appear
            //on the edge of the screen.
            if (x > 0)
            {
                // Only the right and bottom edges are clamped against the working area's Width and
                // Height, which assumes the screen origin is 0; the Math.Max calls keep the result
                // from going negative.
                int tooFarX = x + form.Width;
                if (tooFarX > workingArea.Width)
                {
                    x = Math.Max(0, x - (tooFarX - workingArea.Width));
                }
            }

            if (y > 0)
            {
                int tooFarY = y + form.Height;
                if (tooFarY > workingArea.Height)
                {
                    y = Math.Max(0, y - (tooFarY - workingArea.Height));
                }
            }

            form.Location = new System.Drawing.Point(x, y);
        }

        /// <summary>
        /// Marshals the call to the control's UI thread when needed; otherwise runs it inline and
        /// returns its value.
        /// </summary>
        public static T SafeInvoke<T>(this Control control, Func<T> func)
        {
            if(control.InvokeRequired)
                return (T) control.Invoke(func);

            return func();
        }

        
        /// <summary>
        /// An ObjectDisposedException is swallowed, so an action arriving after the form is
        /// disposed is silently dropped.
        /// </summary>
        public static void SafeInvoke(this Control control, Action action)
        {
            try
            {
                SafeInvoke<object>(control, () =>
                {
                    action();
                    return null;
                });
            }
            catch(ObjectDisposedException) 
            {
                // Race condition when closing forms. Disposed of code in form closing can race against code that comes back from iframe messaging
                // to invoke 
            }
        }
        public static void InvalidateObservable(this IBrowser browser, string monitorId)
        {
            browser.InvokeMethod("welrinixInvokeMethod", monitorId, "valueHasMutated");
        }
        public static bool SupportsAppCache(this WebBrowser webBrowser)
        {
            return webBrowser.Version.Major >= 10;
        }
        
        /// <summary>
        /// Splits text into pieces of at most maxChunkSize; for example 10 characters with size 4
        /// gives 4, 4 and 2. Empty text gives an empty array. A size of 0 or less never advances
        /// and loops forever.
        /// </summary>
        public static string[] Chunk(this string text, int maxChunkSize)
        {
            var result = new System.Collections.Generic.List<string>();
            var index = 0;
            while (index < text.Length)
            {
                var length = Math.Min(maxChunkSize, text.Length - index);
                result.Add(text.Substring(index, length));

                index += length;
            }
            return result.ToArray();
        }

        /// <summary>
        /// The content is returned unchanged for Chrome-based browsers or when chunkSize is 0; any
        /// other case throws NotSupportedException.
        /// </summary>
        public static string TransferContent(this IBrowser browser, int chunkSize, string callbackId, string content)
        {
            if (browser.IsChrome) return content;
            if (chunkSize == 0)
                return content;

            throw new NotSupportedException();
        }

        private static readonly System.Collections.Generic.HashSet<Type> expectedAddContentElementExceptionTypes =
            new System.Collections.Generic.HashSet<Type>
            {
                typeof(InvalidCastException), typeof(InvalidComObjectException), typeof(ObjectDisposedException)
            };
    }
}
