using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Views;
using System.Drawing;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.Threading;
using System.Collections.Generic;
using WELRINIX.Clients.Office.Common;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
	/// <summary>
	/// Represents interaction with the surface of browser control which will display HTML Form content within a DialogForm
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IPowerPointBrowserHost))]
	public partial class PowerPointDialogFormBrowserHost : PowerPointBrowserHost, IPowerPointBrowserHost
	{
		/// <summary>
		/// Tracks, per action, whether a close warning dialog is currently shown
		/// </summary>
		private static readonly Dictionary<string, bool> actionCriticalDialogShown = new Dictionary<string, bool>();

		private readonly BrowserForm form;
		private bool closeButtonEnabled = true;
		private bool allowClose;
		private bool enableForceCloseOnTimeout;
		private bool forceClose;
		private int scriptInvokerCloseCount;

		public PowerPointDialogFormBrowserHost(string id, string actionName, PowerPointModel powerPointModel, HostModel hostModel, FocusMessageHook focusMessageHook, BrowserForm form)
			: base(id, actionName, form.Browser, powerPointModel, hostModel, focusMessageHook)
		{
			this.form = form;
			this.form.FormClosing += FormClosing;
			this.form.VisibleChanged += ResumeFormShownInternal;
		}

		public override Common.Models.Actions.HostPosition Position { get; set; }

		public override bool HideOnClose { get; set; }

		/// <summary>
		/// Gets the title associated with this dialog form
		/// </summary>
		public override string Title { get { return form.Text; } }
		/// <summary>
		/// Gets the window handle associated with this dialog form
		/// </summary>
		public override int Hwnd { get { return form.Handle.ToInt32(); } }

		/// <summary>
		/// Gets a value indicating whether this dialog form is visible
		/// </summary>
		protected override bool GetVisible() => form.Visible;

		/// <summary>
		/// Sets the value indicating whether this dialog form is visible
		/// </summary>
		/// <param name="visible"><c>true</c> to set the dialog form visible; <c>false</c> to hide it</param>
		protected override void SetVisible(bool visible)
		{
			// important to set this flag because this can only be set
			// before the form is visible
			base.SetVisible(visible);

			// The base call comes first because the flag it sets can only be set before the form
			// becomes visible.
			form.Visible = visible;
		}

        /// <summary>
        /// Gets a value indicating whether this dialog form may be resized
        /// </summary>
        public override bool Resizable
		{
			get { return form.FormBorderStyle == FormBorderStyle.Sizable; }
			set 
            { 
                // Only turning resizing on is applied; a false value leaves the current border
                // style unchanged.
                if (value) 
                    InvokeOnMainThread(() => { form.FormBorderStyle = FormBorderStyle.Sizable; }); 
            }
		}

		/// <summary>
		/// Gets or sets the top of this dialog form
		/// </summary>
		public override int Top
		{
			get { return form.Top; }
			set { InvokeOnMainThread(() => { form.Top = value; }); }
		}

		/// <summary>
		/// Gets or sets the left of this dialog form
		/// </summary>
		public override int Left
		{
			get { return form.Left; }
			set { InvokeOnMainThread(() => { form.Left = value; }); }
		}

		/// <summary>
		/// Gets or sets the height of this dialog form
		/// </summary>
		public override int Height
		{
			get { return form.Height; }
			set { InvokeOnMainThread(() => { form.Height = value; }); }
		}

		/// <summary>
		/// Gets or sets the width of this dialog form
		/// </summary>
		public override int Width
		{
			get { return form.Width; }
			set { InvokeOnMainThread(() => { form.Width = value; }); }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this dialog form is topmost
		/// </summary>
		public override bool TopMost
		{
			get { return form.TopMost; }
			set { InvokeOnMainThread(() => { form.TopMost = value; }); }
		}

		/// <summary>
		/// Gets or sets the client size of this dialog form
		/// </summary>
		public override Size ClientSize
		{
			get { return form.ClientSize; }
			set { InvokeOnMainThread(() => { form.ClientSize = value; }); }
		}

		/// <summary>
		/// Gets or sets the opacity of this dialog form
		/// </summary>
		public override double Opacity
		{
			get { return form.Opacity; }
			// Unlike the position and size setters, this writes the form directly without
			// marshalling to the main thread, so callers must already be on it.
			set { form.Opacity = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this dialog form will show in the task bar
		/// </summary>
		public override bool ShowInTaskbar
		{
			get { return form.ShowInTaskbar; }
			set { form.ShowInTaskbar = value; }
		}

		/// <summary>
		/// Gets or sets the type of border this dialog form displays
		/// </summary>
		public override FormBorderStyle FormBorderStyle
		{
			get { return form.FormBorderStyle; }
			set { form.FormBorderStyle = value; }
		}

		/// <summary>
		/// Called after a CSInterop ScriptError has been thrown from async Javascript
		/// Overrides base implementation to force dialog to close if forceCloseOnTimeout is <c>true</c>
		/// </summary>
		protected override void OnScriptErrorOccurred()
		{
			base.OnScriptErrorOccurred();

			// if close is enabled
			if (enableForceCloseOnTimeout)
				// force close
				Close();
		}
		
		/// <summary>
		/// Shows this dialog form non-modally
		/// </summary>
		/// <param name="parent">The window object which will own this form</param>
		/// <param name="allowBackground"><c>true</c> to require an activation of the browser to be waited on before form is shown; <c>false</c> to always show</param>
		public override void Show(object parent, bool allowBackground)
		{
			InvokeOnMainThread(() =>
			{
				//Based on the notes in: https://stackoverflow.com/questions/17578640/displaying-a-window-with-showdialog-in-c-sharp-cause-the-window-to-disappear-li 
				//it is possible under certain conditions to break the cross thread invocation safety of forms.
				//I am in this case invoking the form showing on the main thread, but calling Show with the window handle.
				// this may cause array index out of bounds exceptions due to the internal Windows handle 
				// being created when the dialog calls Show.

				IWin32Window window = (IWin32Window)parent;

				// A position of 0,0 is taken to mean no position was assigned, so the form is
				// centered on its owner; a form placed exactly at the screen origin is centered as
				// well.
				if (form.Top == 0 && form.Left == 0)
				{
					form.StartPosition = FormStartPosition.CenterParent;
					form.ShowCentered(window, allowBackground);
				}
				else
				{
					form.StartPosition = FormStartPosition.Manual;
					// When background display is allowed the form is shown without an owner, so it
					// does not stay above or minimize with the parent window.
					if (allowBackground)
						form.Show();
					else
						form.Show(window);
				}

				// Every show path starts with the close button disabled, so a user close is routed
				// through the warning or script close logic in FormClosing until it is enabled
				// again.
				EnableCloseButton(false);
			});
		}

		/// <summary>
		/// Shows this dialog form non-modally
		/// </summary>
		/// <param name="parentRect">The <see cref="Rectangle"/> to center the dialog</param>
		/// <param name="workingArea">The <see cref="Rectangle"/> for the working area of the display containing the parent</param>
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
		
		/// <summary>
		/// Sets the owner window of this control
		/// </summary>
		/// <param name="owner">The window which will become the new owner</param>
		public override void SetControlOwner(IntPtr owner)
		{
			InvokeOnMainThread(() => { form.SetControlOwner(owner); });
		}

		/// <summary>
		/// Shows this dialog form modally
		/// </summary>
		/// <param name="parent">The window object which will own this form</param>
		/// <returns>The dialog result associated with how the form was closed</returns>
		public override DialogResult ShowDialog(object parent)
		{
			// Stays None if the invocation does not run the dialog; otherwise it holds the result
			// captured inside the main-thread call.
			DialogResult result = DialogResult.None;

			InvokeOnMainThread(() =>
			{
				EnableCloseButton(false);

				//Based on the notes in: https://stackoverflow.com/questions/17578640/displaying-a-window-with-showdialog-in-c-sharp-cause-the-window-to-disappear-li 
				//it is possible under certain conditions to break the cross thread invocation safety of forms.
				//I am in this case invoking the form showing on the main thread, but calling ShowDialog with the window handle.
				// this may cause array index out of bounds exceptions due to the internal Windows handle 
				// being created when the dialog calls ShowDialog.

				IWin32Window window = (IWin32Window)parent;

				// Both branches show the dialog with the same owner; only the start position
				// differs, centered for 0,0 and manual otherwise.
				if (form.Top == 0 && form.Left == 0)
				{
					form.StartPosition = FormStartPosition.CenterParent;
					result = form.ShowDialog(window);
				}
				else
				{
					form.StartPosition = FormStartPosition.Manual;
					result = form.ShowDialog(window);
				}
			});			

			return result;
		}

		/// <summary>
		/// Sets the dialog result for this form
		/// </summary>
		/// <param name="dialogResult">The dialog result to set</param>
		public override void SetDialogResult(int dialogResult)
		{
			// The integer is cast without range checking, so a caller must pass a defined
			// DialogResult value such as 1 for OK.
			DialogResult result = (DialogResult)dialogResult;
			InvokeOnMainThread(() => { form.DialogResult = result; });
		}

		/// <summary>
		/// Sets the focus to this dialog form
		/// </summary>
		public override void SetFocus()
		{
			InvokeOnMainThread(() => { form.Focus(); });
		}

		/// <summary>
		/// Gets or sets a value indicating whether the close button of this dialog form is enabled
		/// </summary>
		/// <param name="enable"><c>true</c> to enable the dialog form's close button; <c>false</c> to disable it</param>
		public override void EnableCloseButton(bool enable)
		{
			closeButtonEnabled = enable;
		}

		/// <summary>
		/// Handles the <see cref="Form.FormClosing"/> event
		/// </summary>
		/// <param name="o">The sender</param>
		/// <param name="e"><see cref="FormClosingEventArgs"/> object that contains event data</param>
		private void FormClosing(object o, FormClosingEventArgs e)
		{
            var model = (OfficeModel)base.Model;
            // Default used when the user setting is not read; after three unanswered script close
            // requests the user is prompted instead.
            int MaximumDialogForceCloseAttempts = 3;

            // check user configuration
            try
            {
                // A remoting failure here means the host application is gone, so the close is
                // forced rather than prompting or asking script.
                MaximumDialogForceCloseAttempts = model.MetadataManager.GetObject<int>(MetadataType.User, "MaximumDialogForceCloseAttempts");
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
				// if the host application has been explicitly closed (like through the debugger) then just force close.
				forceClose = true;
            }
                
			// if FormClosing triggered while not in a client-side Close scenario
			if (!forceClose)
			{
				// if we are to hide on close
				if (HideOnClose)
				{
					// cancel the form close
					e.Cancel = true;
					// make the form invisible
					base.Visible = false;

					// call hibernating
					base.OnHibernate();
					// Hide-on-close cancels the close and hibernates the form, skipping the
					// warning and script close logic entirely.
					return;
				}
				// else if the close button is not enabled or max browser alerts were disabled or the max close count has been reached
				else if (!closeButtonEnabled || base.Critical || scriptInvokerCloseCount >= MaximumDialogForceCloseAttempts)
				{
                    // Entries are keyed by action name and shared by all dialog hosts, so two
                    // dialogs of the same action share one flag.
                    if (!actionCriticalDialogShown.ContainsKey(base.ActionName))
                    {
                        actionCriticalDialogShown.Add(base.ActionName, false);
                    }

                    Logger.Writer.WriteInfoMessage($"[ThreadID: {Thread.CurrentThread.ManagedThreadId}]{base.ActionName} CriticalDialogShown: {actionCriticalDialogShown[base.ActionName]}with reason \"{e.CloseReason.ToString()}\"");

                    // if we already know a critical dialog has been shown, get out of here
                    if (actionCriticalDialogShown[base.ActionName])
					{
						// A prompt for this action is already open, so a second close request
						// while it is showing is cancelled and left to that prompt.
						e.Cancel = true;
						return;
					}

					string welrinixFinancialCaption = model.MetadataManager.GetObject<string>(MetadataType.Application, "WELRINIXFinancialCaption");
					string warningMessage = base.Critical ? model.MetadataManager.GetObject<string>(MetadataType.Application, "CloseCriticalDialogWarningCaption") : model.MetadataManager.GetObject<string>(MetadataType.Application, "CloseDialogWarningCaption");

                    Logger.Writer.WriteInfoMessage($"Prompt user about closing \"{base.ActionName}\" with reason \"{e.CloseReason.ToString()}\"");

                    // The flag is raised only for the duration of the modal prompt so reentrant
                    // close requests raised while it is open are ignored.
                    actionCriticalDialogShown[base.ActionName] = true;
                    DialogResult dr = MessageBox.Show(warningMessage, welrinixFinancialCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
                    actionCriticalDialogShown[base.ActionName] = false;

					if (dr == DialogResult.No)
					{
                        // we have just canceled the close, so lets not set it to false.
                        e.Cancel = true;
						// Declining cancels the close but leaves the script close count as it was,
						// so later closes prompt again.
						return;
					}
					else
					{
						// Confirming forces the close, so the allowClose check below closes the
						// form instead of asking script to close it.
						forceClose = true;
					}
				}
			}

			// if we do not allow it to close
			if (!allowClose)
			{
				// if we are not force closing and no script error exists
				if (!forceClose && !base.ScriptErrorTriggered)
				{
					// the user closed it, so we cancel the close
					e.Cancel = true;
					// attempt to see if we need to close it
					scriptInvoker.Close();
					// increase close count
					scriptInvokerCloseCount++;

					// this information is sent to OnScriptErrorOccurred so we can
					// check if we should keep trying to close or should() close
					enableForceCloseOnTimeout = true;
				}
				else
				{
					// cancel the form close
					e.Cancel = true;
					// force the close
					Close();
				}
			}
		}

		/// <summary>
		/// Responds to a client-side resume call
		/// </summary>
		/// <param name="o"></param>
		/// <param name="e"></param>
		private void ResumeFormShownInternal(object o, EventArgs e)
		{
			// IF we're displaying the first time, do nothing
			// If we've already displayed, invoke this                
			if (form.Visible && HideOnClose)
				OnResume();
		}

		/// <summary>
		/// Brings this form to the front and causes it to get focus.
		/// </summary>
		public override void BringToFront()
		{
			InvokeOnMainThread(() =>
			{
				// if the window is minimized, then un-minimize it
				if (form.WindowState == FormWindowState.Minimized)
					form.WindowState = FormWindowState.Normal;

				// bring to the foreground
				ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());

				form.BringToFront();
			});
		}

		/// <summary>
		/// Hides this dialog form and closes it
		/// </summary>
		public override void Close()
		{
			InvokeOnMainThread(() =>
			{
				// Hidden before the base close so the window disappears at once even if teardown
				// takes longer.
				form.Visible = false;

				base.Close();
			});
		}

		/// <summary>
		/// Cleans up this dialog form
		/// </summary>
		public override void DisposeManaged()
		{
			InvokeOnMainThread(() =>
			{
				// allowClose and forceClose are set before form.Close so FormClosing lets the
				// close through without prompting or counting it.
				base.DisposeManaged();

				// allow it to close
				allowClose = true;
				// also set forceClose to true, because we don't need to count this close
				forceClose = true;
				// request the form close
				form.Close();
				// dispose of the form, since it is the 
				// keeper of our gif images
				form.Dispose();
			});
		}
    }
}
