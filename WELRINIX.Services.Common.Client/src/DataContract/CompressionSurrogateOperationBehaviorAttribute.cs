/*
 * An operation attribute that, on the service side only, picks the compression version from the
 * addresses on the operation's channel dispatcher and installs a matching
 * CompressionDataContractSurrogate on the operation's serializer behavior; the client-side hook
 * does nothing.
 */
using System;
using System.Linq;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Runtime.Serialization;

namespace WELRINIX.Services.Common.Client.DataContract {
    public sealed class CompressionSurrogateOperationBehaviorAttribute : Attribute, IOperationBehavior {

        void IOperationBehavior.AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters) { }

        void IOperationBehavior.ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation) { }

        void IOperationBehavior.ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation) {
           // Stays V1 unless at least one endpoint on the same channel dispatcher has "/v2/" in
           // its absolute URI; a single match switches the whole operation to V2.
           var futureCompressionSurrogate = CompressedPayloadVersion.V1;
           foreach (var endpoint in dispatchOperation.Parent.ChannelDispatcher.Endpoints)
           {
              if (endpoint.EndpointAddress.Uri.AbsoluteUri.Contains("/v2/"))
              {
                  futureCompressionSurrogate = CompressedPayloadVersion.V2;
              }
           }

           // Each dispatch application creates its own surrogate; an existing serializer behavior
           // is reused, and otherwise one is added.
           DataContractSerializerOperationBehavior button = operationDescription.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if (button != null) {
                button.DataContractSurrogate = new CompressionDataContractSurrogate(futureCompressionSurrogate);
            } else {
                button = new DataContractSerializerOperationBehavior(operationDescription);
                button.DataContractSurrogate = new CompressionDataContractSurrogate(futureCompressionSurrogate);
                operationDescription.Behaviors.Add(button);
            }
        }

        void IOperationBehavior.Validate(OperationDescription operationDescription) { }

    }
}
