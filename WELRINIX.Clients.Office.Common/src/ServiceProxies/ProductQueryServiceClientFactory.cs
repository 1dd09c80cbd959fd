using System;
using System.Globalization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Common.ServiceProxies
{
    /// <summary>
    /// Makes clients of the product query service: binary messages over HTTP, with the limits of
    /// the context, the access token as a bearer header, and on the second version of the
    /// service the compressed payloads.
    /// </summary>
    public class ProductQueryServiceClientFactory
    {
        private readonly ProductQueryServiceClientFactoryContext context;

        [InjectionConstructor]
        public ProductQueryServiceClientFactory(ProductQueryServiceClientFactoryContext context)
        {
            this.context = context;
        }

        public ProductQueryServiceClient CreateClient(TransferMode transferMode, bool useVersion2, string accessToken)
        {
            // Version 2 of the service has its own address; the flag also decides below whether
            // the compression behavior is added.
            var address = new Uri(useVersion2 ? this.context.DataUri2 : this.context.DataUri);
            bool buffered = transferMode == TransferMode.Buffered;

            // An https address gets the HTTPS transport; any other scheme goes over plain HTTP.
            HttpTransportBindingElement transport = address.Scheme == Uri.UriSchemeHttps
                ? new HttpsTransportBindingElement()
                : new HttpTransportBindingElement();
            transport.TransferMode = transferMode;
            // Buffered and streamed calls have separate receive limits in the context, chosen by
            // the transfer mode.
            transport.MaxReceivedMessageSize = buffered ? this.context.MaxReceivedMessageSizeBuffered : this.context.MaxReceivedMessageSizeStreamed;
            transport.MaxBufferPoolSize = this.context.MaxBufferPoolSize;
            if (buffered)
            {
                // MaxBufferSize is an int while the receive limit is a long, so the limit is
                // capped before the cast. For example, a limit of 3,000,000,000 becomes
                // 2,147,483,647 instead of overflowing to a negative size.
                transport.MaxBufferSize = (int)Math.Min(int.MaxValue, transport.MaxReceivedMessageSize);
            }

            // In a custom binding the transport element must come last, after the message encoder.
            var binding = new CustomBinding(new BinaryMessageEncodingBindingElement(), transport);

            var client = new ProductQueryServiceClient(binding, new EndpointAddress(address));
            if (useVersion2)
            {
                // Only the version 2 endpoint gets the compression surrogate.
                client.Endpoint.EndpointBehaviors.Add(new CompressionSurrogateEndpointBehavior());
            }

            // The behavior is added even for an empty token. It then sends no Authorization
            // header.
            client.Endpoint.EndpointBehaviors.Add(new BearerTokenBehavior(accessToken));
            return client;
        }

        /// <summary>
        /// Puts the access token on every request as an Authorization header.
        /// </summary>
        private class BearerTokenBehavior : IEndpointBehavior, IClientMessageInspector
        {
            private readonly string accessToken;

            public BearerTokenBehavior(string accessToken)
            {
                this.accessToken = accessToken;
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
            {
                // Registering itself as a message inspector makes BeforeSendRequest run for every
                // outgoing message on this client.
                clientRuntime.MessageInspectors.Add(this);
            }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }

            public void Validate(ServiceEndpoint endpoint) { }

            public object BeforeSendRequest(ref Message request, IClientChannel channel)
            {
                // With no token the request goes out unchanged, with no Authorization header.
                if (string.IsNullOrEmpty(this.accessToken))
                {
                    return null;
                }

                object property;
                HttpRequestMessageProperty httpRequest;
                // An HTTP request property already on the message is reused, so headers already
                // set on it are kept.
                if (request.Properties.TryGetValue(HttpRequestMessageProperty.Name, out property))
                {
                    httpRequest = (HttpRequestMessageProperty)property;
                }
                else
                {
                    httpRequest = new HttpRequestMessageProperty();
                    request.Properties.Add(HttpRequestMessageProperty.Name, httpRequest);
                }

                // This replaces any Authorization header already present.
                httpRequest.Headers["Authorization"] = string.Format(CultureInfo.InvariantCulture, "Bearer {0}", this.accessToken);
                return null;
            }

            public void AfterReceiveReply(ref Message reply, object correlationState) { }
        }
    }
}
