/*
 * Runs a single product query for Excel on a background path started by
 * AsyncUtilities.InvokeAsync. The delegate parses the JSON request and requires exactly one
 * function request. It creates a remote host when the remote-results setting is on and builds a
 * ProductQueryResultsProvider locally or inside that host. It then fetches results by streaming or
 * buffering, as the other setting decides, and wraps them in an ExcelProductQueryResultsAdapter.
 * On failure inside the try, it disposes the remote host and rethrows the error wrapped with the
 * request JSON.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Async;
using WELRINIX.Clients.Office.Common.Models.ProductQuery;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.Utilities;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results;
using WELRINIX.Services.Common.Client.Json;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Practices.Unity;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery
{
    [ComVisible(true)]
    [Guid("6658E051-9F00-44F6-A411-A117E1F58700")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IProductQueryProvider))]
    public partial class ExcelProductQueryProvider : ProductQueryProvider
    {
        /// <summary>
        /// Both switches are read once from settings metadata in the constructor, so later changes
        /// to those settings do not affect an existing provider.
        /// </summary>
        private readonly bool enableRemoteResults;
        private readonly bool enableResponseStreaming;

        public ExcelProductQueryProvider(ExcelModel excelModel, WELRINIX.Clients.Office.Common.Models.HostModel hostModel, WELRINIX.Clients.Office.Common.Views.IBrowser browser)
            : base(excelModel, hostModel, browser)
        {
            this.ExcelModel = excelModel;
            this.enableRemoteResults = excelModel.MetadataManager.GetObject<bool>(WELRINIX.Clients.Office.Common.Models.Metadata.MetadataType.Settings, CommonConstants.EnableRemoteResults);
            this.enableResponseStreaming = excelModel.MetadataManager.GetObject<bool>(WELRINIX.Clients.Office.Common.Models.Metadata.MetadataType.Settings, CommonConstants.EnableResponseStreaming);
        }

        public ExcelModel ExcelModel { get; private set; }

        /// <summary>
        /// Returns at once. The work runs inside the delegate handed to AsyncUtilities.InvokeAsync
        /// together with the browser and the callback id and method names, and the adapter the
        /// delegate returns or the exception it throws is what InvokeAsync receives.
        /// </summary>
        public override void ExecuteSimpleRequestAsync(String requestJson, String callbackId, String doneMethod, String errorMethod) 
        {
            Logger.Writer.WriteInfoMessage("Invoking ProductQueryProvider::ExecuteSimpleRequestAsync");

            AsyncUtilities.InvokeAsync
            (
                Browser,
                callbackId,
                doneMethod,
                errorMethod,
                delegate
                {
                    CommonUtilities.CompactMemory();
                    ProductQueryRequest request = JsonUtilities.ParseJson<ProductQueryRequest>(requestJson);
                    // Single() throws unless the request holds exactly one function request.
                    // Because this sits before the try, that error is not wrapped in
                    // ProductQueryResultsException.
                    ProductQueryOperationRequest operationRequest = request.functionRequests.Single();
                    // A remote host is created for each request only when remote results are
                    // enabled, bound to the host model's cancellation token; otherwise the
                    // provider is built in process.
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

                        // The access token is read once, after the provider exists, and passed to
                        // whichever retrieval method runs.
                        String accessToken = OfficeModel.SecurityProvider.AccessToken;
                        
                        IProductQueryResults results;
                        // Streaming and buffered retrieval take the same arguments; only the
                        // enableResponseStreaming setting chooses between them.
                        if (enableResponseStreaming)
                        {
                            results = resultsProvider.GetResultsStreaming(accessToken, request, operationRequest, ExcelModel.OfficeDocumentService);
                        }
                        else
                        {
                            results = resultsProvider.GetResultsBuffered(accessToken, request, operationRequest, ExcelModel.OfficeDocumentService);
                        }

                        CommonUtilities.CompactMemory();

                        // On success the remote host is not disposed here; it is passed to the
                        // adapter together with the results and this provider.
                        return new ExcelProductQueryResultsAdapter(results, this, remoteHost);
                    } 
                    catch (Exception exception) 
                    {
                        // On failure no adapter received the remote host, so this method disposes
                        // the one it created.
                        if (remoteHost != null)
                        {
                            remoteHost.Dispose();
                        }
                        // Every failure inside the try is rethrown wrapped, with the full request
                        // JSON in the message and the original exception as the inner exception.
                        throw new ProductQueryResultsException(
                            StringUtilities.Format("Error occurred attempting to download ProductQueryResults w/ the following JSON request:\r\n\r\n--BEGIN JSON--\r\n{0}\r\n--END JSON--", requestJson),
                            exception
                        );
                    }
                    finally
                    {
                        // Logged on both success and failure, but not when parsing or Single()
                        // fails before the try.
                        Logger.Writer.WriteInfoMessage("Invoked ProductQueryProvider::ExecuteSimpleRequestAsync");
                    }
                }
            );
        }
    }
}
