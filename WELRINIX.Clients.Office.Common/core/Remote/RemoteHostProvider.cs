/*
 * Runs in the parent process and launches and tracks host processes. The static constructor finds
 * the host executable next to this assembly and registers this process's IPC channel. Create
 * starts a host with a new channel id, waits until it is ready, connects to it over IPC and
 * configures it, then records it by channel id. Hosts call back through Ping and UnregisterHost.
 * Dispose asks every tracked host to shut down and disconnects this object from remoting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using System.Threading.Tasks;
using WELRINIX.Clients.Office.Common.Diagnostics;
using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.LegacyStorage;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using System.Reflection;
using System.Globalization;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Utility;

#pragma warning disable 618
namespace WELRINIX.Clients.Office.Common.Remote
{
    /// <summary>
    /// Spun off as child process, is used to manage the RemoteHost objects.
    /// </summary>
    public class RemoteHostProvider : MarshalByRefObject, IRemoteHostProvider
    {
        #region Constructors

        static RemoteHostProvider()
        {
            #pragma warning disable 612
            // CodeBase is a URI. A file URI is turned into a local path so Path can take its
            // directory.
            var path = Assembly.GetExecutingAssembly().CodeBase;
            #pragma warning restore 612
            if (path.StartsWith("file:///"))
            {
                path = new Uri(path).LocalPath;
            }

            remoteHostPath = Path.Combine(Path.GetDirectoryName(path), "WELRINIX.Clients.Office.Host.exe");
            // With no id given, a random GUID names this process's channel.
            RemoteUtilities.RegisterChannel();
        }

        public RemoteHostProvider()
        {
            // Lazy defers reading the settings until the first Create, after Unity has injected
            // MetadataManager. Missing settings read as 0.
            this.closeDelay = new Lazy<int>(() => this.MetadataManager.GetObject<int>(MetadataType.Settings, "RemoteHostCloseDelay"), isThreadSafe: true);
            this.callbackFrequency = new Lazy<int>(() => this.MetadataManager.GetObject<int>(MetadataType.Settings, "RemoteHostCallbackFrequency"), isThreadSafe: true);
        }

        #endregion // Constructors

        #region Properties

        [Dependency]
        public MetadataManager MetadataManager { get; set; }

        public IRemoteHost Create(CancellationToken cancellationToken)
        {
            try
            {
                // One GUID in "N" form (32 hex digits) serves as the process argument, the named
                // ready event and the IPC port name.
                var channelId = RemoteUtilities.CreateChannelId();
                var url = string.Format(CultureInfo.InvariantCulture, "ipc://{0}/RemoteHost", channelId);

                // The manual-reset event is created unsignaled before the process starts, so a
                // host signal cannot be missed.
                using (var signal = new EventWaitHandle(false, EventResetMode.ManualReset, channelId))
                {
                    // Create new host process
                    var p = new Process();
                    p.StartInfo.FileName  = remoteHostPath;
                    p.StartInfo.Arguments = channelId;
                    // Lets the executable start directly and use the given arguments without the
                    // shell.
                    p.StartInfo.UseShellExecute = false;

                    if (!p.Start())
                    {
                        throw new OfficeException("Remote host process failed to start");
                    }

                    // Make sure the remote instances our mother ship spins up will get nuked if we die suddenly

                    if (this.MetadataManager.GetObject<bool>(MetadataType.Settings, "UseChildProcessTracker"))
                    {
                        ChildProcessTracker.Init();
                        ChildProcessTracker.AddProcess(p);
                    }

                    // Where named events cross processes, the code waits on the event. Otherwise
                    // it polls the channel on a worker thread until the host answers or exits.
                    if (RemoteUtilities.NamedEventsCrossProcesses)
                    {
                        CommonUtilities.WaitWithMessagePump(signal, cancellationToken, null);
                    }
                    else
                    {
                        Task.Run(() => RemoteUtilities.WaitForRemoteHost(url, p, cancellationToken)).WaitWithMessagePump(cancellationToken);
                    }

                    // Hook up the remote host to this instance for callbacks, error handling, etc...
                    IRemoteHost remoteHost = (IRemoteHost) Activator.GetObject(typeof(IRemoteHost), url);
                    try
                    {
                        // Both values must be nonzero to be applied. For example, a close delay of
                        // 5000 with a frequency of 0 leaves the host at its defaults of 3000 and
                        // 60000.
                        if (this.closeDelay.Value != 0 && this.callbackFrequency.Value != 0)
                        {
                            remoteHost.CloseDelay = this.closeDelay.Value;
                            remoteHost.CallbackFrequency = this.callbackFrequency.Value;
                        }

                        remoteHost.UserAgentString = this.registrySettingsProvider.UserAgentString;
                        // Assigning the provider starts the host's ping timer, so
                        // CallbackFrequency must already be set above.
                        remoteHost.RemoteHostProvider = this;
                        remoteHost.ProcessId = p.Id;
                        remoteHost.ChannelId = channelId;

                        lock (this._hostsLock)
                        {
                            // The indexer replaces any entry with the same channel id instead of
                            // throwing.
                            this._remoteHosts[channelId] = remoteHost;
                        }

                        return remoteHost;
                    }
                    catch (Exception)
                    {
                        // A host that was only partly configured is shut down before the error
                        // propagates to the outer catch.
                        remoteHost.Dispose();
                        throw;
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including cancellation and the failed-start exception above,
                // reaches callers as RemoteHostActivationException.
                throw new RemoteHostActivationException(ex);
            }
        }

        /// <summary>
        /// Hosts call this on their CallbackFrequency timer. A successful remote call is the
        /// liveness signal, and an exception seen by a host makes it force-kill itself.
        /// </summary>
        public void Ping()
        {
            if(Microsoft.Practices.EnterpriseLibrary.Logging.Logger.IsLoggingEnabled())
            {
                Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage("RemoteHostProvider::Ping");
            }
        }

        /// <summary>
        /// Read by a host's disconnect timer to decide whether disconnect errors are expected.
        /// </summary>
        public bool ShuttingDown { get; private set; }

        // Keep remote instances alive.
        public override object InitializeLifetimeService()
        {
            // Return null to keep object alive 'til we disconnect
            return null;
        }

        private static readonly string remoteHostPath;
        private readonly Lazy<int> closeDelay;
        private readonly Lazy<int> callbackFrequency;

        #endregion // RemoteHostProvider

        #region Host Process Management

        /// <summary>
        /// Keyed by channel id. Entries are added by Create and removed by UnregisterHost or
        /// Dispose.
        /// </summary>
        private readonly Dictionary<string, IRemoteHost> _remoteHosts = new Dictionary<string, IRemoteHost>();

        private readonly object _hostsLock = new object();

        private readonly ISettingsProvider registrySettingsProvider = new RegistrySettingsProvider();

        /// <summary>
        /// An id that is not present is ignored.
        /// </summary>
        public void UnregisterHost(string id)
        {
            if(_remoteHosts == null)
            {
                return;
            }

            lock (this._hostsLock)
            {
                _remoteHosts.Remove(id);
            }
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // Set first so that hosts disconnecting during shutdown do not report errors.
            this.ShuttingDown = true;
            if(this._remoteHosts == null)
            {
                return;
            }

            List<IRemoteHost> childrenToRecycle;

            lock(_hostsLock)
            {
                // The snapshot is taken under the lock, so the remote RequestShutdown calls below,
                // which may call UnregisterHost back, run without holding _hostsLock.
                childrenToRecycle = new List<IRemoteHost>(_remoteHosts.Values);
                _remoteHosts.Clear();
            }

            // We are shutting down, clear the list and tell the children to shut down too
            foreach(var child in childrenToRecycle)
            {
                if (child != null)
                {
                    try
                    {
                        child.RequestShutdown("RemoteHostProvider Dispose");
                    }
                    catch
                    {
                        /* no-op */
                    }
                }
            }

            // Make sure this object goes away immediately so clients can reconnect/re-activate without getting this dying object
            try { RemotingServices.Disconnect(this); } catch { /* no-op */ }
        }

        #endregion // IDisposable
    }
}
#pragma warning restore 618
