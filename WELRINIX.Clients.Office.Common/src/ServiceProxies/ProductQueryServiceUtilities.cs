using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using WELRINIX.Clients.Office.Common.Proxies;

namespace WELRINIX.Clients.Office.Common.ServiceProxies
{
    /// <summary>
    /// Runs one call on a product query client made by the factory, closing the client after it
    /// (aborting it when the channel faulted).
    /// </summary>
    public static class ProductQueryServiceUtilities
    {
        public static T ExecuteRequestWithRedirects<T>(ProductQueryServiceClientFactory factory,
            Func<ProductQueryServiceClientFactory, ProductQueryServiceClient> clientForRedirect,
            Func<ProductQueryServiceClient, T> request)
        {
            var client = clientForRedirect(factory);
            try
            {
                return request(client);
            }
            finally
            {
                if (client.State == CommunicationState.Faulted)
                {
                    client.Abort();
                }
                else
                {
                    client.Close();
                }
            }
        }
    }

    /// <summary>
    /// Reads the binary-serialized parts of a streamed product query response, one after another.
    /// </summary>
    public static class SerializationUtilities
    {
        public static T ReadBinary<T>(Stream stream)
        {
            return (T)new BinaryFormatter().Deserialize(stream);
        }
    }
}
