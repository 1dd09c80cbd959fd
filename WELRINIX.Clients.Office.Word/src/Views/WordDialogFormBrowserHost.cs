/*
 * Presents a browser dialog in Word through a WinForms BrowserForm. Most property setters and all
 * show and close calls are marshalled through InvokeOnMainThread, while getters read the form
 * directly. Each Show or ShowDialog centers a form still at 0,0 and keeps any other position. Each
 * one also clears closeButtonEnabled, so a later user close goes through OnClosing's rules.
 * OnClosing decides whether a close warns, hibernates, retries through the script invoker or
 * proceeds. That decision is driven by the instance flags forceClose, allowClose and
 * scriptInvokerCloseCount and by a static per-action prompt map. DisposeManaged sets both flags so
 * its final form.Close passes straight through.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using DialogResult = System.Windows.Forms.DialogResult;
using FormClosingEventArgs = System.Windows.Forms.FormClosingEventArgs;
using FormClosingEventHandler = System.Windows.Forms.FormClosingEventHandler;
using IWin32Window = System.Windows.Forms.IWin32Window;

namespace WELRINIX.Clients.Office.Word.Views
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IWordBrowserHost))]
    public partial class WordDialogFormBrowserHost : WordBrowserHost, IWordBrowserHost
    {
        /// <summary>
        /// Static, so it is shared by every host. It is keyed by action name and is true only while
        /// a close warning for that action is on screen.
        /// </summary>
        private static readonly Dictionary<string, bool> actionCriticalDialogShown;
        private readonly BrowserForm form;
        /// <summary>
        /// Starts true, but every Show and ShowDialog sets it to false. In this file only an
        /// outside call to EnableCloseButton(true) turns it back on.
        /// </summary>
        private bool closeButtonEnabled = true;
        /// <summary>
        /// Set only by the dispose paths. While it is false, OnClosing cancels every close that is
        /// not a hibernation.
        /// </summary>
        private bool allowClose;
        /// <summary>
        /// Set after the first script-invoker close attempt, so a later script error closes the
        /// dialog.
        /// </summary>
        private bool enableForceCloseOnTimeout;
        /// <summary>
        /// Once set, the warning and hibernation are bypassed on later closes.
        /// </summary>
        private bool forceClose;
        /// <summary>
        /// Counts script-invoker close attempts. Reaching the configured maximum makes the next
        /// close show the warning.
        /// </summary>
        private int scriptInvokerCloseCount;

        public WordDialogFormBrowserHost(string id, string actionName, Models.WordModel wordModel, HostModel hostModel, FocusMessageHook focusMessageHook, BrowserForm form)
            : base(id, actionName, form.Browser, wordModel, hostModel, focusMessageHook)
        {
            this.form = form;
            // These handlers are attached once here and are not removed in this file.
            this.form.FormClosing += OnClosing;
            this.form.VisibleChanged += OnVisibleChanged;
        }
        
        #region Properties

        public override WELRINIX.Clients.Office.Common.Models.Actions.HostPosition Position { get; set; }

        public override bool HideOnClose { get; set; }

        public override string Title => form.Text;

        public override int Hwnd => form.Handle.ToInt32();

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
            get => form.FormBorderStyle == FormBorderStyle.Sizable;

            set
            {
                // Only true has an effect. Setting false leaves the current border style
                // unchanged.
                if (value)
                {
                    InvokeOnMainThread((Action)(() => form.FormBorderStyle = FormBorderStyle.Sizable));
                }
            }
        }

        public override int Top
        {
            get => form.Top;
            // Position and size setters are marshalled to the main thread, but the getters read
            // the form on the caller's thread.
            set => InvokeOnMainThread((Action)(() => form.Top = value));
        }

        public override int Left
        {
            get => form.Left;
            set => InvokeOnMainThread((Action)(() => form.Left = value));
        }

        public override int Height
        {
            get => form.Height;
            set => InvokeOnMainThread((Action)(() => form.Height = value));
        }

        public override int Width
        {
            get => form.Width;
            set => InvokeOnMainThread((Action)(() => form.Width = value));
        }

        public override bool TopMost
        {
            get => form.TopMost;
            set => InvokeOnMainThread((Action)(() => form.TopMost = value));
        }

        public override Size ClientSize
        {
            get => form.ClientSize;
            set => InvokeOnMainThread((Action)(() => form.ClientSize = value));
        }

        public override double Opacity
        {
            get => form.Opacity;
            // Unlike the setters above, this setter and the two below write the form directly, so
            // they rely on the caller already being on the form's thread.
            set => form.Opacity = value;
        }

        public override bool ShowInTaskbar
        {
            get => form.ShowInTaskbar;
            set => form.ShowInTaskbar = value;
        }

        public override FormBorderStyle FormBorderStyle
        {
            get => form.FormBorderStyle;
            set => form.FormBorderStyle = value;
        }

        #endregion

        protected override void OnScriptErrorOccurred()
        {
            base.OnScriptErrorOccurred();

            // this allows the user to get one chance to close their dialog
            if (enableForceCloseOnTimeout)
            {
                Close();
            }
        }

        public override void Show(object parent, bool allowBackground)
        {
            InvokeOnMainThread((Action)(() =>
            {
                var dialogParent = (IWin32Window)parent;

                // A form at exactly 0,0 counts as unpositioned and is centered; any other value is
                // kept. For example, Top 0 and Left 120 uses the manual position.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    ViewUtilities.ShowCentered(form, dialogParent, allowBackground);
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
                        form.Show(dialogParent);
                    }
                }

                // Clearing the flag after showing means any later user close goes through the
                // warning logic in OnClosing.
                EnableCloseButton(false);
            }));
        }

        public override void Show(Rectangle parentRect, Rectangle workingArea)
        {
            InvokeOnMainThread((Action)(() =>
                {
                    if (form.Top == 0 && form.Left == 0)
                    {
                        form.StartPosition = FormStartPosition.CenterParent;
                        ViewUtilities.ShowCentered(form, parentRect, workingArea);
                    }
                    else
                    {
                        form.StartPosition = FormStartPosition.Manual;
                        // Unlike the other Show overload, a positioned form here is always shown
                        // without an owner.
                        form.Show();
                    }

                    EnableCloseButton(false);
                }));
                            }

        public override void SetControlOwner(IntPtr owner)
        {
            InvokeOnMainThread((Action)(()
                                               => ViewUtilities.SetControlOwner(form, owner)));
        }

        public override DialogResult ShowDialog(object parent)
        {
            var result = DialogResult.None;

            // result is captured by the lambda. The caller gets the dialog result only if
            // InvokeOnMainThread runs the lambda before returning; otherwise it gets None.
            InvokeOnMainThread((Action)(() =>
            {
                EnableCloseButton(false);

                var dialogParent = (IWin32Window)parent;

                // Both branches call ShowDialog the same way; only StartPosition differs.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    result = form.ShowDialog(dialogParent);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    result = form.ShowDialog(dialogParent);
                }
            }));
            
            return result;
        }

        public override void SetDialogResult(int dialogResult)
        {
            // The int is cast without a range check, e.g. 1 becomes OK and 2 becomes Cancel. On a
            // form shown by ShowDialog, any value but None ends the modal loop, going through
            // OnClosing first.
            DialogResult result = (DialogResult)dialogResult;
            InvokeOnMainThread((Action)(() => form.DialogResult = result));
        }

        public override void SetFocus()
        {
            InvokeOnMainThread((Action)(() => form.Focus()));
        }

        public override void EnableCloseButton(bool enable)
        {
            // This only records the flag for OnClosing. The window's own close box is not changed
            // here.
            closeButtonEnabled = enable;
        }

        public override void BringToFront()
        {
            InvokeOnMainThread((Action)(() =>
            {
                // A minimized window is restored first so that bringing it forward makes it
                // visible.
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }

                ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());
                form.BringToFront();
            }));
        }

        public override void Close()
        {
            InvokeOnMainThread((Action)(() =>
            {
                // The form is hidden, not closed, so it stays reusable until DisposeManaged
                // disposes it.
                form.Visible = false;
                base.Close();
            }));
        }

        protected override void OnWindowFocus(object sender, WindowFocusEventArgs e)
        {
            // Only a modal dialog pulls focus back to itself.
            if (form.Modal)
            {
                var thisWindowHandle = form.Handle;
                var gainingFocusWindowAncestorHandle = ViewUtilities.GetAncestor(
                                                        e.GainingFocusHandle, ViewUtilities.GAFlags.Root
                                                      | ViewUtilities.GAFlags.RootOwner);

                // don't bring back to front when window or focus window are the same hwnd or parent is this window, 
                // for example when user opens a MessageBox window because they clicked the close button without
                // filling out all required fields
                var windowAndFocusWindowAreSame = thisWindowHandle.Equals(e.GainingFocusHandle);
                var focusWindowParentIsWindow = thisWindowHandle.Equals(gainingFocusWindowAncestorHandle);
                // Example: if focus moves to a message box owned by this dialog, its root owner is
                // this form and nothing happens. If focus moves to another window, the dialog is
                // brought back to front.
                if (windowAndFocusWindowAreSame == false
                    && focusWindowParentIsWindow == false)
                {
                    BringToFront();
                }
            }
        }

        /// <summary>
        ///     Allows the form to be garbage collected.
        /// </summary>
        public override void DisposeManaged()
        {
            // With forceClose and allowClose both true, OnClosing skips the warning and
            // hibernation and cancels nothing, so form.Close really closes before Dispose.
            InvokeOnMainThread((Action)(() =>
            {
                base.DisposeManaged();
                allowClose = true;
                forceClose = true;
                form.Close();
                form.Dispose();
            }));
        }

        #region Private members and event handlers

        static WordDialogFormBrowserHost()
        {
            actionCriticalDialogShown = new Dictionary<string, bool>();
        }

        /// <summary>
        ///     Async windows are set to fixed size so make sure when we resize the form back to normal to set the border to size
        ///     able
        /// </summary>
        private void DelayLayoutComplete_Handler()
        {
            form.FormBorderStyle = FormBorderStyle.Sizable;
        }

        private void OnClosing(object o, FormClosingEventArgs e)
        {
            var officeModel = (OfficeModel)base.Model;
            // 3 is kept only if the metadata lookup throws RemotingException. Any other exception
            // propagates out of the handler.
            var forceCloseMaxAttempts = 3;
            try
            {
                forceCloseMaxAttempts = officeModel.MetadataManager.GetObject<int>(MetadataType.Setting,
                    "MaximumDialogForceCloseAttempts");
            }
            catch (System.Runtime.Remoting.RemotingException ex)
            {
                // If the metadata channel is gone, the dialog closes without any prompt.
                forceClose = true;
            }

            // delay form closed only if the close button is enabled
            if (forceClose == false
                && (closeButtonEnabled == false
                    || base.Critical
                    || this.scriptInvokerCloseCount >= forceCloseMaxAttempts))
            {
                // Example: with the maximum at 3, after three script-invoker attempts the fourth
                // close shows the warning. Because Show clears closeButtonEnabled, the warning
                // also applies while that flag is false.
                if (!actionCriticalDialogShown.ContainsKey(this.ActionName))
                {
                    actionCriticalDialogShown.Add(this.ActionName, false);
                }

                var listenerWriter = Logger.Writer;
                listenerWriter.WriteInfoMessage($"[ThreadID: {Thread.CurrentThread.ManagedThreadId}]" + this.ActionName + " CriticalDialogShown: "
                    + actionCriticalDialogShown[this.ActionName].ToString() + "with reason \"" + e.CloseReason.ToString() + "\"");
                // True means a warning for this action is already open, for example a second close
                // raised while the message box runs its loop, so that close is cancelled silently.
                if (actionCriticalDialogShown[this.ActionName])
                {
                    e.Cancel = true;
                    return;
                }

                var caption = officeModel.MetadataManager.GetObject<string>(MetadataType.Caption,
                    "WELRINIXFinancialCaption");

                // Critical dialogs use a different warning text from ordinary ones.
                var message = (base.Critical
                    ? officeModel.MetadataManager.GetObject<string>(MetadataType.Caption,
                        "CloseCriticalDialogWarningCaption")
                    : officeModel.MetadataManager.GetObject<string>(MetadataType.Caption,
                        "CloseDialogWarningCaption"));

                listenerWriter.WriteInfoMessage("Prompt user about closing \"" + this.ActionName + "\" with reason \""
                                                          + e.CloseReason.ToString() + "\"");

                // The flag is set only while the blocking message box is up and is reset after it,
                // so the same action can warn again later.
                actionCriticalDialogShown[this.ActionName] = true;
                var dialog = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                actionCriticalDialogShown[this.ActionName] = false;

                if (dialog == DialogResult.No)
                {
                    e.Cancel = true;
                    return;
                }

                // Yes sets forceClose and falls through. With HideOnClose false, the final branch
                // then cancels the native close and calls Close.
                forceClose = true;
            }

            // Hidden dialogs are kept alive and hibernated instead of closed; OnVisibleChanged
            // resumes them once they are visible again.
            if (this.HideOnClose && !forceClose)
            {
                // cant get the closing event to fire when minimizing unless the close button is disabled and we cancel here
                e.Cancel = true;
                // The native close is cancelled and the dialog is hidden and hibernated instead.
                // OnVisibleChanged calls OnResume when it is shown again.
                base.Visible = false;
                base.OnHibernate();
            }
            else
            {
                if (!allowClose)
                {
                    if (!forceClose && !ScriptErrorTriggered)
                    {
                        // The first plain close is cancelled so the script invoker can close
                        // first. The count and the timeout flag make later closes warn or close on
                        // a script error.
                        e.Cancel = true;

                        // try close keeping browser alive to see any exceptions based on thread state
                        scriptInvoker.Close();
                        scriptInvokerCloseCount++;
                        enableForceCloseOnTimeout = true;
                    }
                    else
                    {
                        // Forced or script-errored closes still cancel the native close and use
                        // Close, which hides the form and calls base.Close. Only the dispose path
                        // closes the form itself.
                        e.Cancel = true;
                        Close();
                    }
                }
            }
        }

        private void OnVisibleChanged(object o, EventArgs e)
        {
            // Only hosts that hibernate on close resume, and only when they become visible.
            if (form.Visible && this.HideOnClose)
            {
                base.OnResume();
            }
        }

        private void Form_ExtraGotFocus()
        {
            form.Focus();
        }

        private void FormGotFocus()
        {
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }

            ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());
            form.BringToFront();
        }

        private void CloseViewComplete_Handler()
        {
            form.Visible = false;
            base.Close();
        }

        /// <summary>
        /// Same steps as DisposeManaged, but run directly on the calling thread instead of through
        /// InvokeOnMainThread.
        /// </summary>
        private void DisposeManagedComplete()
        {
            base.DisposeManaged();
            allowClose = true;
            forceClose = true;
            form.Close();
            form.Dispose();
        }

        #endregion
    }
}
