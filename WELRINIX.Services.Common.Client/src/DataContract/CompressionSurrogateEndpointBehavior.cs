/*
 * An endpoint behavior, also registrable from configuration as a behavior extension, that puts one
 * V2 CompressionDataContractSurrogate on every operation of the endpoint's contract, on both the
 * service side and the client side. Each operation's DataContractSerializerOperationBehavior
 * receives the surrogate, and a new one is added when the operation has none, so the compressed
 * wire form applies to every operation's messages.
 */
using System;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Runtime.Serialization;
using System.ServiceModel.Configuration;

namespace WELRINIX.Services.Common.Client.DataContract {
    public class CompressionSurrogateEndpointBehavior : BehaviorExtensionElement, IEndpointBehavior 
    {
        /// <summary>
        /// Created once per behavior instance and shared by all the operations it is applied to.
        /// </summary>
        readonly IDataContractSurrogate surrogate;

        public CompressionSurrogateEndpointBehavior() 
        {
            // The version is fixed at V2, so endpoints using this behavior always send
            // FunctionResponse arrays in the condensed binary form.
            surrogate = new CompressionDataContractSurrogate(CompressedPayloadVersion.V2);
        }

        public void Validate(ServiceEndpoint endpoint) { }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) {
            foreach (OperationDescription operation in endpoint.Contract.Operations) {
                var dataContractBehavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (dataContractBehavior == null) {
                    dataContractBehavior = new DataContractSerializerOperationBehavior(operation){
                        DataContractSurrogate = surrogate
                    };
                    operation.Behaviors.Add(dataContractBehavior);
                } else {
                    dataContractBehavior.DataContractSurrogate = surrogate;
                }
            }
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) {
            foreach (var operation in endpoint.Contract.Operations) {
                var dataContractBehavior = operation.Behaviors.Find<DataContractSerializerOperationBehavior>();
                if (dataContractBehavior == null) {
                    dataContractBehavior = new DataContractSerializerOperationBehavior(operation){
                        DataContractSurrogate = surrogate
                    };
                    operation.Behaviors.Add(dataContractBehavior);
                } else {
                    dataContractBehavior.DataContractSurrogate = surrogate;
                }
            }
        }

        /// <summary>
        /// Configuration gets a fresh behavior, and with it a fresh surrogate, each time it builds
        /// one.
        /// </summary>
        protected override object CreateBehavior() {
            return new CompressionSurrogateEndpointBehavior();
        }

        public override Type BehaviorType {
            get { return typeof(CompressionSurrogateEndpointBehavior); }
        }
    }
}
