using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WELRINIX.Clients.Office.Excel.Views
{
    /// <summary>
    /// Extends BrowserHost for use in Excel dialogs created using Windows Forms.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelBrowserHost))]
    public class ExcelDialogFormBrowserHost : ExcelBrowserHost, IExcelBrowserHost
    {
        #region IExcelBrowserHost Members
        /// <summary>
        /// Gets the Dialog Title.
        /// </summary>
        public override string Title
        {
            get
            {
                return form.Text;
            }
        }
        /// <summary>
        /// Gets the Dialog Hwnd.
        /// </summary>
        public override int Hwnd
        {
            get
            {
                return form.Handle.ToInt32();
            }
        }
        /// <summary>
        /// Gets a value indicating whether the dialog is visible.
        /// </summary>
        /// <returns>A System.Boolean value indicating the visible property of the dialog.</returns>
        protected override bool GetVisible()
        {
            return form.Visible;
        }
        /// <summary>
        /// Sets dialog visible or invisible.
        /// </summary>
        /// <param name="visible">A value indicating whether the dialog is visible.</param>
        protected override void SetVisible(bool visible)
        {
            base.SetVisible(visible);
            form.Visible = visible;
        }
        /// <summary>
        /// Gets or sets a value indicating whether the form is resizable.
        /// </summary>
        public override bool Resizable
        {
            get
            {
                return form.FormBorderStyle == FormBorderStyle.Sizable;
            }
            set
            {
                if (value == true)
                {
                    // Only enabling resizing is applied; setting false leaves the current border
                    // style unchanged.
                    InvokeOnMainThread(() => form.FormBorderStyle = FormBorderStyle.Sizable);
                }
            }
        }
        /// <summary>
        /// Gets or sets the form's top position.
        /// </summary>
        public override int Top
        {
            get
            {
                return form.Top;
            }
            set
            {
                InvokeOnMainThread(() => form.Top = value);
            }
        }
        /// <summary>
        /// Gets or sets the form's left position.
        /// </summary>
        public override int Left
        {
            get
            {
                return form.Left;
            }
            set
            {
                InvokeOnMainThread(() => form.Left = value);
            }
        }
        /// <summary>
        /// Gets or sets the form's height.
        /// </summary>
        public override int Height
        {
            get
            {
                return form.Height;
            }
            set
            {
                InvokeOnMainThread(() => form.Height = value);
            }
        }
        /// <summary>
        /// Gets or sets the form's width.
        /// </summary>
        public override int Width
        {
            get
            {
                return form.Width;
            }
            set
            {
                InvokeOnMainThread(() => form.Width = value);
            }
        }
        /// <summary>
        /// Gets or sets a value indicating if the form is topmost.
        /// </summary>
        public override bool TopMost
        {
            get
            {
                return form.TopMost;
            }
            set
            {
                InvokeOnMainThread(() => form.TopMost = value);
            }
        }
        /// <summary>
        /// Gets or sets the form's client size.
        /// </summary>
        public override Size ClientSize
        {
            get
            {
                return form.ClientSize;
            }
            set
            {
                InvokeOnMainThread(() => form.ClientSize = value);
            }
        }
        /// <summary>
        /// Gets or sets the form's opacity.
        /// </summary>
        public override double Opacity
        {
            get
            {
                return form.Opacity;
            }
            set
            {
                // Unlike the other setters, this one writes to the form directly on the calling
                // thread.
                form.Opacity = value;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating if the form should show in the taskbar.
        /// </summary>
        public override bool ShowInTaskbar
        {
            get
            {
                return form.ShowInTaskbar;
            }
            set
            {
                form.ShowInTaskbar = value;
            }
        }

        /// <summary>
        /// Gets or sets the form's FormBorderStyle.
        /// </summary>
        public override FormBorderStyle FormBorderStyle
        {
            get
            {
                return form.FormBorderStyle;
            }
            set
            {
                form.FormBorderStyle = value;
            }
        }

        /// <summary>
        /// Standard event handler triggered when a script error occurs.
        /// </summary>
        protected override void OnScriptErrorOccurred()
        {
            base.OnScriptErrorOccurred();
            if (enableForceCloseOnTimeout)
            {
                Close();
            }
        }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <param name="parent">Parent for the dialog.</param>
        /// <param name="allowBackground">False allows user to switch windows and bring the dialog to front.</param>
        public override void Show(object parent, bool allowBackground)
        {
            InvokeOnMainThread(() =>
            {
                // A form at (0, 0) is treated as never positioned, so it is centred on the parent;
                // otherwise its remembered position is kept.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    // Only this first branch and the Manual branch set StartPosition; the audit
                    // branch leaves positioning to ShowAuditDataWindow.
                    ViewUtilities.ShowCentered(form, (IWin32Window)parent, allowBackground);
                }
                else if (ExcelModel.SupportsMultipleAuditWindows && ActionName.IndexOf(auditData, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    ViewUtilities.ShowAuditDataWindow(form, (IWin32Window)parent, allowBackground);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    if (allowBackground)
                    {
                        form.Show();
                    }
                    else
                    {
                        form.Show((IWin32Window)parent);
                    }
                }

                // The extra focus handling is opt-in through a setting; a missing or non-boolean
                // setting reads as null and leaves it off.
                var bSuccess = ExcelModel.GetSetting("enableAllowBackgroundFix") as bool?;
                if (!allowBackground && bSuccess == true)
                {
                    // A new handler is added on every Show call, so repeated shows of the same
                    // form stack several handlers.
                    form.Activated += (o, e) =>
                    {
                        form.Focus();
                        form.BringToFront();
                    };
                }

                // The dialog's close button is enabled after the browser signals it is done loading the document.
                // This supports applications invoking calculations directly after showing dialogs.
                EnableCloseButton(false);
            });
        }

        /// <summary>
        /// Shows the dialog at a specified position.
        /// </summary>
        /// <param name="parentRect">The rectangle of the parent.</param>
        /// <param name="workingArea">The working area of the monitor.</param>
        public override void Show(Rectangle parentRect, Rectangle workingArea)
        {
            InvokeOnMainThread(() =>
            {
                // The DialogForm remembers it's position and should always be Manual unless it's a new form.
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

                // The dialog's close button is enabled after the browser signals it is done loading the document.
                // This supports applications invoking calculations directly after showing dialogs.
                EnableCloseButton(false);
            });
        }

        /// <summary>
        /// Sets the control parent.
        /// </summary>
        /// <param name="owner">The window handle to be the new owner.</param>
        public override void SetControlOwner(IntPtr owner)
        {
            InvokeOnMainThread(() => ViewUtilities.SetControlOwner(form, owner));
        }

        /// <summary>
        /// Shows the dialog as a modal dialog.
        /// </summary>
        /// <param name="parent">Parent for the dialog.</param>
        /// <returns>The <see cref="DialogResult"/></returns>
        public override DialogResult ShowDialog(object parent)
        {
            DialogResult dialogResult = DialogResult.None;
            // ShowDialog blocks until the form closes, so dialogResult holds the final result when
            // the delegate returns.
            InvokeOnMainThread(() =>
            {
                // See above, in Show().
                EnableCloseButton(false);
                IWin32Window win32Window = (IWin32Window)parent;
                // Both branches show the same way; only StartPosition differs, keeping a
                // remembered position for forms already placed.
                if (form.Top == 0 && form.Left == 0)
                {
                    form.StartPosition = FormStartPosition.CenterParent;
                    dialogResult = form.ShowDialog(win32Window);
                }
                else
                {
                    form.StartPosition = FormStartPosition.Manual;
                    dialogResult = form.ShowDialog(win32Window);
                }
            });

            return dialogResult;
        }

        /// <summary>
        /// Sets the dialog result.
        /// </summary>
        /// <param name="dialogResult">An integer cast from the DialogResult system enumeration.</param>
        public override void SetDialogResult(int dialogResult)
        {
            // The integer is cast without validation, so callers must pass a defined DialogResult
            // value.
            DialogResult result = (DialogResult)dialogResult;
            InvokeOnMainThread(() => form.DialogResult = result);
        }

        /// <summary>
        /// Sets the focus on this dialog.
        /// </summary>
        public override void SetFocus()
        {
            InvokeOnMainThread(() => form.Focus());
        }

        /// <summary>
        /// Enables the close button.
        /// </summary>
        /// <param name="enable">The enabled state.</param>
        public override void EnableCloseButton(bool enable)
        {
            // This only records the state; OnClosing reads it to decide whether to ask the user
            // before closing.
            closeButtonEnabled = enable;
        }

        /// <summary>
        /// Brings the dialog to the front of the workbook.
        /// </summary>
        public override void BringToFront()
        {
            InvokeOnMainThread(() =>
            {
                // A minimized window must be restored first, or bringing it to the foreground
                // leaves it invisible.
                if (form.WindowState == FormWindowState.Minimized)
                {
                    form.WindowState = FormWindowState.Normal;
                }

                ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());
                form.BringToFront();
            });
        }

        /// <summary>
        /// Closes an instance of the <see cref="BrowserHost"/> Windows Forms control.
        /// </summary>
        public override void Close()
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage("BrowserHost Close", new object[] { });

            InvokeOnMainThread(() =>
            {
                // The form is hidden first so it disappears at once, even if the base close is
                // deferred or cancelled.
                form.Visible = false;
                base.Close(allowClose);
            });
        }

        /// <summary>
        /// Subclass this to provide window focus.
        /// </summary>
        /// <param name="sender">A FormFocusListener.</param>
        /// <param name="e">WindowFocusEventArgs that contains the event data.</param>
        protected override void OnWindowFocus(object sender, WindowFocusEventArgs e)
        {
            // Focus is pulled back only for modal dialogs; modeless ones let the user switch
            // windows freely.
            if (form.Modal)
            {
                IntPtr ourAncestorHandle = form.Handle;
                // The root owner of the window gaining focus tells whether focus stays within this
                // dialog's own window chain.
                IntPtr gainingAncestorHandle = ViewUtilities.GetAncestor(e.GainingFocusHandle, ViewUtilities.GAFlags.GA_ROOTOWNER);

                // If does not equal the owner or a dialog form, return focus to the owner
                if (!ourAncestorHandle.Equals(e.GainingFocusHandle) && !ourAncestorHandle.Equals(gainingAncestorHandle))
                {
                    BringToFront();
                }
            }
        }

        /// <summary>
        /// Sets LoadComplete.
        /// </summary>
        public override void SetLoadComplete()
        {
            base.SetLoadComplete();
        }

        /// <summary>
        /// This will release managed resources and close the dialog.
        /// </summary>
        public override void DisposeManaged()
        {
            InvokeOnMainThread(() =>
            {
                // Release references to other objects
                base.DisposeManaged();
                // Release references to our objects
                allowClose = true;
                // Both flags are set before form.Close so OnClosing neither prompts nor cancels,
                // and the form really closes before disposal.
                forceClose = true;
                form.Close();
                form.Dispose();
            });
        }

        #endregion

        #region Private Members

        static ExcelDialogFormBrowserHost()
        {
            // Dialog form id for audit data changes made from the Header Dialog and MISettings Dialog.
            // This naming convention needed for Audit Windows.
            auditData = "auditData";
            miAuditData = "miAuditData";
            // Shared by all instances, so the close prompt state is tracked per action name across
            // every dialog.
            actionCriticalDialogShown = new Dictionary<string, bool>();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Makes the form sizable when a resize begins.
        /// </summary>
        private void OnResizeBegin()
        {
            form.FormBorderStyle = FormBorderStyle.Sizable;
        }

        /// <summary>
        /// Subclass this to override the forms closing behavior.  It may be overridden to provide action before or after this on the main thread.
        /// </summary>
        /// <param name="o">The message originator.</param>
        /// <param name="e">The event parameters associated with the message.</param>
        private void OnClosing(object o, FormClosingEventArgs e)
        {
            OfficeModel model = (OfficeModel)this.Model;
            // Three retries is the default when the option cannot be read.
            int maximumDialogForceCloseAttempts = 3;
            try
            {
                // App can override default value 3 in configuration file
                maximumDialogForceCloseAttempts = model.MetadataManager.GetObject<int>(MetadataType.Options, "MaximumDialogForceCloseAttempts");
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                // If the metadata service is unreachable, the close is forced, because prompting
                // also needs metadata captions.
                forceClose = true;
            }

            if (forceClose == false)
            {
                // There may be logic associated with handling the various hide on close conditions
                if (HideOnClose)
                {
                    // Hide-on-close dialogs are kept alive and hibernated instead of being closed.
                    e.Cancel = true;
                    this.Visible = false;
                    this.OnHibernate();
                    return;
                }

                // Ask user about closing only once per action
                if (closeButtonEnabled == false || Critical == true || scriptInvokerCloseCount >= maximumDialogForceCloseAttempts)
                {
                    string caption = model.MetadataManager.GetObject<string>(MetadataType.Caption, "WELRINIXFinancialCaption");
                    string message = Critical == true ? model.MetadataManager.GetObject<string>(MetadataType.Caption, "CloseCriticalDialogWarningCaption")
                                                       : model.MetadataManager.GetObject<string>(MetadataType.Caption, "CloseDialogWarningCaption");

                    //Excluding audit from this check as this is now a non-modal dialog & prompt if changes exist on audit would interfere all other actions. Some sites have noticed low productivity as a result of these prompts via this logic. DE 13887 / DE 14268
                    if (!ActionName.StartsWith(auditData) && !ActionName.StartsWith(miAuditData))
                    {
                        // There can be more than one action for a dialog (e.g. MainHeaderDialog and TabbedHeaderDialog) so make sure each action is added to the dictionary so dialog is only shown once for that action
                        if (!actionCriticalDialogShown.ContainsKey(ActionName))
                        {
                            actionCriticalDialogShown.Add(ActionName, false);
                        }

                        Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage("[ThreadID: " + Thread.CurrentThread.ManagedThreadId.ToString() + "]" + this.ActionName + " CriticalDialogShown: " + actionCriticalDialogShown[this.ActionName].ToString() + "with reason \"" + e.CloseReason + "\"", new object[] { });
                        // Don't prompt if already prompted user
                        if (actionCriticalDialogShown[ActionName] == true)
                        {
                            // Returning without cancelling lets this close go ahead while a prompt
                            // is already open, such as a re-entrant close during MessageBox.Show.
                            return;
                        }

                        Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage("Prompt user about closing \"" + this.ActionName + "\" with reason \"" + e.CloseReason + "\"", new object[] { });
                        // Set prompted flag and prompt user for the action once per application session
                        actionCriticalDialogShown[ActionName] = true;
                        DialogResult result = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                        // Reset after the answer so a later close of the same action can prompt
                        // again.
                        actionCriticalDialogShown[ActionName] = false;
                        if (result == DialogResult.No)
                        {
                            e.Cancel = true;
                            return;
                        }

                        // After the user agrees, the close is forced so no later script retry
                        // cancels it.
                        forceClose = true;
                    }
                    else
                    {
                        forceClose = true;
                    }
                }
            }

            if (allowClose == false)
            {
                // Without a forced close or script error, the close is deferred to the script
                // invoker, which may still be running a script.
                if (forceClose == false && ScriptErrorTriggered == false)
                {
                    // cancel close because the script invoker may still be invoking the script
                    e.Cancel = true;

                    // schedule close attempt using script invoker
                    scriptInvoker.Close();

                    // Track the number of retries
                    scriptInvokerCloseCount++;

                    // Set the flag to enable force close after the next script invoker script error is triggered
                    enableForceCloseOnTimeout = true;
                }
                else
                {
                    // Cancel so that we can close in the next thread.
                    e.Cancel = true;
                    // Close re-enters through InvokeOnMainThread and calls the base close outside
                    // this event.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Subclass this to provide actions associated with a visibility change.  It may be overridden to provide action before or after this on the main thread.
        /// </summary>
        /// <param name="o">The message originator.</param>
        /// <param name="e">The event parameters associated with the message.</param>
        private void OnVisibleChanged(object o, EventArgs e)
        {
            Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage("VisibleChanged: {0}", new object[] { form.Visible });
            // Only hide-on-close dialogs resume when shown again, matching the hibernate step in
            // OnClosing.
            if (form.Visible == true && HideOnClose)
            {
                this.OnResume();
            }
        }

        /// <summary>
        /// Subclass this to provide actions associated with a Shown change.  It may be overridden to provide action before or after this on the main thread.
        /// </summary>
        private void OnShownForm()
        {
            form.Focus();
        }
        #endregion
    }
}
