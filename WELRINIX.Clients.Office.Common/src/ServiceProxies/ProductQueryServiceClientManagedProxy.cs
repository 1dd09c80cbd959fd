using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ServiceLocation;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Security;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Common.ServiceProxies
{
    /// <summary>
    /// Calls the product query service with a client made for each call, carrying the signed-in
    /// user's access token; Dispose aborts the calls still running.
    /// </summary>
    public class ProductQueryServiceClientManagedProxy : IDisposable
    {
        private readonly ProductQueryServiceClientFactory clientFactory;
        /// <summary>
        /// These are the clients whose calls may still be running, so Dispose can abort them. The
        /// set is only touched under a lock on itself.
        /// </summary>
        private readonly HashSet<ProductQueryServiceClient> openClients = new HashSet<ProductQueryServiceClient>();
        private bool disposed;

        public ProductQueryServiceClientManagedProxy(ProductQueryServiceClientFactory clientFactory)
        {
            this.clientFactory = clientFactory;
        }

        private ProductQueryServiceClient OpenClient()
        {
            // The token is read on each call, so every client carries the token current at that
            // moment.
            var accessToken = ServiceLocator.Current.GetInstance<SecurityProvider>().AccessToken;
            var client = this.clientFactory.CreateClient(TransferMode.Buffered, false, accessToken);
            // The disposed check shares the lock with Dispose. A client made while Dispose runs is
            // aborted here instead of being left running untracked.
            lock (this.openClients)
            {
                if (this.disposed)
                {
                    client.Abort();
                    throw new ObjectDisposedException(nameof(ProductQueryServiceClientManagedProxy));
                }
                this.openClients.Add(client);
            }
            return client;
        }

        private void CloseClient(ProductQueryServiceClient client)
        {
            lock (this.openClients)
            {
                this.openClients.Remove(client);
            }
            // A faulted channel cannot be closed cleanly, so it is aborted instead.
            if (client.State == CommunicationState.Faulted)
            {
                client.Abort();
            }
            else
            {
                client.Close();
            }
        }

        public ProductQueryRequest ExecuteConvertQuery(QueryData queryData)
        {
            var client = this.OpenClient();
            try
            {
                return client.ExecuteConvertQuery(queryData);
            }
            finally
            {
                this.CloseClient(client);
            }
        }

        /// <summary>
        /// Sends the request; onStart and onEnd run around the call, onError gets a failure (true
        /// when it handled it) and onResults a reader of the response.
        /// </summary>
        public Task BeginExecuteFunctionsRequestTask(CancellationToken cancellationToken, FunctionsRequest request, Action onStart, Action onEnd,
            Func<Exception, bool> onError, Action<Func<FunctionsResponse>> onResults)
        {
            // onStart runs first, and every path below ends with exactly one call to onEnd.
            onStart();
            ProductQueryServiceClient client;
            Task<FunctionsResponse> call;
            try
            {
                client = this.OpenClient();
                call = cancellationToken.FromAsync(client.BeginExecuteFunctionsRequest(request, null, null), client.EndExecuteFunctionsRequest);
            }
            catch (Exception ex)
            {
                onEnd();
                if (!onError(ex))
                {
                    ex.HandleException();
                }
                // A failure to open or start the call is reported through onError here. The
                // returned task then completes without a fault.
                return Task.FromResult(false);
            }

            return call.ContinueWith(t =>
            {
                try
                {
                    // The client is closed before the callbacks run, so it is released even if a
                    // callback throws.
                    this.CloseClient(client);
                    if (t.IsFaulted || t.IsCanceled)
                    {
                        // GetBaseException unwraps the AggregateException of the task. A
                        // cancellation reaches onError as an OperationCanceledException, like any
                        // other failure.
                        Exception ex = t.IsFaulted ? t.Exception.GetBaseException() : new OperationCanceledException(cancellationToken);
                        if (!onError(ex))
                        {
                            ex.HandleException();
                        }
                    }
                    else
                    {
                        onResults(() => t.Result);
                    }
                }
                finally
                {
                    onEnd();
                }
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Default);
        }

        public void Dispose()
        {
            ProductQueryServiceClient[] clients;
            lock (this.openClients)
            {
                this.disposed = true;
                // The clients are copied under the lock and aborted outside it.
                clients = new ProductQueryServiceClient[this.openClients.Count];
                this.openClients.CopyTo(clients);
                this.openClients.Clear();
            }
            foreach (var client in clients)
            {
                client.Abort();
            }
        }
    }
}
