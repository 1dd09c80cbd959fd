/*
 * Hosts a browser inside a WinForms DialogForm for PowerPoint and exposes it over COM through
 * IPowerPointBrowserHost. Property setters and the show, focus and close calls are routed through
 * InvokeOnMainThread onto the form. The FormClosing handler sorts each close attempt into one of
 * four outcomes: a confirmation warning, hiding for a later resume, handing the close to the
 * script invoker, or a real close. The calls share a close-button flag, the force and allow flags
 * and a count of script-invoker close requests. DisposeManaged sets both flags so that its own
 * form.Close passes straight through.
 */
using WELRINIX.Clients.Office.Common.Diagnostics;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Models.Results;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(IPowerPointBrowserHost))]
    public class PowerPointDialogFormBrowserHost : PowerPointBrowserHost, IPowerPointBrowserHost
    {
        /// <summary>
        /// Each Show and ShowDialog sets this to false. After the form is shown, any close attempt
        /// raises the warning unless EnableCloseButton(true) is called.
        /// </summary>
        private bool closeButtonEnabled = true;
        private readonly DialogForm form;
        private bool allowClose;
        /// <summary>
        /// Set when a close was handed to the script invoker. OnScriptErrorOccurred then closes the
        /// form directly.
        /// </summary>
        private bool enableForceCloseOnTimeout;
        private bool forceClose;
        /// <summary>
        /// Counts close requests handed to scriptInvoker. In this class it only increases, and
        /// reaching the configured maximum brings up the warning.
        /// </summary>
        int scriptInvokerCloseCount;

        public override string Title
        {
            get { return form.Text; }
        }

        public override Common.Models.Actions.HostPosition Position { get; set; }

        public override int Hwnd
        {
            get { return form.Handle.ToInt32(); }
        }

        protected override bool GetVisible()
        {
            return form.Visible;
        }

        protected override void SetVisible(bool visible)
        {
            base.SetVisible(visible);
            form.Visible = visible;
        }

        public override bool Resizable
        {
            get { return form.FormBorderStyle == FormBorderStyle.Sizable; }
            set
            {
                // Only true changes the border style; assigning false leaves the current style
                // unchanged.
                if (value)
                    InvokeOnMainThread(() => form.FormBorderStyle = FormBorderStyle.Sizable);
            }
        }

        public override int Top
        {
            get { return form.Top; }
            set { InvokeOnMainThread(() => form.Top = value); }
        }

        public override bool HideOnClose { get; set; }

        public override int Left
        {
            get { return form.Left; }
            set { InvokeOnMainThread(() => form.Left = value); }
        }

        public override int Height
        {
            get { return form.Height; }
            set { InvokeOnMainThread(() => form.Height = value); }
        }

        public override int Width
        {
            get { return form.Width; }
            set { InvokeOnMainThread(() => form.Width = value); }
        }

        public override Size ClientSize
        {
            get { return form.ClientSize; }
            set { InvokeOnMainThread(() => form.ClientSize = value); }
        }

        public PowerPointDialogFormBrowserHost(string id, string actionName, PowerPointModel powerPointModel, Common.Models.HostModel hostModel, FocusMessageHook focusMessageHook, DialogForm form)
            : base(id, actionName, form.Browser, powerPointModel, hostModel, focusMessageHook)
        {
            this.form = form;
            this.form.FormClosing += (o, e) =>
            {
                var model = (OfficeModel)Model;
                // Fallback used when the setting is not read. If the remoting call fails,
                // forceClose is set, which skips both the warning and the hide path, so the
                // attempt ends in Close().
                int maxForceCloseAttempts = 3;
                try
                {
                    maxForceCloseAttempts = model.MetadataManager.GetObject<int>(MetadataType.Settings, "MaximumDialogForceCloseAttempts");
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    forceClose = true;
                }
                // Example with a maximum of 3, the close button enabled and a non-critical dialog:
                // the first three attempts go to the script invoker and raise the count to 3, and
                // the fourth shows the warning. Yes makes this and every later attempt a forced
                // close; No cancels.
                if (!forceClose && (!closeButtonEnabled || Critical || scriptInvokerCloseCount >= maxForceCloseAttempts))
                {
                    var caption = model.MetadataManager.GetObject<string>(MetadataType.Strings, "WELRINIXFinancialCaption");
                    var text = Critical ?
                        model.MetadataManager.GetObject<string>(MetadataType.Strings, "CloseCriticalDialogWarningCaption") :
                        model.MetadataManager.GetObject<string>(MetadataType.Strings, "CloseDialogWarningCaption");

                    var dialogResult = MessageBox.Show(text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (dialogResult == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        forceClose = true;
                    }
                }
                // A hidden host stays alive: the close is cancelled and OnHibernate runs.
                // VisibleChanged calls OnResume when the form is shown again.
                if (HideOnClose && !forceClose)
                {
                    e.Cancel = true;
                    Visible = false;
                    OnHibernate();
                    return;
                }
                else if (!allowClose)
                {
                    // Unless the close is forced or a script error has already happened, the page
                    // script is asked to close and the form stays open. A script timeout then
                    // reaches OnScriptErrorOccurred, which calls Close() because
                    // enableForceCloseOnTimeout is set.
                    if (!forceClose && !ScriptErrorTriggered)
                    {
                        e.Cancel = true;
                        scriptInvoker.Close();
                        scriptInvokerCloseCount = scriptInvokerCloseCount + 1;
                        enableForceCloseOnTimeout = true;
                        return;
                    }
                    // Forced, or after a script error: the WinForms close is cancelled and Close()
                    // hides the form and runs the base close instead. When allowClose is true none
                    // of this runs and the form really closes.
                    e.Cancel = true;
                    Close();
                }
            };
            // Call visibility changed to handle hide/show scenarios
            this.form.VisibleChanged += (o, e) =>
            {
                if (this.form.Visible && HideOnClose)
                    OnResume();
            };
        }

        protected override void OnScriptErrorOccurred()
        {
            base.OnScriptErrorOccurred();

            if (enableForceCloseOnTimeout)
            {
                // we are trying to close the form but the script timed out - try to close the form again
                // since forceClose will be set this time the script error will not trigger the popup again
                Close();
            }
        }

        public override void Show(object parent, bool allowBackground)
        {
            InvokeOnMainThread(() =>
            {
                var parentWindow = (IWin32Window)parent;
                // A position of (0, 0) is taken to mean the form was never placed, so it is
                // centred on the parent. Otherwise Manual keeps the coordinates set through Top
                // and Left.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    ViewUtilities.ShowCentered(form, parentWindow, allowBackground);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    // With allowBackground the form is shown without an owner; otherwise the
                    // parent window owns it.
                    if (allowBackground)
                    {
                        form.Show();
                    }
                    else
                    {
                        form.Show(parentWindow);
                    }
                }
                EnableCloseButton(false);
            });
        }

        /// <summary>
        /// Follows the same placement rule as the other overload, but centring uses the given
        /// parent and working-area rectangles because no window is passed.
        /// </summary>
        public override void Show(Rectangle parentRect, Rectangle workingArea)
        {
            InvokeOnMainThread(() =>
            {
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    ViewUtilities.ShowCentered(form, parentRect, workingArea);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    form.Show();
                }
                EnableCloseButton(false);
            });
        }

        public override DialogResult ShowDialog(object parent)
        {
            var result = DialogResult.None;
            InvokeOnMainThread(() =>
            {
                EnableCloseButton(false);
                var parentWindow = (IWin32Window)parent;
                // Both branches show the form modally with the same owner; only the start position
                // differs.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    result = form.ShowDialog(parentWindow);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    result = form.ShowDialog(parentWindow);
                }
            });
            return result;
        }

        public override void SetDialogResult(int dialogResult)
        {
            // The int is cast without a range check, so any value is accepted. On a modal form,
            // assigning DialogResult closes the dialog and runs the FormClosing handler.
            var dialogResultConverted = (DialogResult)dialogResult;
            InvokeOnMainThread(() => form.DialogResult = dialogResultConverted);
        }

        public override void SetFocus()
        {
            InvokeOnMainThread(() => form.Focus());
        }

        public override void EnableCloseButton(bool enable)
        {
            closeButtonEnabled = enable;
        }

        private void EnableResize()
        {
            form.FormBorderStyle = FormBorderStyle.Sizable;
        }

        public override void BringToFront()
        {
            InvokeOnMainThread(() =>
            {
                // If minimized, restore the window to normal state before bringing to front
                if (form.WindowState == FormWindowState.Minimized)
                    form.WindowState = FormWindowState.Normal;

                Common.Views.ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());
                form.BringToFront();
            });
        }

        public override void Close()
        {
            InvokeOnMainThread(() =>
            {
                // The form is hidden, not closed. In this class the WinForms form itself is only
                // closed in DisposeManaged.
                form.Visible = false;
                CloseInternal();
            });
        }

        public override void DisposeManaged()
        {
            InvokeOnMainThread(() =>
            {
                // Base cleanup runs first. Both flags are then set so that the FormClosing handler
                // neither warns, hides nor cancels, which lets form.Close complete before Dispose.
                DisposeManagedInternal();
                allowClose = true;
                forceClose = true;
                form.Close();
                form.Dispose();
            });
        }

        #region Internal Methods
        private void CloseInternal()
        {
            base.Close();
        }

        private void DisposeManagedInternal()
        {
            base.DisposeManaged();
        }
        #endregion
    }
}
