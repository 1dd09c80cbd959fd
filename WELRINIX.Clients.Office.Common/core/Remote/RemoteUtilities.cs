using System;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Threading;
using WELRINIX.Clients.Office.Common.Exceptions;

namespace WELRINIX.Clients.Office.Common.Remote
{
    /// <summary>
    /// Set of utilities and settings for marshalling between this process and the remote host process.
    /// </summary>
    public static class RemoteUtilities
    {
        #region Properties

        /// <summary>
        /// Used for initial lease time, renew-on-call time and sponsor registration alike.
        /// </summary>
        public static readonly TimeSpan LeaseTerm = TimeSpan.FromSeconds(60);

        #endregion // Properties

        #region Extensions

        #region Lease Management

        /// <summary>
        /// Extension method for registering an ISponsor on a MarshalByRefObject.
        /// </summary>
        public static bool Sponsor(this ISponsor sponsor, object target)
        {
            // Returns false when the target is not a MarshalByRefObject or has no lease, e.g.
            // under an infinite lease.
            var o = target as MarshalByRefObject;
            if (o != null)
            {
                var lifetime = (ILease)RemotingServices.GetLifetimeService(o);
                if (lifetime != null)
                {
                    lifetime.Register(sponsor, LeaseTerm);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Extension method for unregistering an ISponsor on a MarshalByRefObject.
        /// </summary>
        public static bool Unsponsor(this ISponsor sponsor, object target)
        {
            var o = target as MarshalByRefObject;
            if (o != null)
            {
                var lifetime = (ILease)RemotingServices.GetLifetimeService(o);
                if (lifetime != null)
                {
                    lifetime.Unregister(sponsor);
                    return true;
                }
            }

            return false;
        }

        #endregion // Lease Management

        #region Channel management

        /// <summary>
        /// Thirty-two hex digits with no hyphens, usable as both channel and event name.
        /// </summary>
        public static string CreateChannelId() => Guid.NewGuid().ToString("N");

        /// <summary>
        /// Without an id, a random channel name is used, so each process gets its own pipe.
        /// </summary>
        public static void RegisterChannel(string channelId = null)
        {
            if (channelId == null)
            {
#pragma warning disable 618
                channelId = CreateChannelId();
#pragma warning restore 618
            }

            var serverSinkProvider = new BinaryServerFormatterSinkProvider();
            var clientSinkProvider = new BinaryClientFormatterSinkProvider();

            // Full filtering is needed to receive object references as arguments, such as the
            // provider assigned to RemoteHostProvider.
            serverSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;

            string currentUser;
            // Only the current Windows account is authorised to connect to this pipe.
            using (var identity = WindowsIdentity.GetCurrent())
            {
                currentUser = identity.Name;
            }

            ChannelServices.RegisterChannel(
                new IpcChannel(new System.Collections.Hashtable
                {
                    ["name"] = channelId,
                    ["portName"] = channelId,
                    ["authorizedGroup"] = currentUser,
                    ["exclusiveAddressUse"] = true,
                },
                clientSinkProvider,
                serverSinkProvider),
                false);
        }

        /// <summary>
        /// Whether a named event set in the host process is seen here. Under Mono named events
        /// stay inside their process, so the ready signal has to be read from the channel instead.
        /// </summary>
        public static bool NamedEventsCrossProcesses => Type.GetType("Mono.Runtime") == null;

        /// <summary>
        /// Waits until the host process answers on its channel, as its ready event would tell;
        /// fails when the process ends first.
        /// </summary>
        public static void WaitForRemoteHost(string url, Process process, CancellationToken cancellationToken)
        {
            // Polls every 50 ms. It throws on cancellation, and also throws if the process exits
            // before it answers.
            while (true)
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (process.HasExited)
                {
                    throw new OfficeException("Remote host process exited before it was ready");
                }

                try
                {
                    // GetObject only builds a proxy. Reading Disposing is the first call to reach
                    // the host, and errors while it is not yet listening are retried.
                    var remoteHost = (IRemoteHost)Activator.GetObject(typeof(IRemoteHost), url);
                    // A host that is already disposing keeps the loop waiting.
                    if (!remoteHost.Disposing)
                    {
                        return;
                    }
                }
                catch (RemotingException)
                {
                }
                catch (System.IO.IOException)
                {
                }
                catch (System.Net.Sockets.SocketException)
                {
                }

                Thread.Sleep(50);
            }
        }

        #endregion // Channel Management

        #endregion // Extensions
    }
}
