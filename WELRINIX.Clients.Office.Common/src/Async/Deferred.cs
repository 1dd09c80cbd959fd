/*
 * A promise that is settled once, by a result, an exception or cancellation. Promise is created
 * unstarted. The first call to Resolve, Reject, Cancel or CancelIfRequested, or disposal, stores
 * the outcome under a lock and starts the task. The task then returns the result, rethrows the
 * exception, or throws if the constructor's token has been cancelled.
 */
namespace WELRINIX.Clients.Office.Common.Async
{
    using WELRINIX.Clients.Office.Common.Dispose;
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

    public class Deferred<T> : Disposable
    {
        #region Private Fields

        /// <summary>
        /// This is guarded by lock(this). Once it is true, later Resolve or Reject calls are
        /// ignored, so Promise.Start runs only once.
        /// </summary>
        private bool settled = false;
        private readonly CancellationToken cancellationToken;

        private T result;
        private Exception exception;

        #endregion

        #region Public Properties

        public bool Settled
        {
            get
            {
                lock (this)
                {
                    return this.settled;
                }
            }
        }

        public Task<T> Promise { get; private set; }

        #endregion

        #region Constructors

        public Deferred(CancellationToken cancellationToken)
        {
            this.cancellationToken = cancellationToken;

            this.Promise = new Task<T>(() =>
            {
                // The token check comes first, so a cancelled token overrides a stored result or
                // exception.
                this.cancellationToken.ThrowIfCancellationRequested();

                if (this.exception != null)
                {
                    this.exception.HandleException(true, false);
                    throw this.exception;
                }

                return this.result;
            }, CancellationToken.None, TaskCreationOptions.None);

            this.Promise.HandleExceptions(false);
        }

        #endregion

        #region Private methods

        private void Settle()
        {
            // An ObjectDisposedException from Start is swallowed; the outcome stays recorded.
            try
            {
                this.Promise.Start();
            }
            catch (ObjectDisposedException)
            { }
        }

        #endregion

        #region Public methods

        public void Resolve(T result = default(T))
        {
            lock (this)
            {
                if (!this.settled)
                {
                    this.result = result;
                    this.settled = true;
                    this.Settle();
                }
            }
        }

        public void Reject(Exception exception)
        {
            lock (this)
            {
                if (!this.settled)
                {
                    this.exception = exception;
                    this.settled = true;
                    this.Settle();
                }
            }
        }

        public void Cancel()
        {
            this.Reject(new OperationCanceledException());
        }

        /// <summary>
        /// Rejects with the token's own OperationCanceledException only when cancellation was
        /// requested; otherwise it does nothing.
        /// </summary>
        public void CancelIfRequested(CancellationToken cancellationToken)
        {
            try
            {
                cancellationToken.ThrowIfCancellationRequested();
            }
            catch (OperationCanceledException e)
            {
                this.Reject(e);
            }
        }

        #region Overriden Methods

        /// <summary>
        /// Disposing an unsettled Deferred rejects its promise with OperationCanceledException; a
        /// settled one is left unchanged.
        /// </summary>
        public override void DisposeManaged()
        {
            this.Cancel();
        }

        #endregion

        #endregion
    }
}
