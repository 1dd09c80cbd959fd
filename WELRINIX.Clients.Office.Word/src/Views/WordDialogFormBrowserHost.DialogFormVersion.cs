using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using WELRINIX.Clients.Office.Common.Logging;
using WELRINIX.Clients.Office.Common.Managers;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Models.Actions;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Storage.Session;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;

namespace WELRINIX.Clients.Office.Word.Views {
   [ComVisible(true)]
   [ClassInterface(ClassInterfaceType.None)]
   [ComDefaultInterface(typeof(IWordBrowserHost))]
   public class WordDialogFormBrowserHost : WordBrowserHost, IWordBrowserHost {

      public override string Title {
         get {
            return form.Text;
         }
      }

      public override HostPosition Position { get; set; }

      public override int Hwnd {
         get {
            return form.Handle.ToInt32();
         }
      }

      protected override bool GetVisible() {
         return form.Visible;
      }

      protected override void SetVisible(bool visible) {
         base.SetVisible(visible);
         form.Visible = visible;
      }

      public override bool HideOnClose { get; set; }

      public override bool Resizable {
         get {
            return form.FormBorderStyle == FormBorderStyle.Sizable;
         }

         set {
            if (value) {
               InvokeOnMainThread(() => {
                  form.FormBorderStyle = FormBorderStyle.Sizable;
               });
            }
         }
      }

      public override int Top {
         get {
            return form.Top;
         }

         set {
            InvokeOnMainThread(() => {
               form.Top = value;
            });
         }
      }

      public override int Left {
         get {
            return form.Left;
         }

         set {
            InvokeOnMainThread(() => {
               form.Left = value;
            });
         }
      }

      public override int Height {
         get {
            return form.Height;
         }

         set {
            InvokeOnMainThread(() => {
               form.Height = value;
            });
         }
      }

      public override int Width {
         get {
            return form.Width;
         }

         set {
            InvokeOnMainThread(() => {
               form.Width = value;
            });
         }
      }


      public override Size ClientSize {
         get {
            return form.ClientSize;
         }

         set {
            InvokeOnMainThread(() => {
               form.ClientSize = value;
            });
         }
      }

      bool closeButtonEnabled = true;



      public WordDialogFormBrowserHost(string id, string actionName, WordModel wordModel, HostModel hostModel,
         FocusMessageHook focusMessageHook, DialogForm form)
         : base(id, actionName, form.Browser, wordModel, hostModel, focusMessageHook) {
         this.form = form;

         // Closing goes through up to three stages: an optional user prompt, hiding when
         // HideOnClose is set, and then either a graceful close through the script invoker or a
         // forced close.
         this.form.FormClosing += (o, e) => {
            // Used only when the metadata lookup fails with something other than a remoting error.
            // Any other exception is not caught here.
            int maxScriptClosingAttempts = 3;

            OfficeModel model = (OfficeModel)Model;

            try {
               // A remoting failure means the task host has already gone, so the form is
               // force-closed without prompting.
               maxScriptClosingAttempts = model.MetadataManager.GetObject<int>(MetadataType.ClientSettings, "MaximumDialogForceCloseAttempts");
            } catch (System.Runtime.Remoting.RemotingException ex) {
               // remoting exception encountered... monitor and force close form
               forceClose = true;

               // no need to set form as terminated here, since this event will never be encountered until the task host
               // has already exited
            }

            // if we are not forcing a close... prompt the user. give them a chance to say no, if appropriate
            if (!forceClose && (!closeButtonEnabled || Critical || scriptInvokerCloseCount >= maxScriptClosingAttempts)) {
               // get the prompt values from metadata
               string caption = model.MetadataManager.GetObject<string>(MetadataType.CoreSettings, "WELRINIXFinancialCaption");
               string message = Critical ? model.MetadataManager.GetObject<string>(MetadataType.CoreSettings, "CloseCriticalDialogWarningCaption") : model.MetadataManager.GetObject<string>(MetadataType.CoreSettings, "CloseDialogWarningCaption");

               // prompt the user if they are sure they want to close the dialog
               DialogResult dr = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

               if (dr == DialogResult.No) {
                  // user opted out of closing form, exit handler
                  e.Cancel = true;
                  return;
               } else {
                  // Once the user confirms, the close is treated as forced, so it skips hiding and
                  // the script invoker.
                  forceClose = true;
               }
            }

            // A hidden dialog is hibernated rather than closed, and VisibleChanged resumes it when
            // it is shown again.
            if (HideOnClose && !forceClose) {
               // hide window instead of actually close it
               e.Cancel = true;
               Visible = false;
               OnHibernate();
            } else {
               // allowClose is set only by DisposeManaged; until then every close is cancelled
               // here and rerouted.
               if (!allowClose) {
                  if (!forceClose && !ScriptErrorTriggered) {
                     // since we didn't force close, then we must invoke the script invoker to gracefully close
                     e.Cancel = true;
                     // The form stays open while the script invoker closes it gracefully. Each
                     // attempt is counted so that stuck page script cannot block closing forever.
                     scriptInvoker.Close();

                     // increment our script invoker close count to cache the number of times we've requested the
                     // script invoker to close so that we don't do it indefinitely (scenario in which some javascript
                     // keeps the invoker form from closing)
                     scriptInvokerCloseCount++;

                     // enable forced close if timeout occurs while waiting on script invoker to close 
                     enableForceCloseOnTimeout = true;
                  } else {
                     // this will force close the form
                     e.Cancel = true;
                     // Close hides the form and runs the base close instead of letting this
                     // FormClosing finish.
                     Close();
                  }
               }
            }
         };

         this.form.VisibleChanged += (object o, EventArgs e) => {
            if (this.form.Visible && HideOnClose) {
               OnResume();
            }
         };
      }

