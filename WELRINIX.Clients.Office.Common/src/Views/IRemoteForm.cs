namespace WELRINIX.Clients.Office.Common.Views
{
    using System;

    using WELRINIX.Clients.Office.Common.Remote;

    /// <summary>
    /// Interface that defines the communication between the remote browser host container form and the host container.
    /// </summary>
    public interface IRemoteForm
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        string Id { get; }

        /// <summary>
        /// Gets the browser host.
        /// </summary>
        /// <value>The browser host.</value>
        BrowserHost BrowserHost { get; }

        /// <summary>
        /// Occurs when [form closed].
        /// </summary>
        event EventHandler FormClosed;

        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>The host.</value>
        RemoteHost Host { get; }
    }
}
