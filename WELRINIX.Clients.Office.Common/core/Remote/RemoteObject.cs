using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Lifetime;
using System.Security.Permissions;

using WELRINIX.Clients.Office.Common.Dispose;
using Microsoft.Practices.EnterpriseLibrary.Logging;

#pragma warning disable 618
namespace WELRINIX.Clients.Office.Common.Remote
{
    /// <summary>
    /// Base class that supports remoting and object disposal.
    /// </summary>
    public abstract class RemoteObject : MarshalByRefObject, IDisposableImpl
    {
        #region Constructors

        /// <summary>
        /// ctor (default)
        /// </summary>
        /// <param name="useInfiniteLease"></param>
        protected RemoteObject(bool useInfiniteLease = true)
        {
            // Defaults to an infinite lease.
            this.UseInfiniteLease = useInfiniteLease;
        }

        #endregion // Constructors

        #region Properties

        // MSDN (http://msdn.microsoft.com/en-us/library/c5b5wfsf.aspx): This method is used 
        // to control the lifetime policy for this instance. 
        //
        // This method is called when the lease manager requests an initial 
        // lease for this object. 
        // By providing a lifespan lease, this allows the object to determine its own 
        // lease properties.
        //
        // A return value of "null" is a lifespan lease that will never expire, 
        // hence "UseInfiniteLease = true". 
        //
        public bool UseInfiniteLease { get; private set; }

        #endregion // Properties

        #region Object Implementation

        /// <summary>
        /// With a finite lease, it starts at LeaseTerm (60 s) and renews to 60 s on each call.
        /// Lease properties can only be set while the lease is in the Initial state.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            if (this.UseInfiniteLease)
                return null;

            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = RemoteUtilities.LeaseTerm;
                lease.RenewOnCallTime = RemoteUtilities.LeaseTerm;
            }
            return lease;
        }

        #endregion // Object Implementation

        #region Dispose

        /// <summary>
        /// Exceptions are logged, not rethrown, because an exception escaping a finalizer
        /// terminates the process.
        /// </summary>
        ~RemoteObject()
        {
            try
            {
                DisposableImpl.Dispose(this, ref this.disposed, false);
            }
            catch(Exception e)
            {
                Logger.Write("Error disposing remote objected: {0}", e.ToString());
            }
        }

        #endregion // Dispose

        #region IDisposableImpl

        private int disposed;

        #region Properties

        public bool IsDisposed
        {
            get { return DisposableImpl.IsDisposed(this, ref this.disposed); }
        }

        #endregion // Properties

        #region Implementation

        // IDisposableImpl implementation

        // See Fxcop::CA1063 MSDN link for full IDisposable pattern see for full IDisposable Pattern

        public virtual void DisposeManaged()
        {
            // Inside a host process, disconnection is queued and happens CloseDelay ms later.
            // Elsewhere it does nothing.
            if(RemoteHost.Instance != null)
            {
                RemoteHost.Instance.DisconnectObject(this);
            }
        }

        public virtual void DisposeUnmanaged() { }

        #endregion


        #region IDisposable

        /// <summary>
        /// Never throws; failures are only logged.
        /// </summary>
        public void Dispose()
        {
            try
            {
                DisposableImpl.Dispose(this, ref this.disposed, true);
            }
            catch (Exception e)
            {
                Logger.Write("Error disposing remote objected: {0}", e.ToString());
            }
        }

        #endregion // IDisposable

        #endregion // IDisposable
    }
}
#pragma warning restore 618
