/*
 * Wraps a target in a MarshalByRefObject that acts as a remoting lease sponsor for it. The
 * constructor registers this sponsor through RemoteUtilities, and each Renewal call grants
 * RemoteUtilities.LeaseTerm. Dispose unregisters the sponsor. Verbose logging is best-effort and
 * stops for the life of the instance after its first failure.
 */
using System;
using System.Threading;

using Microsoft.Practices.EnterpriseLibrary.Logging;

using Microsoft.Practices.Unity;

using System.Runtime.Remoting.Lifetime;

using WELRINIX.Clients.Office.Common.Models;

namespace WELRINIX.Clients.Office.Common.Remote
{
    public class RemoteReference<T> : MarshalByRefObject, IDisposable, ISponsor
    {
        [NonSerialized]
        readonly T target;
        public T Target { get { return target; } }

        /// <summary>
        /// Set once logging throws. After that, WriteMessage returns at once on every later call.
        /// </summary>
        bool unityFaulted = false;

        #region Messages
        void WriteMessage(string messageFormat, params object[] args)
        {
            try
            {
                if (unityFaulted) return;

                if (Logger.IsLoggingEnabled())
                {
                    Logger.Writer.WriteVerboseMessage(messageFormat, args);
                }
            }
            catch (Exception)
            {
                // cannot access UI thread to log
                unityFaulted = true;
            }
        }
        #endregion

        public RemoteReference(T target)
        {
            this.target = target;

            // Logs only when RemoteUtilities reports that the sponsor was registered.
            if (RemoteUtilities.Sponsor(this, target))
                WriteMessage("Created lease [{0}]", this.GetHashCode());
        }

        #region ISponsor Members

        public TimeSpan Renewal(ILease lease)
        {
            WriteMessage("Renewing lease [{0}] remaining: [{1}] state: [{2}] thread id: [{3}]",
                this.GetHashCode(),
                lease.CurrentLeaseTime,
                lease.CurrentState,
                Thread.CurrentThread.ManagedThreadId);

            // Every renewal grants the same fixed term, whatever time the lease has left.
            return RemoteUtilities.LeaseTerm;
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Logs only when RemoteUtilities reports that the sponsor was removed.
            if (RemoteUtilities.Unsponsor(this, this.Target))
                WriteMessage("Unsponsored [{0}]", this.GetHashCode());
        }

        #endregion
    }
}
