/*
 * Webview form of the Excel product query provider. ExecuteSimpleRequestAsync runs
 * ExecuteSimpleRequest through AsyncUtilities.InvokeAsync. ExecuteSimpleRequest does the same
 * parsing, optional remote host, streaming or buffered retrieval and wrapping as the non-webview
 * provider, but it keeps state between calls. It holds the latest
 * ExcelProductQueryResultsWebviewAdapter in CurrentResults and disposes the previous one when a
 * new request starts. It also stores a WELRINIXCustomException raised during retrieval so that
 * GetCustomError can return it as JSON after the call has failed.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models.ProductQuery;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results;
using WELRINIX.Services.Common.Client.DataContract.Exceptions;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelProductQueryProviderWebview))]
    public partial class ExcelProductQueryProviderWebview : ProductQueryProvider, IExcelProductQueryProviderWebview
    {
        /// <summary>
        /// Owned by this provider: replaced on each successful request and disposed at the start of
        /// the next one.
        /// </summary>
        public ExcelProductQueryResultsWebviewAdapter CurrentResults { get; private set; }
        /// <summary>
        /// Written only in the catch of ExecuteSimpleRequest: reset to null, then filled when the
        /// failure is itself a WELRINIXCustomException. A successful call leaves the last stored
        /// value in place.
        /// </summary>
        public WELRINIXCustomException welrinixCustomException { get; private set; }

        private readonly bool enableRemoteResults;
        private readonly bool enableResponseStreaming;

        public ExcelProductQueryProviderWebview(ExcelModel excelModel, WELRINIX.Clients.Office.Common.Models.HostModel hostModel, WELRINIX.Clients.Office.Common.Views.IBrowser browser)
            : base(excelModel, hostModel, browser)
        {
            this.ExcelModel = excelModel;
            this.enableRemoteResults = excelModel.MetadataManager.GetObject<bool>(WELRINIX.Clients.Office.Common.Models.Metadata.MetadataType.Settings, CommonConstants.EnableRemoteResults);
            this.enableResponseStreaming = excelModel.MetadataManager.GetObject<bool>(WELRINIX.Clients.Office.Common.Models.Metadata.MetadataType.Settings, CommonConstants.EnableResponseStreaming);
        }

        public ExcelModel ExcelModel { get; private set; }

        /// <summary>
        /// Returns at once; ExecuteSimpleRequest runs inside InvokeAsync, and its returned adapter
        /// or thrown exception is what InvokeAsync receives.
        /// </summary>
        public override void ExecuteSimpleRequestAsync(String requestJson, String callbackId, String doneMethod, String errorMethod) 
        {
            AsyncUtilities.InvokeAsync(
                Browser, callbackId, doneMethod, errorMethod,
                () => { return ExecuteSimpleRequest(requestJson); }
            );
        }

        public ExcelProductQueryResultsWebviewAdapter ExecuteSimpleRequest(String requestJson)
        {
            Logger.Writer.WriteInfoMessage("Invoking ProductQueryProvider::ExecuteSimpleRequestAsync");

            // The previous adapter is disposed before the new request is even parsed, so an
            // earlier result must not be used once another request has started.
            if (this.CurrentResults != null)
            {
                this.CurrentResults.Dispose();
            }
            
            CommonUtilities.CompactMemory();
            ProductQueryRequest request = JsonUtilities.ParseJson<ProductQueryRequest>(requestJson);
            // Single() throws unless there is exactly one function request. Because it sits
            // outside the try, welrinixCustomException is not updated in that case.
            ProductQueryOperationRequest operationRequest = request.functionRequests.Single();
            // Created for each request only when remote results are enabled. Ownership passes to
            // the new adapter on success, and the host is disposed in the catch below on failure.
            IRemoteHost remoteHost = (enableRemoteResults ? OfficeModel.RemoteHostProvider.Create(HostModel.CancellationToken) : null);
            try
            {
                ProductQueryResultsProvider resultsProvider;
                if (remoteHost == null)
                {
                    resultsProvider = new ProductQueryResultsProvider(this.OfficeModel.ClientFactoryContext);
                }
                else
                {
                    resultsProvider = remoteHost.CreateInstance<ProductQueryResultsProvider>(this.OfficeModel.ClientFactoryContext);
                }

                String accessToken = OfficeModel.SecurityProvider.AccessToken;

                IProductQueryResults results;
                if (enableResponseStreaming)
                {
                    results = resultsProvider.GetResultsStreaming(accessToken, request, operationRequest, ExcelModel.OfficeDocumentService);
                }
                else
                {
                    results = resultsProvider.GetResultsBuffered(accessToken, request, operationRequest, ExcelModel.OfficeDocumentService);
                }

                CommonUtilities.CompactMemory();
                // Stored before returning so that the next call can dispose it.
                this.CurrentResults = new ExcelProductQueryResultsWebviewAdapter(results, this, remoteHost);
                
                return this.CurrentResults;
            }
            catch (Exception exception)
            {
                if (remoteHost != null)
                {
                    remoteHost.Dispose();
                }
                Logger.Writer.WriteInfoMessage($"Error ProductQueryProvider::ExecuteSimpleRequest");

                // Cleared first so that a failure of another type does not leave an older custom
                // exception visible to GetCustomError.
                this.welrinixCustomException = null;
                // Only a WELRINIXCustomException thrown directly is kept; one nested as the inner
                // exception of another type does not match this check.
                if (exception is WELRINIXCustomException customException)
                {
                    this.welrinixCustomException = customException;
                }
                
                // Rethrown wrapped with the request JSON only after the custom exception has been
                // stored, so GetCustomError already reflects this failure when the caller sees it.
                throw new ProductQueryResultsException(
                    StringUtilities.Format("Error occurred attempting to download ProductQueryResults w/ the following JSON request:\r\n\r\n--BEGIN JSON--\r\n{0}\r\n--END JSON--", requestJson),
                    exception
                );
            }
            finally
            {
                // Runs on both success and failure inside the try; failures in parsing or Single()
                // bypass it.
                Logger.Writer.WriteInfoMessage("Invoked ProductQueryProvider::ExecuteSimpleRequest");
            }
        }

        /// <summary>
        ///     Gets the current custom error if any
        /// </summary>
        /// <returns>String - json result of the Current CustomException</returns>
        public string GetCustomError()
        {
            // Serialises welrinixCustomException as stored, including when it is null.
            return JsonUtilities.ToJson(this.welrinixCustomException, true);
        }

    }
}
