/*
 * Creates the PowerPoint versions of the task pane, dialog and remote form hosts, handing each the
 * PowerPoint model cached by Initialize. It also finds a PowerPoint document window by its window
 * handle. Initialize must run before any factory method, because they all read the cached model.
 */
using Microsoft.Office.Interop.PowerPoint;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.PowerPoint.Models;
using WELRINIX.Services.Common.Client.Health;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.PowerPoint.Views
{
    public partial class PowerPointBrowserHostProvider : BrowserHostProvider
    {
        private PowerPointModel powerPointModel;

        public PowerPointBrowserHostProvider()
        {
        }

        public override void Initialize(OfficeModel officeModel)
        {
            base.Initialize(officeModel);
            // The cast throws InvalidCastException for any OfficeModel that is not a
            // PowerPointModel.
            powerPointModel = (PowerPointModel)officeModel;
        }

        protected override TaskPaneBrowserHost CreateTaskPaneBrowserHost(
            string id,
            string actionName,
            IBrowser browser,
            FocusMessageHook focusMessageHook,
            Microsoft.Office.Core.CustomTaskPane taskPane)
        {
            return new PowerPointTaskPaneBrowserHost(id, actionName, browser, powerPointModel, OfficeModel.HostModel, focusMessageHook, taskPane);
        }

        protected override IRemoteForm CreateRemoteForm(string id, string actionName, IRemoteHost remoteHost, bool useWebview2)
        {
            // The remote host creates the form, using the dialog title from the base class.
            return remoteHost.CreateWindowInstance<PowerPointRemoteForm>(id, actionName, DialogTitle, powerPointModel);
        }

        protected override BrowserHost CreateDialogFormBrowserHost(string id, string actionName, FocusMessageHook focusMessageHook, BrowserForm form)
        {
            return new PowerPointDialogFormBrowserHost(id, actionName, powerPointModel, OfficeModel.HostModel, focusMessageHook, form);
        }

        /// <summary>
        /// Returns the open DocumentWindow whose HWND equals hwnd, or Type.Missing when none
        /// matches or the lookup throws. Exceptions are handled here and not rethrown. A returned
        /// window is not released here, so the caller owns that COM reference.
        /// </summary>
        protected override object GetWindowObject(int hwnd)
        {
            DocumentWindows documentWindows = null;
            DocumentWindow documentWindow = null;
            try
            {
                var powerPointApplication = powerPointModel.PowerPoint;
                documentWindows = powerPointApplication.Windows;
                // The COM collection is 1-based and its count is read once. The previous
                // non-matching window is released before each step, so at most one window
                // reference is held. With handles 100 and 200 and hwnd 200, window 100 is released
                // on the second pass and window 200 is returned.
                for (int i = 1, documentWindowCount = documentWindows.Count; i <= documentWindowCount; i++)
                {
                    if (documentWindow != null)
                    {
                        Marshal.ReleaseComObject(documentWindow);
                        documentWindow = null;
                    }

                    documentWindow = powerPointApplication.Windows._Index(i) as DocumentWindow;
                    if (documentWindow != null && documentWindow.HWND == hwnd)
                    {
                        return documentWindow;
                    }
                }

                // Releases the last window checked when none of them matched.
                if (documentWindow != null)
                {
                    Marshal.ReleaseComObject(documentWindow);
                    documentWindow = null;
                }
            }
            catch (Exception ex)
            {
                ex.HandleException();
            }
            finally
            {
                // This runs on every exit, including the early return, so the collection reference
                // is always released.
                if (documentWindows != null)
                {
                    Marshal.ReleaseComObject(documentWindows);
                }
            }

            return Type.Missing;
        }
    }
}
