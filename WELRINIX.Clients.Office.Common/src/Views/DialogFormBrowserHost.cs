/*
 * Adapts a DialogForm to the BrowserHost contract exposed to COM, forwarding geometry, visibility
 * and dialog calls to the form, mostly through InvokeOnMainThread. Closing is negotiated in the
 * FormClosing handler: a close is normally cancelled and passed to scriptInvoker.Close so script
 * can respond. A warning prompt appears once the close flag is off, the host is Critical, or
 * attempts reach a metadata limit. The forceClose and allowClose flags let Close and
 * DisposeManaged get past that handler, and a script error after a close request triggers Close.
 */
using System.Drawing;
using System.Windows.Forms;
using WELRINIX.Clients.Office.Common.Interop;
using WELRINIX.Clients.Office.Common.Models.Actions;
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;

namespace WELRINIX.Clients.Office.Common.Views
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IBrowserHost))]
    public class DialogFormBrowserHost : BrowserHost
    {
        private readonly DialogForm form;
        /// <summary>
        /// Set only by DisposeManaged; while false, every close that reaches the second stage of
        /// FormClosing is cancelled.
        /// </summary>
        private bool allowClose;
        /// <summary>
        /// Set once a close has been passed to script, so that a later script error closes the
        /// host.
        /// </summary>
        private bool enableForceCloseOnTimeout;
        /// <summary>
        /// Set by a Yes to the warning, a RemotingException from the metadata lookup, or
        /// DisposeManaged; it skips the warning and makes FormClosing call Close instead of asking
        /// script.
        /// </summary>
        private bool forceClose;
        /// <summary>
        /// Counts close requests passed to script; it is compared with the metadata maximum to
        /// decide when to warn.
        /// </summary>
        private int scriptInvokerCloseCount;

        #region Properties        
        public override string Title
        {
            get { return form.Text; }
        }

        public override HostPosition Position { get; set; }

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

        public override bool HideOnClose
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override bool Resizable
        {
            get { return form.FormBorderStyle == FormBorderStyle.Sizable; }
            set
            {
                if (value)
                {
                    // Only turning resizing on is applied; a false value leaves the border style
                    // as it is.
                    InvokeOnMainThread(() => { form.FormBorderStyle = FormBorderStyle.Sizable; });
                }
            }
        }

        public override int Top
        {
            get { return form.Top; }
            set { InvokeOnMainThread(() => { form.Top = value; }); }
        }

        public override int Left
        {
            get { return form.Left; }
            set { InvokeOnMainThread(() => { form.Left = value; }); }
        }

        public override int Height
        {
            get { return form.Height; }
            set { InvokeOnMainThread(() => { form.Height = value; }); }
        }

        public override int Width
        {
            get { return form.Width; }
            set { InvokeOnMainThread(() => { form.Width = value; }); }
        }

        public override bool TopMost
        {
            get { return form.TopMost; }
            set { InvokeOnMainThread(() => { form.TopMost = value; }); }
        }

        public override Size ClientSize
        {
            get { return form.ClientSize; }
            set { InvokeOnMainThread(() => { form.ClientSize = value; }); }
        }

        /// <summary>
        /// Unlike the geometry setters, these write to the form directly on the calling thread.
        /// </summary>
        public override double Opacity
        {
            get { return form.Opacity; }
            set { form.Opacity = value; }
        }

        public override bool ShowInTaskbar
        {
            get { return form.ShowInTaskbar; }
            set { form.ShowInTaskbar = value; }
        }

        public override FormBorderStyle FormBorderStyle
        {
            get { return form.FormBorderStyle; }
            set { form.FormBorderStyle = value; }
        }
        #endregion

        /// <summary>
        /// The base receives form.Browser, so the form's Browser must already be set, which
        /// DialogForm's constructor does.
        /// </summary>
        public DialogFormBrowserHost(string id, string actionName, OfficeModel officeModel, HostModel hostModel, FocusMessageHook focusMessageHook, DialogForm form)
            : base(id, actionName, form.Browser, officeModel, hostModel, focusMessageHook)
        {
            this.form = form;

            // Decides on each FormClosing whether to cancel, warn or forward the close.
            this.form.FormClosing += (o, e) =>
            {
                var model = ((OfficeModel) Model);

                // 3 is kept when a RemotingException is caught, but forceClose is then set and the
                // limit is not consulted; other exceptions from the lookup are not caught.
                int maxForceCloseCount = 3;
                try
                {
                    maxForceCloseCount = model.MetadataManager.GetObject<int>(MetadataType.EnvParameters, "MaximumDialogForceCloseAttempts");
                }
                catch (System.Runtime.Remoting.RemotingException)
                {
                    forceClose = true;
                }

                if (!forceClose)
                {
                    // With a limit of 3, the first three closes each go to script and raise the
                    // count to 3, and the fourth shows the warning; a cleared close flag or a
                    // Critical host warns at once.
                    if (!closeButtonEnabled || Critical || scriptInvokerCloseCount >= maxForceCloseCount)
                    {
                        var caption = model.MetadataManager.GetObject<string>(MetadataType.Labels, "WELRINIXFinancialCaption");
                        var warning = Critical
                                        ? model.MetadataManager.GetObject<string>(MetadataType.Labels, "CloseCriticalDialogWarningCaption")
                                        : model.MetadataManager.GetObject<string>(MetadataType.Labels, "CloseDialogWarningCaption");
                        var result = MessageBox.Show(warning, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // No cancels the close and leaves the counter as it is; Yes sets
                        // forceClose so the rest of the handler closes directly.
                        if (result == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                        else
                            forceClose = true;
                    }
                }

                if (!allowClose)
                {
                    // Without force or an earlier script error, the close is cancelled and passed
                    // to script.
                    if (!forceClose && !ScriptErrorTriggered)
                    {
                        e.Cancel = true;
                        scriptInvoker.Close();
                        scriptInvokerCloseCount++;
                        enableForceCloseOnTimeout = true;
                    }
                    else
                    {
                        // The form close is cancelled here as well, because Close hides the form
                        // and closes through the base class instead.
                        e.Cancel = true;
                        Close();
                    }
                }
            };
        }

        /// <summary>
        /// After a close has been passed to script, a script error ends in Close instead of leaving
        /// the dialog open.
        /// </summary>
        protected override void OnScriptErrorOccurred()
        {
            base.OnScriptErrorOccurred();
            if (enableForceCloseOnTimeout)
                Close();
        }

        public override void Show(object parent, bool allowBackground)
        {
            InvokeOnMainThread(() =>
            {
                var parentInstance = (System.Windows.Forms.IWin32Window) parent;
                ViewUtilities.ShowCentered(form, parentInstance, allowBackground);
                // The close flag is cleared on each show, so a later close by the user warns
                // first.
                EnableCloseButton(false);
            });
        }

        public override void Show(Rectangle parentRect, Rectangle workingArea)
        {
            InvokeOnMainThread(() =>
            {
                ViewUtilities.ShowCentered(form, parentRect, workingArea);
                EnableCloseButton(false);
            });
        }

        public override void SetControlOwner(IntPtr owner)
        {
            InvokeOnMainThread(() => { ViewUtilities.SetControlOwner(form, owner); });
        }

        /// <summary>
        /// The value returned is DialogResult.None unless the delegate has already run when
        /// InvokeOnMainThread returns.
        /// </summary>
        public override DialogResult ShowDialog(object parent)
        {
            DialogResult result = DialogResult.None;
            InvokeOnMainThread(() =>
                {
                    EnableCloseButton(false);
                    var parentInstance = (System.Windows.Forms.IWin32Window) parent;
                    result = form.ShowDialog(parentInstance);
                }
            );

            return result;
        }

        public override void SetDialogResult(int dialogResult)
        {
            // The integer is cast directly, for example 1 becomes DialogResult.OK.
            DialogResult result = (DialogResult) dialogResult;
            InvokeOnMainThread(() => { form.DialogResult = result; });
        }

        public override void SetFocus()
        {
            InvokeOnMainThread(() => { form.Focus(); });
        }

        private bool closeButtonEnabled = true;

        /// <summary>
        /// Only records the flag read by FormClosing; it does not change the form's system menu.
        /// </summary>
        public override void EnableCloseButton(bool enable)
        {
            closeButtonEnabled = enable;
        }

        public override void BringToFront()
        {
            InvokeOnMainThread(() =>
                {
                    // A minimized form is restored first so that bringing it forward makes it
                    // visible.
                    if (form.WindowState == FormWindowState.Minimized)
                    {
                        form.WindowState = FormWindowState.Normal;
                    }

                    var successful = ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());

                    form.BringToFront();
                }
            );
        }

        public override void Close()
        {
            InvokeOnMainThread(() =>
                {
                    // Hides the form instead of closing it, so FormClosing does not run on this
                    // path.
                    form.Visible = false;
                    base.Close();
                }
            );
        }

        public override void DisposeManaged()
        {
            InvokeOnMainThread(() =>
                {
                    base.DisposeManaged();

                    // Both flags are set before form.Close so the FormClosing handler skips the
                    // warning and does not cancel.
                    allowClose = true;
                    forceClose = true;

                    this.form.Close();
                    this.form.Dispose();
                }
            );
        }
    }
}
