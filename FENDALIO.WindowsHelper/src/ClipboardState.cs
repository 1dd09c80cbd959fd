namespace FENDALIO.WindowsHelper
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;
    using FENDALIO.PlatformInvoke;
    using MITEZA.Localization;
    using MITEZA.WindowsHelper;

    /// <summary>
    /// Encpasulates the state of the clipboard at a given point in time.
    /// </summary>
    public class ClipboardState
    {
        #region Constructors

        /// <summary>
        /// Contruct the clipboard state using the static properties on <see cref="ClipboardWrapper">FENDALIO's clipboard
        /// wrapper</see>.
        /// </summary>
        public ClipboardState()
        {
            // The window information is captured before OpenClipboard, so "locked by" reflects
            // whoever held the clipboard before this snapshot opened it.
            this.ClipboardOpen = new WindowInfo(ClipboardWrapper.GetOpenClipboardWindow());
            this.ClipboardOwner = new WindowInfo(ClipboardWrapper.GetClipboardOwner());
            this.ActiveWindow = new WindowInfo(User32.GetForegroundWindow());

            // The clipboard is opened on behalf of the foreground window. When opening fails,
            // FormatsOnClipboard stays null, and the formatter reads that as locked or empty.
            if (ClipboardWrapper.OpenClipboard(this.ActiveWindow.WindowHandle))
            {
                try
                {
                    this.FormatsOnClipboard = new List<string>();
                    // EnumClipboardFormats starts from 0 and returns 0 once the formats run out or
                    // on error, which ends the loop.
                    for (uint formatUint = ClipboardWrapper.EnumClipboardFormats(0); formatUint != 0;
                         formatUint = ClipboardWrapper.EnumClipboardFormats(formatUint))
                    {
                        // Unregistered or private format ids still get a generated name from
                        // DataFormats.
                        DataFormats.Format format = DataFormats.GetFormat((int)formatUint);
                        FormatsOnClipboard.Add(format.Name);
                    }
                }
                finally
                {
                    // The clipboard is closed in finally so that an exception during enumeration
                    // does not leave it locked for other processes.
                    ClipboardWrapper.CloseClipboard();
                }
            }
        }

        #endregion Constructors

        #region Detail Classes

        /// <summary>
        /// Collects information about a window being accessed while working with the clipboard</summary>
        public class WindowInfo
        {
            #region Public Properties

            /// <summary>
            /// Gets or sets the pid of the process associated with <see cref="WindowHandle"/>.
            /// </summary>
            public int ProcessPid { get; set; }

            /// <summary>
            /// Gets or sets the name of the process of <see cref="WindowHandle"/>.
            /// </summary>
            public string ProcessName { get; set; }

            /// <summary>
            /// Gets or sets the pointer to the window handle.
            /// </summary>
            public IntPtr WindowHandle { get; set; }

            /// <summary>
            /// Gets or sets the window title of the associated <see cref="WindowHandle"/>.
            /// </summary>
            public string WindowTitle { get; set; }

            #endregion Public Properties

            /// <summary>
            /// Initializes a new instance of the <see cref="WindowInfo"/> class. 
            /// </summary>
            /// <param name="windowHandle">The window handle.</param>
            public WindowInfo(IntPtr windowHandle)
            {
                this.WindowHandle = windowHandle;
                
                if (this.WindowHandle != IntPtr.Zero)
                {
                    this.WindowTitle = User32.GetWindowText(this.WindowHandle);
                }

                // An empty or whitespace title is also treated as unknown, not only a zero handle.
                if (string.IsNullOrWhiteSpace(this.WindowTitle))
                {
                    this.WindowTitle = ResourceStrings.WindowsHelper_UnknownCaption;
                }

                if (this.WindowHandle != IntPtr.Zero)
                {
                    // A nonzero handle whose pid is 0 keeps that 0 and is then reported with an
                    // unknown process name.
                    this.ProcessPid = User32.GetWindowProcessId(this.WindowHandle);
                    try
                    {
                        if (this.ProcessPid > 0)
                        {
                            Process process = Process.GetProcessById(this.ProcessPid);
                            this.ProcessName = process.ProcessName;
                        }
                    } 
                    catch (ArgumentException)
                    {
                    }
                }
                else
                {
                    // -1 marks the case where no window existed at all.
                    this.ProcessPid = -1;
                }

                if (string.IsNullOrWhiteSpace(this.ProcessName))
                {
                    this.ProcessName = ResourceStrings.WindowsHelper_UnknownCaption;
                }

            }

            /// <summary>
            /// Formats up a string of the window information.
            /// </summary>
            /// <returns>String of this window</returns>
            public override string ToString()
            {
                string windowInfo = String.Empty;

                // A zero handle produces only the "no window" text, ignoring the placeholder title
                // and name.
                if (this.WindowHandle != IntPtr.Zero)
                {
                    windowInfo = String.Format(ResourceStrings.WindowsHelper_ProcessDetails, this.ProcessName, this.ProcessPid, this.WindowTitle, this.WindowHandle);
                }
                else
                {
                    windowInfo = ResourceStrings.WindowsHelper_NoWindowFound;
                }

                return windowInfo;
            }
        }
        #endregion Detail Classes

        #region Private Class Members

        /// <summary>
        /// A list of the formats on the clipboard at the time of this state.
        /// </summary>
        private List<string> FormatsOnClipboard { get; set; }

        /// <summary>
        /// An instance of <see cref="WindowInfo"/> representing the window that has the clipboard open at the time of this state.
        /// </summary>
        private WindowInfo ClipboardOpen { get; set; }

        /// <summary>
        /// An instance of <see cref="WindowInfo"/> representing the owner of the clipboard at the time of this state.
        /// </summary>
        private WindowInfo ClipboardOwner { get; set; }

        /// <summary>
        /// An instance of <see cref="WindowInfo"/> representing the active window at the time of this state.
        /// </summary>
        private WindowInfo ActiveWindow { get; set; }

        #endregion Private Class Members

        #region Formatters

        /// <summary>
        /// Generates a string summary of the clipboard using only window details.
        /// </summary>
        /// <returns>A string representation of the Clipboard locking window and the clipboard state.</returns>
        public string ClipboardWindowAndStateToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(this.ActiveWindowToString());
            sb.AppendLine(this.ClipboardOpenToString());

            return sb.ToString();
        }

        /// <summary>
        /// Gererates a string summary of the clipboard
        /// </summary>
        /// <param name="callerInformation">Method that's calling this with a reason command.</param>
        /// <returns>A string representation of the clipboard state machine.</returns>
        public string ToString(string callerInformation)
        {
            // Two line breaks separate the caller text from the state summary.
            return String.Format("{0}{1}{2}{3}", callerInformation, Environment.NewLine, Environment.NewLine, this.ToString());
        }

        /// <summary>
        /// Generates a string summary of the clipboard
        /// </summary>
        /// <returns>A string representation of the clipboard state machine.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(this.ActiveWindowToString());
            sb.AppendLine(this.ClipboardOpenToString());
            sb.AppendLine(this.ClipboardOwnerToString());
            sb.AppendLine(this.ClipboardFormatsToString());

            return sb.ToString();
        }

        /// <summary>
        /// Generates a string about who has the clipboard locked at the time of this object's instantiation.
        /// </summary>
        /// <returns>A string representation of who (if anyone) has the clipboard locked.</returns>
        private string ClipboardOpenToString()
        {
            string str = string.Empty;
            if (ClipboardOpen.WindowHandle != IntPtr.Zero)
            {
                str = string.Format("  The clipboard is locked by: {0}", this.ClipboardOpen);
            }
            else
            {
                str = "  The clipboard is not locked.";
            }

            return str;
        }

        /// <summary>
        /// Generates a string about who the active window at the time of this object's instantiation.
        /// </summary>
        /// <returns>A string representation of the active window.</returns>
        private string ActiveWindowToString()
        {
            string str = string.Empty;
            if (this.ActiveWindow.WindowHandle != IntPtr.Zero)
            {
                str = string.Format("  The active window is: {0}", this.ActiveWindow);
            }
            else
            {
                str = "  There is no active window while trying to access the clipboard.";
            }

            return str;
        }

        /// <summary>
        /// Generates a string about who the clipboard owner at the time of this object's instantiation.
        /// </summary>
        /// <returns>A string representation of the owner state of the clipboard.</returns>
        private string ClipboardOwnerToString()
        {
            string str = string.Empty;
            if (this.ClipboardOwner.WindowHandle != IntPtr.Zero)
            {
                str = string.Format("  The clipboard was last changed by: {0}", this.ClipboardOwner);
            }
            else
            {
                str = "  The clipboard doesn't have an owner, meaning that no one has put anything on it.";
            }

            return str;
        }

        /// <summary>
        /// Generates a string about the clipboard formats available on the clipboard of the time of this 
        /// object's instantiation.
        /// </summary>
        /// <returns>A string representation of the data clipboard format state.</returns>
        private string ClipboardFormatsToString()
        {
            StringBuilder sb = new StringBuilder();

            // An empty list and a null list both take the fallback branch.
            if (this.FormatsOnClipboard != null && this.FormatsOnClipboard.Count > 0)
            {
                sb.AppendLine("  The following formats are on the clipboard:");
                this.FormatsOnClipboard.ForEach(f => sb.Append("    - ").Append(f).AppendLine());
            }
            else
            {
                // With no formats listed, a lock holder at snapshot time is reported as a lock;
                // otherwise the clipboard is reported empty.
                if (this.ClipboardOpen.WindowHandle != IntPtr.Zero)
                {
                    sb.AppendLine("  The clipboard is locked so we cannot see what is on it.");
                }
                else
                {
                    sb.AppendLine("  This clipboard is empty.");
                }
            }

            return sb.ToString();
        }

        #endregion
    }
}
