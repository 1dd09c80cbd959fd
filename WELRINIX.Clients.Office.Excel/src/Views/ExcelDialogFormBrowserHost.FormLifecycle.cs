/*
 * Hosts a browser-based dialog in a Windows Forms window for Excel and decides what happens when
 * that window is asked to close. Setters and show calls run through InvokeOnMainThread, while
 * getters read the form directly. A close request may first prompt the user, may then hide the
 * form for later reuse, and is otherwise cancelled and passed to the page script as a close
 * request. The window really closes only after DisposeManaged sets allowClose and forceClose.
 * Every show also turns closeButtonEnabled off, so user closes go through the warning prompt until
 * EnableCloseButton(true) is called.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Excel.Models;

namespace WELRINIX.Clients.Office.Excel.Views
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelBrowserHost))]
    public partial class ExcelDialogFormBrowserHost : ExcelBrowserHost, IExcelBrowserHost
    {
        private readonly BrowserForm form;

        private static readonly string auditData;
        private static readonly string miAuditData;
        private static readonly System.Collections.Generic.Dictionary<string, bool> actionCriticalDialogShown;

        /// <summary>
        /// Set only by DisposeManaged; while it is false the FormClosing handler cancels every
        /// close and then prompts, hides, asks the script, or calls Close instead.
        /// </summary>
        private bool allowClose;
        /// <summary>
        /// Turned on once a close request has been sent to the script, so a later script error
        /// closes the host directly in OnScriptErrorOccurred.
        /// </summary>
        private bool enableForceCloseOnTimeout = false;
        /// <summary>
        /// Once true, the warning prompt and the hide-on-close path are skipped; it is set by a
        /// confirmed prompt, by a RemotingException while reading settings, or by DisposeManaged.
        /// </summary>
        private bool forceClose;
        /// <summary>
        /// Counts close requests passed to the script; reaching the configured maximum makes the
        /// next close show the warning prompt.
        /// </summary>
        private int scriptInvokerCloseCount;
        private bool closeButtonEnabled = true;

        public ExcelDialogFormBrowserHost(string id, string actionName, ExcelModel excelModel,
                                          HostModel hostModel, FocusMessageHook focusMessageHook, BrowserForm form)
            : base(id, actionName, form.Browser, excelModel, hostModel, focusMessageHook)
        {
            this.form = form;
            this.form.FormClosing += (o, e) =>
            {
                var model = (OfficeModel)Model;
                // Default used if the setting lookup throws. With 3 and the close button enabled,
                // three close attempts are sent to the script (count 0, 1, 2), and the fourth
                // finds count 3 and shows the prompt.
                var maximumAttempts = 3;
                try
                {
                    maximumAttempts =
                        model.MetadataManager.GetObject<int>(MetadataType.Settings, "MaximumDialogForceCloseAttempts");
                }
                catch (RemotingException)
                {
                    // The prompt text also comes from the metadata manager, so when it cannot be
                    // reached remotely the prompt is skipped and the close is forced.
                    forceClose = true;
                }

                if (!forceClose)
                {
                    // Prompt when the page has not enabled closing, the dialog is critical, or the
                    // script has already been asked to close too many times.
                    if (!closeButtonEnabled || Critical || scriptInvokerCloseCount >= maximumAttempts)
                    {
                        var caption = model.MetadataManager.GetObject<string>(MetadataType.Literal,
                                                                              "WELRINIXFinancialCaption");
                        var message = Critical
                                          ? model.MetadataManager.GetObject<string>(MetadataType.Literal,
                                                                          "CloseCriticalDialogWarningCaption")
                                          : model.MetadataManager.GetObject<string>(MetadataType.Literal,
                                                                          "CloseDialogWarningCaption");

                        var result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo,
                                                     MessageBoxIcon.Warning);

                        // No keeps the window open and leaves the count unchanged; Yes forces the
                        // close, so hibernation is skipped and the host's own Close runs.
                        if (result == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }
                        forceClose = true;
                    }
                }

                // A reusable dialog is hidden and hibernated instead of closed; the VisibleChanged
                // handler resumes it when it is shown again.
                if (HideOnClose && !forceClose)
                {
                    e.Cancel = true;
                    Visible = false;
                    OnHibernate();
                    return;
                }

                if (!allowClose)
                {
                    // Cancel the native close and let the page script handle it; if the script
                    // then reports an error, OnScriptErrorOccurred closes the host.
                    if (!forceClose && !ScriptErrorTriggered)
                    {
                        e.Cancel = true;
                        scriptInvoker.Close();
                        scriptInvokerCloseCount++;
                        enableForceCloseOnTimeout = true;
                    }
                    else
                    {
                        // After a forced close or a script error, the host's Close hides the form
                        // and runs the base close logic instead of the native close.
                        e.Cancel = true;
                        Close();
                    }
                }
            };

            this.form.VisibleChanged += (o, e) =>
            {
                Logger.Writer.WriteInfoMessage("VisibleChanged: {0}", this.form.Visible);
                // Resume only dialogs that hibernate on close, pairing with OnHibernate in the
                // FormClosing handler.
                if (this.form.Visible && HideOnClose)
                {
                    OnResume();
                }
            };
        }

        public override string Title => form.Text;

        public override HostPosition Position { get; set; }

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
            // Only true is applied; setting false leaves the current border style unchanged.
            set
            {
                if (value)
                {
                    InvokeOnMainThread(() =>
                    {
                        form.FormBorderStyle = FormBorderStyle.Sizable;
                    });
                }
            }
        }

        public override bool HideOnClose { get; set; } = false;

        public override int Top
        {
            get => form.Top;
            set { InvokeOnMainThread(() => form.Top = value); }
        }

        public override int Left
        {
            get => form.Left;
            set { InvokeOnMainThread(() => form.Left = value); }
        }

        public override int Height
        {
            get => form.Height;
            set { InvokeOnMainThread(() => form.Height = value); }
        }

        public override int Width
        {
            get => form.Width;
            set { InvokeOnMainThread(() => form.Width = value); }
        }

        public override Size ClientSize
        {
            get => form.ClientSize;
            set { InvokeOnMainThread(() => form.ClientSize = value); }
        }

        protected override void OnScriptErrorOccurred()
        {
            base.OnScriptErrorOccurred();

            if (enableForceCloseOnTimeout)
            {
                Close();
            }
        }

        public override void Show(object parent, bool allowBackground)
        {
            InvokeOnMainThread(() =>
            {
                var p = (IWin32Window)parent;
                // A form at 0,0 is treated as never positioned and is centred on the parent; any
                // other position is kept by using manual placement.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowCentered(p, allowBackground);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    // With allowBackground the form is shown without an owner, so it does not stay
                    // above the parent window.
                    if (allowBackground)
                    {
                        form.Show();
                    }
                    else
                    {
                        form.Show(p);
                    }
                }
                // Disables unprompted user closing after every show; see the FormClosing handler.
                EnableCloseButton(false);
            });
        }


        public override void Show(Rectangle parentRect, Rectangle workingArea)
        {
            InvokeOnMainThread(() =>
            {
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ShowCentered(parentRect, workingArea);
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
            var dialogResult = DialogResult.None;
            // The result is written from inside the delegate into the captured local that is
            // returned.
            InvokeOnMainThread(() =>
            {
                EnableCloseButton(false);
                var p = (IWin32Window) parent;
                // Both branches show modally with the same owner; they differ only in
                // StartPosition.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    dialogResult = form.ShowDialog(p);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    dialogResult = form.ShowDialog(p);
                }
            });

            return dialogResult;
        }


        public override void SetDialogResult(int dialogResult)
        {
            // The integer is cast directly, so it must match a DialogResult value, such as 1 for
            // OK.
            var result = (DialogResult)dialogResult;
            InvokeOnMainThread(() => form.DialogResult = result);
        }

        public override void SetFocus()
        {
            InvokeOnMainThread(() => form.Focus());
        }

        public override void EnableCloseButton(bool enable)
        {
            // Only records the flag; the form's close box is unchanged, but the FormClosing
            // handler reads it to decide whether to prompt.
            closeButtonEnabled = enable;
        }


        public override void BringToFront()
        {
            InvokeOnMainThread(() =>
            {
                // A minimized window is restored first so it can actually come to the foreground.
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }
                ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());
                form.BringToFront();
            });
        }

        public override void Close()
        {
            Logger.Writer.WriteInfoMessage("BrowserHost Close");
            InvokeOnMainThread(() =>
            {
                form.Visible = false;
                CloseInternal();
            });
        }


        protected override void OnWindowFocus(object sender, WindowFocusEventArgs e)
        {
            // Only a modal dialog reclaims focus: if focus moves to a window that is neither this
            // form nor rooted under it as owner, this form is brought back to front.
            if (form.Modal)
            {
                var nativeHwnd = form.Handle;
                var parentWindow = ViewUtilities.GetAncestor(e.GainingFocusHandle, ViewUtilities.GAFlags.GA_ROOTOWNER);
                if (!nativeHwnd.Equals(e.GainingFocusHandle) && !nativeHwnd.Equals(parentWindow))
                {
                    BringToFront();
                }
            }
        }

        public override void DisposeManaged()
        {
            InvokeOnMainThread(() =>
            {
                DisposeManagedInternal();
                // Both flags are set before form.Close so the FormClosing handler neither prompts,
                // hides nor cancels, letting the window close and then be disposed.
                allowClose = true;
                forceClose = true;
                form.Close();
                form.Dispose();
            });
        }

        private void ShowBorder()
        {
            form.FormBorderStyle = FormBorderStyle.Sizable;
        }

        private void CloseInternal()
        {
            // Reaches the base Close from inside the main-thread delegate in Close.
            base.Close();
        }

        private void DisposeManagedInternal()
        {
            base.DisposeManaged();
        }
    }
}
