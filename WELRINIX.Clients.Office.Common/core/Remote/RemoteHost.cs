/*
 * Runs inside the host process as the remoting entry point the parent process talks to. The
 * constructor hooks every intercepted web request to apply the user agent and cookies, and
 * publishes itself as the static Instance. Assigning RemoteHostProvider starts a periodic ping to
 * the parent, and a failed ping force-kills the process. DisconnectObject batches objects and
 * disconnects them together after a quiet period. Dispose, called directly or through
 * RequestShutdown, shares a once-only flag with ForceKill. Each path unregisters from the
 * provider, stops the timers, runs InnerDispose and ends the process, with Dispose doing this
 * after CloseDelay.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Threading;

using WELRINIX.Clients.Office.Common.Exceptions;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Services.Common.Client.Net;

using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Unity.Utility;

using Timer = System.Threading.Timer;

#pragma warning disable 618
namespace WELRINIX.Clients.Office.Common.Remote
{
    /// <summary>
    /// Singleton class in charge of controlling the remoting server instance
    /// </summary>
    public class RemoteHost : MarshalByRefObject, IRemoteHost
    {
        #region Properties

        /// <summary>
        /// Milliseconds. It sets how long Dispose waits before exiting and how long
        /// DisconnectObject waits after the last scheduling call.
        /// </summary>
        public int CloseDelay { get; set; }

        /// <summary>
        /// Ping period in milliseconds. It is read only when the ping timer is created, so it must
        /// be set before RemoteHostProvider is assigned.
        /// </summary>
        public int CallbackFrequency { get; set; }

        public string UserAgentString { get; set; }

        public int? ProcessId { get; set; }

        public string ChannelId { get; set; }

        /// <summary>
        /// Set by Dispose or ForceKill. RemoteUtilities.WaitForRemoteHost treats a host with this
        /// flag set as not ready.
        /// </summary>
        public bool Disposing { get; private set; }

        #endregion // Properties

        #region Constants

        private const int defaultCloseDelay = 3000;

        private const int defaultCallbackFrequency = 60000;

        /// <summary>
        /// Timeout.Infinite for System.Threading.Timer. As a due time or period it disables the
        /// timer.
        /// </summary>
        private const int InfiniteTimeout = -1;

        #endregion // Constants

        #region Private Members

        private IRemoteHostProvider remoteHostProvider;

        private Timer callbackTimer;

        /// <summary>
        /// Once set, no further log writes are attempted for the life of this instance.
        /// </summary>
        private bool loggerFaulted;

        #endregion // Private Members

        #region Constructors

        public RemoteHost()
        {
            this.CloseDelay = defaultCloseDelay;
            this.CallbackFrequency = defaultCallbackFrequency;

            // The callback runs for every intercepted request. cookieContainerProvider is a field
            // initializer, so it is already set when any request arrives. An empty UserAgentString
            // leaves the request's own user agent.
            InterceptedWebRequestCreate.Register(r =>
            {
                if (!string.IsNullOrEmpty(this.UserAgentString))
                {
                    r.UserAgent = this.UserAgentString;
                }

                r.CookieContainer = this.cookieContainerProvider.GetCookieContainer(r.RequestUri);
            });

            // The last constructed instance wins. RemoteObject.DisposeManaged uses it to schedule
            // disconnection.
            Instance = this;
        }

        #endregion // Constructors

        #region Implementation

        /// <summary>
        /// Any exception from logging is swallowed and disables logging, so diagnostics never break
        /// the ping or shutdown paths.
        /// </summary>
        private void LogMessage(string messageFormat, params object[] args)
        {
            try
            {
                if (!this.loggerFaulted && Microsoft.Practices.EnterpriseLibrary.Logging.Logger.IsLoggingEnabled())
                {
                    Microsoft.Practices.EnterpriseLibrary.Logging.Logger.Writer.WriteInfoMessage(messageFormat, args);
                }
            }
            catch (Exception)
            {
                // Logging bricked, bail out.
                this.loggerFaulted = true;
            }
        }

        #endregion // Implementation

        #region Static Methods/Members

        public static RemoteHost Instance { get; private set; }

        public static Dispatcher MainThreadDispatcher { get; set; }

        public static IUnityContainer UnityContainer { get; set; }

        public static bool IsEnabled => Instance != null;

        #endregion // Static Methods/Members

        #region Remote Host Provider Monitoring

        public IRemoteHostProvider RemoteHostProvider
        {
            get
            {
                return this.remoteHostProvider;
            }

            // A non-null value creates the timer only if none exists, so replacing the provider
            // keeps the existing timer and its period. Null stops pinging.
            set
            {
                this.remoteHostProvider = value;
                if (this.remoteHostProvider != null)
                {
                    if (this.callbackTimer == null)
                    {
                        this.callbackTimer = new Timer(
                            unused =>
                            {
                                // Pings stop once shutdown has begun, so an unregistering host is
                                // not killed by a late ping failure.
                                if(this.Disposing) { return; }

                                if (this.remoteHostProvider != null)
                                {
                                    try
                                    {
                                        this.LogMessage("Pinging remote host provider object.");
                                        this.remoteHostProvider.Ping();
                                        this.LogMessage("Pinged remote host provider object.");
                                    }
                                    catch (Exception ex)
                                    {
                                        this.LogMessage("Ping failed: {0}", ex);
                                        ex.HandleException();

                                        // The timer disposes itself from its own callback and is
                                        // cleared, so ForceKill finds no callback timer left to
                                        // dispose.
                                        this.callbackTimer.Dispose();
                                        this.callbackTimer = null;

                                        this.ForceKill("PingFailure");
                                    }
                                }
                            },
                            null, // state
                            this.CallbackFrequency, // dueTime
                            this.CallbackFrequency // period
                        );
                    }
                }
                else
                {
                    if (this.callbackTimer != null)
                    {
                        this.callbackTimer.Dispose();
                        this.callbackTimer = null;
                    }
                }
            }
        }

        #endregion // Remote Host Provider Monitoring

        /// <summary>
        /// For disposal triggered remotely by the remote host provider in case the calling app dies without 
        /// cleaning up properly.  Point of "graceful" exit in case normal cleanup doesn't happen so we don't
        /// leave dead processes running.
        /// </summary>
        /// <remarks>Non-blocking</remarks>
        public void RequestShutdown(string reason)
        {
            if (this.Disposing) return;

            this.LogMessage("RequestShutdown reason={0}", reason);
            this.Dispose();
        }

        /// <summary>
        /// Synchronous counterpart to Dispose: it runs on the caller's thread with no CloseDelay,
        /// and it also disposes the disconnect timer, so any pending disconnections are dropped.
        /// Because it shares _disposeFlag with Dispose, only whichever runs first has any effect.
        /// </summary>
        public void ForceKill(string reason)
        {
            // only do this once
            if (Interlocked.Exchange(ref _disposeFlag, 1) == 1)
            {
                return;
            }

            this.Disposing = true;
            this.LogMessage("ForceKill executing. Reason={0}", reason);

            this.remoteHostProvider?.UnregisterHost(this.ChannelId);

            this.callbackTimer?.Dispose();
            this.callbackTimer = null;

            this.disconnectTimer?.Dispose();
            this.disconnectTimer = null;

            try
            {
                this.InnerDispose();
            }
            catch
            {
                /* no-op */
            }

            try
            {
                Application.Exit();
            }
            catch
            {
                /* no-op */
            }

            try
            {
                System.Diagnostics.Process.GetCurrentProcess().Kill();
            }
            catch
            {
                // Reached only if killing the current process throws.
                Environment.Exit(0);
            }


        }

        #region Wellknown Services

        public T CreateInstance<T>(params object[] args) where T : MarshalByRefObject
        {
            return (T)Activator.CreateInstance(typeof(T), args);
        }

        /// <summary>
        /// The instance is created on the main UI thread through MainThreadDispatcher. The value
        /// returned is whatever obj holds once InvokeOnThread returns.
        /// </summary>
        public T CreateWindowInstance<T>(params object[] args) where T : MarshalByRefObject
        {
            T obj = null;
            CommonUtilities.InvokeOnThread(MainThreadDispatcher, () => obj = this.CreateInstance<T>(args));
            return obj;
        }

        /// <summary>
        /// Gets a well-known service from Unity.
        /// </summary>
        /// <param name="serviceName">Name of the service registration.</param>
        public T GetWellknownService<T>(string serviceName = null)
        {
            // A null name resolves the default unnamed registration. The static UnityContainer
            // must be assigned before any call.
            if (serviceName == null)
            {
                return UnityContainer.Resolve<T>();
            }

            return UnityContainer.Resolve<T>(serviceName);
        }

        #endregion Wellknown Services

        #region Object Disconnect

        /// <summary>
        /// This list also serves as the lock for scheduling and for the disconnect timer callback.
        /// </summary>
        private readonly List<MarshalByRefObject> scheduledDisconnections = new List<MarshalByRefObject>();
        private Timer disconnectTimer;

        // Keep remote instances alive.
        public override object InitializeLifetimeService()
        {
            // Return null to keep object alive 'til we disconnect
            return null;
        }

        // Schedule an object for disconnection
        public void DisconnectObject(MarshalByRefObject obj)
        {
            // Each call restarts the CloseDelay countdown. With a delay of 3000, objects scheduled
            // at 0 ms and 2000 ms are disconnected together at about 5000 ms. Callers block while
            // a batch is being disconnected, because both take the same lock.
            lock (this.scheduledDisconnections)
            {
                this.scheduledDisconnections.Add(obj);
                if (this.disconnectTimer == null)
                {
                    // The single-argument Timer constructor creates a timer that never fires until
                    // Change gives it a due time below.
                    this.disconnectTimer = new Timer(
                        unused =>
                        {
                            bool disconnectingHost = false;
                            try
                            {
                                lock (this.scheduledDisconnections)
                                {
                                    try
                                    {
                                        // When the provider is shutting down, or already
                                        // unreachable, a later failure in the loop is not
                                        // reported.
                                        disconnectingHost = this.RemoteHostProvider.ShuttingDown;
                                    }
                                    catch (System.Runtime.Remoting.RemotingException)
                                    {
                                        // In the signout flow, the remote host is being disconnected *before* this.
                                        // disconnectTimer can get disposed. In this case, all the accesses to the hostProvider 
                                        // will result in remoteException being thrown.
                                        disconnectingHost = true;
                                    }

                                    foreach (var scheduledObj in this.scheduledDisconnections)
                                    {
                                        var res = System.Runtime.Remoting.RemotingServices.Disconnect(scheduledObj);
                                        this.LogMessage("Disconnected object {0} result {1}", scheduledObj.GetHashCode(), res);
                                    }

                                    this.scheduledDisconnections.Clear();
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure part way through the loop skips Clear, so the
                                // remaining objects stay scheduled for the next round.
                                if (!disconnectingHost)
                                {
                                    ex.HandleException();
                                }
                            }
                        });
                }

                // Disable timer
                this.disconnectTimer.Change(InfiniteTimeout, InfiniteTimeout);

                // Schedule a new disconnection
                this.disconnectTimer.Change(this.CloseDelay, InfiniteTimeout);
            }
        }

        #endregion // Object Disconnect

        #region IDisposable

        /// <summary>
        /// The default constructor uses WinInet cookie lookup for each request URI.
        /// </summary>
        private readonly CookieContainerProvider cookieContainerProvider = new CookieContainerProvider();

        /// <summary>
        /// Hook for subclasses. Both callers swallow any exception from it so that process exit
        /// still happens.
        /// </summary>
        protected virtual void InnerDispose()
        {
        }

        /// <summary>
        /// Default scenario for RemoteHost.Dispose(), where the user intends to destroy this remote instance.
        /// </summary>
        /// <remarks>
        /// Because of another silly .NET quirk, the work done in this timer MUST be dispatched off its
        /// thread.  Otherwise it will block when we call application exit thereby putting the host in a 
        /// clean-up limbo where it won't respond and can never close itself (the process normally requires other
        /// activity to close).
        /// </remarks>
        private int _disposeFlag = 0;
        /// <summary>
        /// Interlocked.Exchange lets only the first caller, or ForceKill, proceed, even when called
        /// from several threads.
        /// </summary>
        public void Dispose()
        {
            // only do this once            
            // non blocking check will be used for multi-threaded dispose method
            if (Interlocked.Exchange(ref this._disposeFlag, 1) == 1)
            {
                return;
            }

            Timer timer = null;

            if (this.Disposing) return;

            this.Disposing = true;
            this.LogMessage("Remote host dispose requested.");

            // Unregistering happens at once, so the provider stops tracking this host before the
            // delayed exit.
            this.remoteHostProvider?.UnregisterHost(this.ChannelId);

            // One-shot timer, with a period of InfiniteTimeout, that fires after CloseDelay on a
            // thread-pool thread. Its first step disposes the timer itself.
            timer = new Timer(
                state1 =>
                {
                    timer.Dispose();

                    if (this.callbackTimer != null)
                    {
                        this.callbackTimer.Dispose();
                        this.callbackTimer = null;
                    }

                    try
                    {
                        this.InnerDispose();
                    }
                    catch
                    {
                        /* no-op */
                    }

                    try
                    {
                        Application.Exit();
                    }
                    catch
                    {
                        /* no-op */
                    }

                    try
                    {
                        System.Diagnostics.Process.GetCurrentProcess().Kill();
                    }
                    catch
                    {
                        // Reached only if killing the current process throws.
                        Environment.Exit(0);
                    }
                },
                null, // state
                CloseDelay, // dueTime
                InfiniteTimeout // period
            );
        }

        #endregion // IDisposable
    }
}
#pragma warning restore 618
