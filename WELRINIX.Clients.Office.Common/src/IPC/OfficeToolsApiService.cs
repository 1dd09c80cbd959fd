/*
 * Forwards IApiService calls over a WCF client channel to the endpoint named by
 * ApiServiceFactory.GetServiceName, using the binding from ApiServiceHost.CreateBinding.
 * Initialize must run before Invoke. It opens one ChannelFactory on first use, then creates and
 * opens a new channel whenever there is none or the current one is not Opened. DisposeManaged
 * closes the factory and channel held in the two fields and clears them, so a later Initialize
 * would build a fresh factory.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;
using FENDALIO.IPC.ServiceModel;
using WELRINIX.Clients.Office.Common.Remote;

namespace WELRINIX.Clients.Office.Common.IPC
{
    public class OfficeToolsApiService: RemoteObject, IApiService
    {
        private IApiService _apiService;

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The object is not exposed outside of this class and is disposed of before being set to null elsewhere.")]
        private ChannelFactory<IApiService> _channelFactory;

        public OfficeToolsApiService() : base(useInfiniteLease: true)
        { 
        }

        public void Initialize()
        {
            if (this._apiService != null)
            {
                var channel = (IClientChannel) this._apiService;
                // A Faulted or Closed channel falls through and is replaced by a new one from the
                // factory.
                if (channel.State == CommunicationState.Opened)
                {
                    // Do not reset the connection if it is open
                    return;
                }
            }

            // Only create one channel factory; it can create multiple channels
            if (this._channelFactory == null)
            {
                var uri = ApiServiceFactory.GetServiceName();
                var binding = ApiServiceHost.CreateBinding();
                this._channelFactory = new ChannelFactory<IApiService>(binding, new EndpointAddress(uri));
                this._channelFactory.Open();
            }

            // Create a channel from the factory
            var newService = this._channelFactory.CreateChannel();
            var newChannel = (IClientChannel)newService;
            // Opening here makes connection failures throw from Initialize rather than on the
            // first Invoke.
            newChannel.Open();

            // Assigned only after Open succeeds, so a failed open leaves the previous field value
            // in place.
            this._apiService = newService;
        }

        public override void DisposeManaged()
        {
            // Do not wrap base.DisposeManaged() in a try/catch

            base.DisposeManaged();
            
            try
            {
                if (this._channelFactory != null && this._channelFactory.State == CommunicationState.Opened)
                {
                    this._channelFactory.Close();
                }

                var channel = (IClientChannel) this._apiService;
                if (channel != null && channel.State == CommunicationState.Opened)
                {
                    channel.Close();
                }

                // Reached only if both Close calls succeed; an exception skips the clearing and is
                // swallowed below.
                this._channelFactory = null;
                this._apiService = null;
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        public ApiResponse Invoke(string serviceName, string action, object[] parameters)
        {
            // Throws NullReferenceException if Initialize has not yet succeeded.
            return this._apiService.Invoke(serviceName, action, parameters);
        }
    }
}
