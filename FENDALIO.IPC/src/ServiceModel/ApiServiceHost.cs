/*
 * Base for WCF service hosts and source of the named-pipe binding they use: no transport security,
 * a 128 MB (134,217,728-byte) message limit, unlimited timeouts and reader quotas at their
 * maximum.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace FENDALIO.IPC.ServiceModel
{
    public abstract class ApiServiceHost : ServiceHost
    {
        private const long OneHundredAndTwentyEightMegaBytesInBytes = 128L * 1024 * 1024;

        protected ApiServiceHost(Type serviceType, params Uri[] baseAddresses)
            : base(serviceType, baseAddresses)
        {
        }

        public static CustomBinding CreateBinding()
        {
            var binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
            {
                MaxReceivedMessageSize = OneHundredAndTwentyEightMegaBytesInBytes,
                ReceiveTimeout = TimeSpan.MaxValue,
                SendTimeout = TimeSpan.MaxValue,
                OpenTimeout = TimeSpan.MaxValue,
                CloseTimeout = TimeSpan.MaxValue
            };

            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            binding.ReaderQuotas.MaxDepth = int.MaxValue;
            binding.ReaderQuotas.MaxNameTableCharCount = int.MaxValue;
            binding.ReaderQuotas.MaxBytesPerRead = int.MaxValue;

            // Wrapping the binding in a CustomBinding exposes the named-pipe transport element,
            // whose connection-pool settings NetNamedPipeBinding does not surface itself.
            CustomBinding cb = new CustomBinding(binding);

            NamedPipeConnectionPoolSettings s = cb.Elements.Find<NamedPipeTransportBindingElement>().ConnectionPoolSettings;
            // TimeSpan.MaxValue keeps pooled connections from being dropped for idleness, in line
            // with the unlimited send and receive timeouts above.
            s.IdleTimeout = TimeSpan.MaxValue;
            s.MaxOutboundConnectionsPerEndpoint = 0;

            return cb;
        }
    }
}
