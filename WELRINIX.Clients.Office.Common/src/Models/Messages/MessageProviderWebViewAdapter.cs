namespace WELRINIX.Clients.Office.Common.Models.Messages
{
    using Microsoft.Practices.Unity;
    using WELRINIX.Clients.Office.Common.Storage.Folder;

    /// <summary>
    /// Handles comunication between modules within the same host.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IMessageProvider))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("28197C5C-E531-4F42-AD68-162CDE6FCBDF")]
    public class MessageProviderWebViewAdapter : IMessageProvider
    {
        /// <summary>
        /// The message provider
        /// </summary>
        private readonly IMessageProvider messageProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageProviderWebViewAdapter"/> class.
        /// </summary>
        /// <param name="messageProvider">The message provider.</param>
        public MessageProviderWebViewAdapter(IMessageProvider messageProvider)
        {
            this.messageProvider = messageProvider;
        }

        /// <summary>
        /// Sends the receive.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <param name="doneMethod">The done method.</param>
        /// <param name="errorMethod">The error method.</param>
        public void SendReceiveAsync(string message, string hostId, string callbackId, string doneMethod, string errorMethod)
        {
            // This is a straight pass-through. The wrapped provider decides threading and
            // callbacks.
            this.messageProvider.SendReceiveAsync(message, hostId, callbackId, doneMethod, errorMethod);
        }

        /// <summary>
        /// Replies the specified callback identifier.
        /// </summary>
        /// <param name="message">The reply message.</param>
        /// <param name="callbackId">The callback identifier.</param>
        public void Reply(string message, string callbackId)
        {
            this.messageProvider.Reply(message, callbackId);
        }
    }
}
