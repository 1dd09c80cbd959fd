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
    public partial class ExcelDialogFormBrowserHost : ExcelBrowserHost, IExcelBrowserHost
    {
        #region IExcelBrowserHost Members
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
        /// Sets the control parent.
        /// </summary>
        /// <param name="owner">The window handle to be the new owner.</param>
        public override void SetControlOwner(IntPtr owner)
        {
            InvokeOnMainThread(() => ViewUtilities.SetControlOwner(form, owner));
        }

        /// <summary>
        /// Sets LoadComplete.
        /// </summary>
        public override void SetLoadComplete()
        {
            base.SetLoadComplete();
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
                            // A close while a prompt is already open, such as a re-entrant close
                            // during MessageBox.Show, is cancelled and left to that prompt.
                            e.Cancel = true;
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
