using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;

namespace WELRINIX.Clients.Office.Excel.Views
{
    /// <summary>
    /// Provides methods and properties for interacting with a dialog form within a dialog site in Office.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Excel.Views.ExcelBrowserHost" />
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelBrowserHost))]
    public class ExcelDialogFormBrowserHost : ExcelBrowserHost, IExcelBrowserHost
    {
        /// <summary>
        /// Gets the browser host title.
        /// </summary>
        /// <value>The title.</value>
        public override string Title
        {
            get { return this.form.Text; }
        }

        /// <summary>
        /// Gets the HWND.
        /// </summary>
        /// <value>The HWND.</value>
        public override int Hwnd
        {
            get { return this.form.Handle.ToInt32(); }
        }

        /// <summary>
        /// Gets the visible state.
        /// </summary>
        /// <returns><c>true</c> if the browser host is visible, otherwise <c>false</c></returns>
        protected override bool GetVisible()
        {
            return this.form.Visible;
        }

        /// <summary>
        /// Sets the visible state.
        /// </summary>
        /// <param name="visible"><c>true</c> to set the browser host visible, otherwise <c>false</c></param>
        protected override void SetVisible(bool visible)
        {
            base.SetVisible(visible);
            this.form.Visible = visible;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the browser host is user resizable.
        /// </summary>
        /// <value><c>true</c> if the browser host is user resizable; otherwise, <c>false</c>.</value>
        public override bool Resizable
        {
            get { return this.form.FormBorderStyle == FormBorderStyle.Sizable; }

            set
            {
                // Only enabling is applied; setting false leaves the current border style in
                // place.
                if (value)
                    this.InvokeOnMainThread(() => { this.form.FormBorderStyle = FormBorderStyle.Sizable; });
            }
        }

        /// <summary>
        /// Gets or sets the browser host top.
        /// </summary>
        /// <value>The top.</value>
        public override int Top
        {
            get { return this.form.Top; }

            set { this.InvokeOnMainThread(() => { this.form.Top = value; }); }
        }

        /// <summary>
        /// Gets or sets the browser host left.
        /// </summary>
        /// <value>The left.</value>
        public override int Left
        {
            get { return this.form.Left; }

            set { this.InvokeOnMainThread(() => { this.form.Left = value; }); }
        }

        /// <summary>
        /// Gets or sets the browser host height.
        /// </summary>
        /// <value>The height.</value>
        public override int Height
        {
            get { return this.form.Height; }

            set { this.InvokeOnMainThread(() => { this.form.Height = value; }); }
        }

        /// <summary>
        /// Gets or sets the browser host width.
        /// </summary>
        /// <value>The width.</value>
        public override int Width
        {
            get { return this.form.Width; }

            set { this.InvokeOnMainThread(() => { this.form.Width = value; }); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the browser host [top most].
        /// </summary>
        /// <value><c>true</c> if [top most]; otherwise, <c>false</c>.</value>
        public override bool TopMost
        {
            get { return this.form.TopMost; }

            set { this.InvokeOnMainThread(() => { this.form.TopMost = value; }); }
        }

        /// <summary>
        /// Gets or sets the size of the browser host client.
        /// </summary>
        /// <value>The size of the client.</value>
        public override Size ClientSize
        {
            get { return this.form.ClientSize; }

            set
            {
                this.InvokeOnMainThread(() =>
                {
                    this.form.ClientSize = value;
                });
            }
        }


        /// <summary>
        /// On script error occurred.
        /// </summary>
        protected override void OnScriptErrorOccurred()
        {
            base.OnScriptErrorOccurred();

            // Set by Form_FormClosing after the script was asked to close; a script error then
            // closes the dialog without waiting further.
            if (this.enableForceCloseOnTimeout)
                this.Close();
        }

        /// <summary>
        /// Shows the specified browser host.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="allowBackground">if set to <c>true</c> [allow background].</param>
        public override void Show(Object parent, bool allowBackground)
        {
            this.InvokeOnMainThread(() =>
            {
                IWin32Window owner = (IWin32Window)parent;
                // A form at 0,0 is treated as never positioned and is centred on its owner; any
                // other position is kept as set.
                if (this.form.Top == 0 && this.form.Left == 0)
                {
                    this.form.StartPosition = FormStartPosition.CenterParent;
                    this.form.ShowCentered(owner, allowBackground);
                }
                else
                {
                    this.form.StartPosition = FormStartPosition.Manual;
                    if (allowBackground)
                        this.form.Show();
                    else
                        this.form.Show(owner);
                }

                // The setting is read as a nullable bool, so a missing or non-bool value counts as
                // false.
                if (!allowBackground && (this.ExcelModel.GetSetting("enableAllowBackgroundFix") as bool?).GetValueOrDefault())
                {
                    // Toggling TopMost on and off forces the form above other windows on each
                    // activation without leaving it permanently topmost.
                    this.form.Activated += (object o, EventArgs e) =>
                    {
                        this.form.TopMost = true;
                        this.form.Focus();
                        this.form.BringToFront();
                        this.form.TopMost = false;
                    };
                }

                // The close button is disabled after every show, so X clicks go through the
                // force-close warning in Form_FormClosing.
                this.EnableCloseButton(false);

            });
        }

        /// <summary>
        /// Shows the specified browser host.
        /// </summary>
        /// <param name="parentRect">The parent rect.</param>
        /// <param name="workingArea">The working area.</param>
        public override void Show(Rectangle parentRect, Rectangle workingArea)
        {
            this.InvokeOnMainThread(() =>
            {
                if (this.form.Top == 0 && this.form.Left == 0)
                {
                    this.form.StartPosition = FormStartPosition.CenterParent;
                    this.form.ShowCentered(parentRect, workingArea);
                }
                else
                {
                    this.form.StartPosition = FormStartPosition.Manual;
                    this.form.Show();
                }
                this.EnableCloseButton(false);
            });
        }


        /// <summary>
        /// Sets the control owner.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public override void SetControlOwner(IntPtr owner)
        {
            this.InvokeOnMainThread(() =>
            {
                this.form.SetControlOwner(owner);
            });
        }

        /// <summary>
        /// Shows the specified browser host as a modal dialog with the specified owner.
        /// </summary>
        /// <param name="parent">The owner.</param>
        /// <returns>DialogResult.</returns>
        public override DialogResult ShowDialog(Object parent)
        {
            DialogResult dialogResult = DialogResult.None;

            this.InvokeOnMainThread(() =>
            {
                // Disabled before ShowDialog because ShowDialog blocks until the dialog closes.
                this.EnableCloseButton(false);
                IWin32Window owner = (IWin32Window)parent;
                if (this.form.Top == 0 && this.form.Left == 0)
                {
                    this.form.StartPosition = FormStartPosition.CenterParent;
                    dialogResult = this.form.ShowDialog(owner);
                }
                else
                {
                    this.form.StartPosition = FormStartPosition.Manual;
                    dialogResult = this.form.ShowDialog(owner);
                }
            });

            // Set inside the delegate; this relies on InvokeOnMainThread running it before
            // returning.
            return dialogResult;
        }


        /// <summary>
        /// Sets the dialog result.
        /// </summary>
        /// <param name="dialogResult">The dialog result.</param>
        public override void SetDialogResult(int dialogResult)
        {
            // The int is cast directly, so values outside the DialogResult enum pass through
            // unchecked.
            var result = (DialogResult)dialogResult;
            this.InvokeOnMainThread(() =>
            {
                this.form.DialogResult = result;
            });
        }

        /// <summary>
        /// Sets the focus.
        /// </summary>
        public override void SetFocus()
        {
            this.InvokeOnMainThread(() => { this.form.Focus(); });
        }

        /// <summary>
        /// Enables the close button.
        /// </summary>
        /// <param name="enable">if set to <c>true</c> [enable].</param>
        public override void EnableCloseButton(bool enable)
        {
            this.closeButtonEnabled = enable;
        }

        /// <summary>
        /// Brings the browser host to the front of the Z-order.
        /// </summary>
        public override void BringToFront()
        {
            this.InvokeOnMainThread(() =>
            {
                if (this.form.WindowState == FormWindowState.Minimized)
                    this.form.WindowState = FormWindowState.Normal;

                // SetForegroundWindow is called on the handle before BringToFront, which only
                // reorders within the application.
                this.form.Handle.ToInt32().SetForegroundWindow();
                this.form.BringToFront();
            });
        }

        /// <summary>
        /// Closes the browser host.
        /// </summary>
        public override void Close()
        {
            Logger.Writer.WriteInfoMessage("BrowserHost Close");

            this.InvokeOnMainThread(() =>
            {
                // Hidden first so the user sees it go even if base.Close is held back by
                // allowClose being false.
                this.form.Visible = false;
                base.Close(this.allowClose);
            });
        }

        /// <summary>
        /// Called when the browser host receives focus.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WindowFocusEventArgs"/> instance containing the event data.</param>
        protected override void OnWindowFocus(Object sender, WindowFocusEventArgs e)
        {
            if (this.form.Modal)
            {
                IntPtr focusedHandle = this.form.Handle;
                // The root owner lets focus moving into the dialog's own owned windows count as
                // staying inside the dialog.
                IntPtr parentHandle = e.GainingFocusHandle.GetAncestor(ViewUtilities.GAFlags.GA_ROOTOWNER);

                // Focus moving anywhere outside a modal dialog and its owned windows pulls the
                // dialog back in front.
                if (!focusedHandle.Equals(e.GainingFocusHandle) &&
                    !focusedHandle.Equals(parentHandle))
                {
                    this.BringToFront();
                }
            }
        }

        /// <summary>
        /// Disposes managed resources.
        /// </summary>
        public override void DisposeManaged()
        {
            this.InvokeOnMainThread(() =>
            {
                base.DisposeManaged();

                // Both flags are set before form.Close so Form_FormClosing skips the prompt, hide
                // and script steps and lets the form close.
                this.allowClose = true;
                this.forceClose = true;
                this.form.Close();
                this.form.Dispose();
            });
        }

        #region Events handlers

        /// <summary>
        /// Fires when Form being closed event occurred.
        /// Can prevent closing if allowClose property is <c>false</c>
        /// </summary>
        /// <param name="o">The sender.</param>
        /// <param name="e">The <see cref="FormClosingEventArgs"/> instance containing the event data.</param>
        private void Form_FormClosing(Object o, FormClosingEventArgs e)
        {
            var model = (Common.Models.OfficeModel)base.Model;
            // The default of 3 is used when the metadata lookup fails; a RemotingException also
            // forces the close, since the model is unreachable.
            int forceCloseAttempts = 3;
            try
            {
                forceCloseAttempts = model.MetadataManager.GetObject<int>(Common.Models.Metadata.MetadataType.App, "MaximumDialogForceCloseAttempts");
            }
            catch (RemotingException) { this.forceClose = true; }

            if (!this.forceClose)
            {
                // If the user is forcing the close (X button clicked, Not host.close), and the close button is not enabled then 
                //  force the close
                if (!this.closeButtonEnabled || base.Critical ||
                    this.scriptInvokerCloseCount >= forceCloseAttempts)
                {
                    string formCaption = model.MetadataManager.GetObject<string>(Common.Models.Metadata.MetadataType.Resource, "WELRINIXFinancialCaption");
                    // Answering No cancels the close and keeps the dialog open; any other answer
                    // goes on to close it anyway.
                    if (MessageBox.Show(base.Critical ?
                        model.MetadataManager.GetObject
                        <string>(Common.Models.Metadata.MetadataType.Resource, "CloseCriticalDialogWarningCaption") :
                        model.MetadataManager.GetObject
                        <string>(Common.Models.Metadata.MetadataType.Resource, "CloseDialogWarningCaption"), formCaption,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Close anyway
                    this.forceClose = true;
                }
            }

            // Hide-on-close dialogs are hidden and hibernated instead of closed unless a force
            // close is in progress.
            if (this.HideOnClose && !this.forceClose)
            {
                e.Cancel = true;
                base.Visible = false;
                base.OnHibernate();
                return;
            }

            // We will cancel the first close attempt and try to prompt the web script
            // Note the form cannot be closed while the script is running
            if (!this.allowClose)
            {
                if (!this.forceClose &&
                    !base.ScriptErrorTriggered)
                {
                    e.Cancel = true;
                    this.scriptInvoker.Close();
                    // Each attempt is counted so that once the count reaches forceCloseAttempts
                    // the next X click shows the warning.
                    this.scriptInvokerCloseCount++;
                    this.enableForceCloseOnTimeout = true;
                    return;
                }
                else
                {
                    e.Cancel = true;
                    // Force-close or script-error path: the Windows close is cancelled and the
                    // host's own Close is used instead.
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Occurs when [form visible changed].
        /// </summary>
        /// <param name="o">The o.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Form_VisibleChanged(Object o, EventArgs e)
        {
            Logger.Writer.WriteInfoMessage("VisibleChanged: {0}", this.form.Visible);
            // Showing a hide-on-close dialog again resumes what OnHibernate paused.
            if (this.form.Visible && this.HideOnClose)
                base.OnResume();
        }

        #endregion
    }
}
