/*
 * Fetches product query results from the remote service and loads them into an
 * ExcelProductQueryResults, either from a streamed response or from a buffered one. Both paths
 * create a client factory from the shared context and send the request through the
 * redirect-following helper. They add each row by its position and build indexes only once every
 * row is in, and the streamed path then also builds summary-statistics key groups.
 */
using System;
using System.IO;
using System.Linq;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Results;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Clients.Office.Common.Remote;
using WELRINIX.Clients.Office.Common.ServiceProxies;
using WELRINIX.Clients.Office.Excel.Models.OfficeDocument;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Results
{
    public class ProductQueryResultsProvider : RemoteObject
    {
        private readonly ProductQueryServiceClientFactoryContext context;

        public ProductQueryResultsProvider(ProductQueryServiceClientFactoryContext context) : base(true) => this.context = context;

        /// <summary>
        /// Reads the stream in a fixed order that must match what the service writes: the response
        /// header, then the row count, then that many row arrays. An exception carried in the
        /// header is rethrown before any row is read.
        /// </summary>
        public ProductQueryResults GetResultsStreaming(string accessToken, ProductQueryRequest request, ProductQueryOperationRequest operationRequest, IOfficeDocumentExportService exportService)
        {
            ProductQueryServiceClientFactory factory = new ProductQueryServiceClientFactory(context);
            Func<ProductQueryServiceClientFactory, ProductQueryServiceClient> clientForRedirect = f => f.CreateClient(System.ServiceModel.TransferMode.StreamedResponse, false, accessToken);
            using (Stream responseStream = ProductQueryServiceUtilities.ExecuteRequestWithRedirects(factory, clientForRedirect, client => client.ExecuteProductQueryRequestStreamed(request)))
            {
                ProductQueryOperationResponse response = SerializationUtilities.ReadBinary<ProductQueryOperationResponse>(responseStream);
                if (response.ResponseException != null)
                {
                    throw response.ResponseException;
                }
                int totalRows = SerializationUtilities.ReadBinary<int>(responseStream);
                ProductQueryResults results = new ExcelProductQueryResults(request.conversionInformation, operationRequest, response.HeaderInformation, totalRows, exportService, response.SummaryStatistics, response.ExtensionProperties);
                // Read once and passed to every AddRow call, so all rows see the same setting.
                bool remoteHostEnabled = RemoteHost.IsEnabled;
                for (int i = 0; i < totalRows; i++)
                {
                    object[] row = SerializationUtilities.ReadBinary<object[]>(responseStream);
                    results.AddRow(i, row, remoteHostEnabled);
                }
                // Indexes and summary key groups are built after the loop, when all rows are
                // present; the using block closes the stream once the method returns.
                results.CreateIndexes();
                results.CreateSummaryStatisticsKeyGroups();
                return results;
            }
        }

        /// <summary>
        /// Expects exactly one function response, and Single throws when there are none or several.
        /// Row positions follow the order of the returned Results array.
        /// </summary>
        public ProductQueryResults GetResultsBuffered(string accessToken, ProductQueryRequest request, ProductQueryOperationRequest operationRequest, IOfficeDocumentExportService exportService)
        {
            ProductQueryServiceClientFactory factory = new ProductQueryServiceClientFactory(context);
            Func<ProductQueryServiceClientFactory, ProductQueryServiceClient> clientForRedirect = f => f.CreateClient(System.ServiceModel.TransferMode.Buffered, true, accessToken);
            ProductQueryOperationResponse response = ProductQueryServiceUtilities.ExecuteRequestWithRedirects(factory, clientForRedirect, client => client.ExecuteProductQueryRequest(request)).functionResponses.Single();
            ProductQueryResults results = new ExcelProductQueryResults(request.conversionInformation, operationRequest, response.HeaderInformation, response.Results.Length, exportService, response.SummaryStatistics, response.ExtensionProperties);
            bool remoteHostEnabled = RemoteHost.IsEnabled;
            int i = 0;
            foreach (object[] row in response.Results)
            {
                results.AddRow(i++, row, remoteHostEnabled);
            }
            results.CreateIndexes();
            return results;
        }
    }
}
