namespace WELRINIX.Clients.Office.Common.Models.Messages
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using WELRINIX.Clients.Office.Common.Async;
    using WELRINIX.Clients.Office.Common.Remote;
    using WELRINIX.Clients.Office.Common.Views;

    /// <summary>
    /// Supports the message provider endpoint.
    /// </summary>
    /// <seealso cref="WELRINIX.Clients.Office.Common.Remote.RemoteObject" />
    public class MessageBroker : RemoteObject
    {
        /// <summary>
        /// The office model
        /// </summary>
        private readonly OfficeModel officeModel;

        /// <summary>
        /// The pending responses
        /// </summary>
        private readonly Dictionary<string, Deferred<object>> pendingResponses;

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBroker"/> class.
        /// </summary>
        /// <param name="officeModel">The office model.</param>
        public MessageBroker(OfficeModel officeModel)
            : base(true)
        {
            this.officeModel = officeModel;
            this.pendingResponses = new Dictionary<string, Deferred<object>>();
        }

        /// <summary>
        /// Sends the receive.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="hostId">The host identifier.</param>
        /// <param name="callbackId">The callback identifier.</param>
        /// <returns>Task for reply message from host.</returns>
        public Task<object> SendReceive(string message, string hostId, string callbackId)
        {
            // One lock covers both registering the deferred and dispatching the message, so a
            // Reply cannot run for a callbackId before it is registered.
            lock (this)
            {
                var deferred = new Deferred<object>(this.officeModel.CancellationToken);
                // Add throws if callbackId is already pending, so callers must use ids that are
                // unique among outstanding requests.
                this.pendingResponses.Add(callbackId, deferred);

                var browserHost = (BrowserHost)this.officeModel.GetHost(hostId);
                if (browserHost != null)
                {
                    browserHost.InvokeScript("welrinixMessage", message, callbackId);
                }
                else
                {
                    // An unknown host rejects at once. The entry stays in pendingResponses and is
                    // removed only by a Reply with the same id.
                    deferred.Reject(null);
                }

                return deferred.Promise;
            }
        }

        /// <summary>
        /// Replies the specified callback identifier.
        /// </summary>
        /// <param name="message">The reply message.</param>
        /// <param name="callbackId">The callback identifier.</param>
        public void Reply(string message, string callbackId)
        {
            lock (this)
            {
                Deferred<object> deferred;
                if (this.pendingResponses.TryGetValue(callbackId, out deferred))
                {
                    // Replies for unknown or already answered ids are ignored.
                    deferred.Resolve(message);
                    this.pendingResponses.Remove(callbackId);
                }
            }
        }
    }
}
