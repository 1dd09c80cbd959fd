using System;
using System.Windows;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Views;
using WELRINIX.Clients.Office.Word.Models;

namespace WELRINIX.Clients.Office.Word.Views
{
    /// <summary>
    /// Provides hosting of a Word specific task pane in the Ribbon.
    /// </summary>
    public partial class WordBrowserHostProvider : BrowserHostProvider
    {
        /// <summary>
        /// Set only in Initialize. Every Create method reads it, so none of them may run before
        /// Initialize.
        /// </summary>
        private WordModel wordModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="WordBrowserHostProvider"/> class.
        /// </summary>
        public WordBrowserHostProvider()
        {            
        }

        /// <summary>
        /// Initializes the specified model.
        /// </summary>
        /// <param name="officeModel">The office model.</param>
        public override void Initialize(OfficeModel officeModel)
        {
            base.Initialize(officeModel);

            // Throws InvalidCastException if the model is not a WordModel. The Create methods rely
            // on this field holding the Word model.
            this.wordModel = (WordModel)officeModel;
        }

        /// <summary>
        /// The Word window with the given handle, which a task pane is created in; null (the
        /// active window) when no window has it.
        /// </summary>
        protected override object GetWindowObject(int hwnd)
        {
            // Enumerates Word's Windows collection on every call, so the cost grows with the
            // number of open windows. The handle is compared as an int.
            foreach (Microsoft.Office.Interop.Word.Window window in wordModel.Word.Windows)
            {
                if (window.Hwnd == hwnd)
                {
                    return window;
                }
            }
            return null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="WordTaskPaneBrowserHost"/> for use in the supplied <paramref name="taskPane"/>.
        /// </summary>
        /// <param name="id">Action based identifier.</param>
        /// <param name="actionName">Action name for <paramref name="taskPane"/>.</param>
        /// <param name="browser">Browser instance for <paramref name="taskPane"/>.</param>
        /// <param name="focusMessageHook">The focus message hook.</param>
        /// <param name="taskPane">The hosting task pane.</param>
        /// <returns>A <see cref="BrowserHost"/> instance.</returns>
        protected override TaskPaneBrowserHost CreateTaskPaneBrowserHost(string id, string actionName, IBrowser browser, FocusMessageHook focusMessageHook, Microsoft.Office.Core.CustomTaskPane taskPane)
        {
            // The Word model comes from the cast field and the host model from
            // OfficeModel.HostModel. The task pane host also gets the browser and the pane.
            return new WordTaskPaneBrowserHost(id, actionName, browser, wordModel, OfficeModel.HostModel, focusMessageHook, taskPane);
        }

        /// <summary>
        /// Creates a new instance of <see cref="WordRemoteForm"/> for use in the supplied <paramref name="remoteHost" />.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <param name="actionName">Action name for the remote form.</param>
        /// <param name="remoteHost">The remote host.</param>
        /// <param name="useWebview2">The use webview2.</param>
        /// <returns>
        /// An <see cref="IRemoteForm" /> instance.
        /// </returns>
        protected override IRemoteForm CreateRemoteForm(string id, string actionName, IRemoteHost remoteHost, bool useWebview2)
        {
            // The remote host builds the form and passes it the dialog title and the Word model.
            return remoteHost.CreateWindowInstance<WordRemoteForm>(id, actionName, base.DialogTitle, wordModel);
        }

        /// <summary>
        /// Creates a new instance of <see cref="WordDialogFormBrowserHost" /> for use in the supplied <paramref name="form" />.
        /// </summary>
        /// <param name="id">Action based identifier.</param>
        /// <param name="actionName">Action name for <paramref name="form" />.</param>
        /// <param name="focusMessageHook">The focus message hook.</param>
        /// <param name="form">The hosting browser form.</param>
        /// <returns>A <see cref="BrowserHost" /> instance.</returns>
        protected override BrowserHost CreateDialogFormBrowserHost(string id, string actionName, FocusMessageHook focusMessageHook, BrowserForm form)
        {
            // Unlike the task pane host, the dialog host is given no browser instance, only the
            // hosting form.
            return new WordDialogFormBrowserHost(id, actionName, wordModel, OfficeModel.HostModel, focusMessageHook, form);
        }
    }
}
