/*
 * Launches the separate remote host executable and connects to it over .NET Remoting IPC,
 * returning a configured IRemoteHost proxy. Create starts the process with a fresh channel id and
 * waits on a named event with the same id. It then obtains the proxy and pushes close delay,
 * callback frequency, user agent and a reference to this provider into it. The provider is itself
 * a MarshalByRefObject with unlimited lifetime, so the host can call back into it. MetadataManager
 * must be injected before the first Create, because the two lazy settings read from it.
 */
using System;
using System.Activities;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common.LegacyStorage;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using System.Globalization;
using System.IO;
using Microsoft.Practices.Unity;


namespace WELRINIX.Clients.Office.Common.Remote
{
    public class RemoteHostProvider : MarshalByRefObject, IRemoteHostProvider, IDisposable
    {
        private static readonly string remoteHostPath;
        private readonly Lazy<int> closeDelay;
        private readonly Lazy<int> callbackFrequency;

        static RemoteHostProvider()
        {
            var filepath = Assembly.GetExecutingAssembly().CodeBase;
            if (filepath.StartsWith("file:///"))
            {
                filepath = filepath.Substring("file:///".Length);
            }
            remoteHostPath = Path.Combine(Path.GetDirectoryName(filepath),
                "WELRINIX.Clients.Office.Host.exe");
            //
            // Helper to make sure the Global client channel is registered for IPC in ths process
            //
            RemoteUtilities.RegisterChannel(null);
        }

        /// <summary>
        /// Set by Unity property injection after construction, not by the constructor.
        /// </summary>
        [Microsoft.Practices.Unity.Dependency]
        public MetadataManager MetadataManager { get; set; }

        private readonly ISettingsProvider registrySettingsProvider = new RegistrySettingsProvider();

        public RemoteHostProvider()
        {
            // Deferred so that MetadataManager is read on first use, not in the constructor while
            // the injected property is still unset; the true flag makes the one-time load
            // thread-safe.
            closeDelay = new Lazy<int>(() =>
                MetadataManager.GetObject<int>(MetadataType.GlobalSettings, "RemoteHostCloseDelay"),
                true);
            callbackFrequency = new Lazy<int>(() =>
                MetadataManager.GetObject<int>(MetadataType.GlobalSettings, "RemoteHostCallbackFrequency"),
                true);
        }

        public IRemoteHost Create(CancellationToken cancellationToken)
        {
            try
            {
                // One id names the IPC endpoint, the wait handle and the host's command-line
                // argument, so both processes agree on them.
                var channelId = RemoteUtilities.CreateChannelId();
                var remoteObjectAddress = string.Format(
                    CultureInfo.InvariantCulture, "ipc://{0}/RemoteHost", channelId);

                // Created unsignalled before the process starts, so a signal from the host cannot
                // be missed; as a manual-reset event, it stays set once signalled.
                using (var remoteHostReadyEvent = new EventWaitHandle(false, EventResetMode.ManualReset, channelId))
                {
                    var process = new Process
                    {
                        StartInfo =
                        {
                            FileName = remoteHostPath,
                            Arguments = channelId
                        },
                    };
                    if (process.Start() == false)
                    {
                        throw new OfficeException("Remote host process failed to start");
                    }

                    // Blocks, pumping window messages, until the event is set or cancellation is
                    // requested.
                    remoteHostReadyEvent.WaitWithMessagePump(cancellationToken);

                    // Only builds a proxy; the first property assignment below is the first real
                    // call to the host, so connection failures surface there.
                    var host = (IRemoteHost)Activator.GetObject(typeof(IRemoteHost), remoteObjectAddress);
                    try
                    {
                        host.CloseDelay = closeDelay.Value;
                        host.CallbackFrequency = callbackFrequency.Value; 
                        host.UserAgentString = registrySettingsProvider.UserAgentString;
                        host.RemoteHostProvider = this;
                        return host;
                    }
                    catch (Exception)
                    {
                        // Disposes the half-configured host before rethrowing.
                        host.Dispose();
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above, including the OfficeException for a failed
                // start, reaches the caller wrapped in RemoteHostActivationException.
                throw new RemoteHostActivationException(ex);
            }
        }

        /// <summary>
        /// Does nothing but write an info log entry, and only when logging is enabled.
        /// </summary>
        public void Ping()
        {
            if (Logger.IsLoggingEnabled())
            {
                Logger.Writer.WriteInfoMessage("RemoteHostProvider::Ping");
            }
        }

        /// <summary>
        /// Becomes true only through Dispose and is never reset.
        /// </summary>
        public bool ShuttingDown { get; private set; }

		//
		// Help out ipc framework by ensuring our IRemoteHostProvider service doesn't
		// die before the remote host
		//
		public override Object InitializeLifetimeService()
		{
			//
			// Reterning null here means to never give up until
			// the chanel is explicitly disposed.
			//
			return null;
		}

        public void Dispose()
        {
            // Only marks shutdown; it does not touch hosts already created or the channel.
            this.ShuttingDown = true;
        }
    }
}
