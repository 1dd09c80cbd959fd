using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Views;

namespace WELRINIX.Clients.Office.Common.Models.Messages
{
    /// <summary>
    /// Handles comunication between modules within the same host.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComDefaultInterface(typeof(IMessageProvider))]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("B0F81CF5-CB42-4563-BE54-CA543A0C364C")]
    public class MessageProvider : IMessageProvider
    {

        /// <summary>
        /// The browser
        /// </summary>
        private readonly IBrowser browser;

        /// <summary>
        /// The message broker
        /// </summary>
        private readonly MessageBroker messageBroker;


        /// <summary>
        /// Initializes a new instance of the <see cref="MessageProvider" /> class.
        /// </summary>
        /// <param name="messageBroker">The message broker.</param>
        /// <param name="browser">The browser.</param>
        public MessageProvider(MessageBroker messageBroker, IBrowser browser)
        {
            this.messageBroker = messageBroker;
            this.browser = browser;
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
            // SendReceive runs right away on the calling thread. Only the completion of its task
            // goes through InvokeAsync.
            this.browser.InvokeAsync(callbackId, doneMethod, errorMethod, messageBroker.SendReceive(message, hostId, callbackId));
        }

        /// <summary>
        /// Replies the specified callback identifier.
        /// </summary>
        /// <param name="message">The reply message.</param>
        /// <param name="callbackId">The callback identifier.</param>
        public void Reply(string message, string callbackId)
        {
            this.messageBroker.Reply(message, callbackId);
        }
    }
}
