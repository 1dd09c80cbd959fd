namespace WELRINIX.Clients.Office.Common.Views
{
    using System.Collections.Generic;

    using WELRINIX.Clients.Office.Common.Models;
    using WELRINIX.Clients.Office.Common.Models.Actions;

    /// <summary>
    /// Creates and tracks browser hosts for an office model. Initialize must be called before
    /// CreateHost or GetTaskPaneHosts.
    /// </summary>
    public interface IBrowserHostProvider
    {
        /// <summary>
        /// Initializes the specified office model.
        /// </summary>
        /// <param name="officeModel">The office model.</param>
        void Initialize(OfficeModel officeModel);

        /// <summary>
        /// Creates the host.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="hwndParent">The HWND parent.</param>
        /// <param name="closeIpcEventName">Name of the close ipc event.</param>
        /// <returns>BrowserHost.</returns>
        BrowserHost CreateHost(ActionDescriptor action, int hwndParent, string closeIpcEventName);

        /// <summary>
        /// Gets the task pane hosts.
        /// </summary>
        /// <returns>IList&lt;BrowserHost&gt;.</returns>
        IList<BrowserHost> GetTaskPaneHosts(int hwndParent);
    }
}