      private readonly DialogForm form;
      private bool allowClose = false;
      private bool enableForceCloseOnTimeout = false;
      private bool forceClose = false;
      private int scriptInvokerCloseCount;

      protected override void OnScriptErrorOccurred() {
         base.OnScriptErrorOccurred();
         if (enableForceCloseOnTimeout) {
            Close();
         }
      }

      /// <summary>
      /// Shows the form sending a message loop to the Windows Forms application.
      /// </summary>
      /// <param name="parent">the parent Windows Form (Win32 compatible).</param>
      /// <param name="allowBackground">whether or not to allow access to the parent form.</param>
      public override void Show(object parent, bool allowBackground) {
         InvokeOnMainThread(() => {
            IWin32Window parentWindow = (IWin32Window)parent;

            // A form still at 0,0 has never been positioned, so it is centered on the parent.
            // Otherwise its set location is kept.
            if (form.Top == 0 && form.Left == 0) {
               form.StartPosition = FormStartPosition.CenterParent;
               ViewUtilities.ShowCentered(form, parentWindow, allowBackground);
            } else {
               form.StartPosition = FormStartPosition.Manual;
               // With allowBackground the form is shown without an owner, so the parent window
               // remains usable.
               if (allowBackground) {
                  form.Show();
               } else {
                  form.Show(parentWindow);
               }
            }
            // Disabling the close button after showing means a close request before it is
            // re-enabled triggers the confirmation prompt.
            EnableCloseButton(false);
         });
      }

      /// <summary>
      /// Shows the form sending a message loop to the Windows Forms application.
      /// </summary>
      /// <param name="parentRect">the parent form (app window) rectangle for reference positioning.</param>
      /// <param name="workingArea">the windows desktop working area available.</param>
      public override void Show(Rectangle parentRect, Rectangle workingArea) {
         InvokeOnMainThread(() => {
            if (form.Top == 0 && form.Left == 0) {
               form.StartPosition = FormStartPosition.CenterParent;
               ViewUtilities.ShowCentered(form, parentRect, workingArea);
            } else {
               form.StartPosition = FormStartPosition.Manual;
               form.Show();
            }
            EnableCloseButton(false);
         });
      }

      /// <summary>
      /// Shows the form for dialog use sending a message loop to the Windows Forms application.
      /// </summary>
      /// <param name="parent">the parent Windows Form (Win32 compatible).</param>
      public override DialogResult ShowDialog(object parent) {
         DialogResult result = DialogResult.None;

         // ShowDialog blocks inside the main-thread invoke, and result is read only after it
         // returns.
         InvokeOnMainThread(() => {
            EnableCloseButton(false);
            IWin32Window parentWindow = (IWin32Window)parent;
            if (form.Top == 0 && form.Left == 0) {
               form.StartPosition = FormStartPosition.CenterParent;
               result = form.ShowDialog(parentWindow);
            } else {
               form.StartPosition = FormStartPosition.Manual;
               result = form.ShowDialog(parentWindow);
            }
         });

         return result;
      }

      public override void SetDialogResult(int dialogResult) {
         // The int is cast without checking, so values outside DialogResult are passed to the form
         // unchanged.
         var dialogResultEnum = (DialogResult)dialogResult;

         InvokeOnMainThread(() => {
            form.DialogResult = dialogResultEnum;
         });
      }

      /// <summary>
      /// Gives focus to this form
      /// </summary>
      public override void SetFocus() {
         InvokeOnMainThread(() => {
            form.Focus();
         });
      }

      public override void EnableCloseButton(bool enable) {
         closeButtonEnabled = enable;
      }

      public override void BringToFront() {
         InvokeOnMainThread(() => {
            if (form.WindowState == FormWindowState.Minimized) {
               form.WindowState = FormWindowState.Normal;
            }

            ViewUtilities.SetForegroundWindow(form.Handle.ToInt32());
            form.BringToFront();
         });
      }

      public override void Close() {
         InvokeOnMainThread(() => {
            form.Visible = false;
            baseClose();
         });
      }

      /// <summary>
      /// Called when any form on the dispatcher gains focus (including the dialog form itself).
      /// </summary>
      /// <param name="sender">the sender.</param>
      /// <param name="e">the event args.</param>
      protected override void OnWindowFocus(object sender, WindowFocusEventArgs e) {
         // Only modal dialogs pull focus back. Focus inside the dialog, including its child
         // windows found through the root owner, is left alone.
         if (form.Modal) {
            // if dialog form gains focus, the gaining focus handle is the same handle as our form's handle
            // if one of the dialog form's child size windows is in focus the gaining focus handle is not the dialog
            // form's handle, but there's a common ancestor(always the dialog form) in the window hierarchy so use
            // GetAncestor to determine ancestor's handle
            IntPtr dialogHandle = form.Handle;
            IntPtr owner = ViewUtilities.GetAncestor(e.GainingFocusHandle, ViewUtilities.GAFlags.GA_ROOTOWNER);
            if (!dialogHandle.Equals(e.GainingFocusHandle) && !dialogHandle.Equals(owner)) {
               BringToFront();
            }
         }
      }

      public override void DisposeManaged() {
         InvokeOnMainThread(() => {
            // allowClose and forceClose are set before form.Close so FormClosing lets the close go
            // through instead of cancelling or prompting.
            baseDisposeManaged();
            allowClose = true;
            forceClose = true;
            form.Close();
            form.Dispose();
         });
      }

      private void showResizeable() {
         form.FormBorderStyle = FormBorderStyle.Sizable;
      }

      /// <summary>
      /// These wrappers let the main-thread lambdas call the base implementations.
      /// </summary>
      private void baseClose() {
         base.Close();
      }

      private void baseDisposeManaged() {
         base.DisposeManaged();
      }
   }
}
