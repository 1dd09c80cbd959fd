/*
 * Adapts an Office custom task pane to the BrowserHost contract: title, visibility, dock position
 * and size go to the pane, while window-only members such as Hwnd, Top, Left, owner and dialog
 * results are inert or just stored. Showing a dialog only makes the pane visible. When the pane is
 * hidden, a handler decides whether to close the hosted script, hibernate, or close the host,
 * deferring the close until closing is enabled. Disposal deletes the pane unless its parent window
 * is gone and releases the COM object.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using Microsoft.Office.Core;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace WELRINIX.Clients.Office.Common.Views
{
    public abstract class TaskPaneBrowserHost : BrowserHost
    {
        /// <summary>
        /// Resolved once closing is allowed; close work queued when the pane is hidden waits on its
        /// promise.
        /// </summary>
        private readonly Deferred<object> closeEnabled;
        private bool isCloseEnabled;
        private readonly CustomTaskPane taskPane;

        protected abstract int ApplicationHwnd { get; }

        protected TaskPaneBrowserHost(string id, string actionName, IBrowser browser, OfficeModel officeModel, HostModel hostModel, FocusMessageHook focusMessageHook, CustomTaskPane taskPane)
            : base(id, actionName, browser, officeModel, hostModel, focusMessageHook)
        {
            this.taskPane = taskPane;
            this.closeEnabled = new Deferred<object>(CancellationToken.None);
            this.taskPane.VisibleStateChange += this.TaskPaneVisibleChanged;
        }

        public override string Title => taskPane.Title;

        protected override bool GetVisible() => taskPane.Visible;
        protected override void SetVisible(bool visible)
        {
            base.SetVisible(visible);
            taskPane.Visible = visible;
        }

        public override bool Resizable { get => false; set { } }
        public override bool HideOnClose { get; set; }
        public override int Hwnd => 0;

        public override HostPosition Position
        {
            // Casts between HostPosition and MsoCTPDockPosition by numeric value, so the two enums
            // have to keep matching values.
            get => (HostPosition) taskPane.DockPosition;
            set => taskPane.DockPosition = (MsoCTPDockPosition) value;
        }

        public override int Top { get; set; }
        public override int Left { get; set; }

        public override int Height
        {
            get => taskPane.Height;
            set
            {
                try
                {
                    // Out-of-range sizes raise COMException, which is swallowed, so callers get no
                    // error.
                    taskPane.Height = value;
                }
                catch(System.Runtime.InteropServices.COMException)
                {
                    // Exception raised when a value is set that is out of bounds (by msoCTPMaxWidth and msoCTPMinWidth)
                }
               
            }
        }

        public override int Width
        {
            get => taskPane.Width;
            set {
                try
                {
                    taskPane.Width = value;
                }
                catch (System.Runtime.InteropServices.COMException)
                {
                    // Exception raised when a value is set that is out of bounds (by msoCTPMaxWidth and msoCTPMinWidth)
                }

            }
        }

        public override double Opacity { get; set; }
        public override bool ShowInTaskbar { get; set; }
        public override FormBorderStyle FormBorderStyle { get; set; }

        public override void Show([MarshalAs(UnmanagedType.IDispatch)] object parent, bool allowBackground) => Visible = true;

        /// <summary>
        /// Not modal: the pane is shown and DialogResult.None returns at once, without waiting for
        /// the user.
        /// </summary>
        public override DialogResult ShowDialog([MarshalAs(UnmanagedType.IDispatch)] object parent)
        {
            Show(parent, false);
            return DialogResult.None;
        }

        public override void SetDialogResult(int dialogResult)
        {
            // not needed
        }

        public override void Show(Rectangle parentRect, Rectangle workingArea) => Show(null, false);

        public override void SetControlOwner(IntPtr owner)
        {

        }
        public override void SetFocus()
        {
            Visible = true;
            OnResume();
            Browser.SetFocus();
        }

        public override void BringToFront()
        {
        }

        /// <summary>
        /// Enabling resolves the deferred so close work already queued by TaskPaneVisibleChanged
        /// can run; disabling only clears the flag.
        /// </summary>
        public override void EnableCloseButton(bool enable)
        {
            if (enable)
            {
                closeEnabled.Resolve(null);
            }
            isCloseEnabled = enable;
        }

        public override void DisposeManaged()
        {
            base.DisposeManaged();
            // Skips deleting the pane when the parent window was destroyed, but the COM reference
            // is released either way.
            if(!ParentWindowDestroyed)
            taskPane.Delete();
            Marshal.FinalReleaseComObject(taskPane);
        }

        private void TaskPaneVisibleChanged(CustomTaskPane pane)
        {
            // Only hiding is handled, and it is treated as a close only when no FullPageUIHost
            // child exists under the application window.
            if (!pane.Visible)
            {
                var application = ApplicationHwnd;
                const string lpszClass = "FullPageUIHost";
                var wwgtp = ViewUtilities.FindWindowEx(new IntPtr(application), IntPtr.Zero, lpszClass, "");

                if (wwgtp == IntPtr.Zero)
                {
                    var model = (OfficeModel)Model;
                    var resultsHidden = false;

                    // If closing was not enabled, the deferred is resolved here and the host
                    // itself is closed as well, after the script close or hibernation is set up.
                    if(!isCloseEnabled)
                    {
                        closeEnabled.Resolve(null);
                        resultsHidden = true;
                    }
                    // Without HideOnClose the hosted script is asked to close once closing is
                    // enabled; with it, the host hibernates right away.
                    if (!HideOnClose)
                    {
                        closeEnabled.Promise.ContinueWith(o => scriptInvoker.Close());
                    }
                    else
                    {
                        OnHibernate();
                    }
                    if (resultsHidden)
                    {
                        closeEnabled.Promise.ContinueWith(o => Close(false));
                    }
                }
            }
        }
    }
}
