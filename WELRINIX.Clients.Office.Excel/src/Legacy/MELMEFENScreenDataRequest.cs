using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common.Storage.Folder;
using WELRINIX.Clients.Office.Excel.Legacy.Results;
using WELRINIX.Services.Common.Client.DataContract;

using System.Threading.Tasks;
using System.Threading;
using System.Net;
using WELRINIX.Clients.Office.Common.Models.Metadata;


namespace WELRINIX.Clients.Office.Excel.Legacy
{
    /// <summary>
    /// Screening request. Instead of posting XML, it calls the screening service client once per
    /// function request and turns each returned peer list into an array result.
    /// </summary>
    public class MELMEFENScreenDataRequest : PostRequest, IDataRequest
    {

        public MELMEFENScreenDataRequest()
        {
            // Make sure these are properly set for our request. 

            // We will not be using the compression for post requests, but all responses 
            // are Gzipped.
            this.EnableCompression = true;
            // With protobuf off, results are built locally from the service client's string arrays
            // rather than read from a protobuf stream.
            this.EnableProtobuff = false;

            // Make the reuest type part of the constructor.
            this.RequestType = 129;

        }

        public Uri GetUri
        {
            get
            {
                //Get the screening service Uri from the metadata
                return new Uri(MetadataManager.GetObject<string>(MetadataType.InCode, "LanbeLioCIQSCREENServiceUri"));

            }
        }

        [Dependency]
        public MetadataManager MetadataManager { get; set; }


        [Dependency("settings\\office")]
        public StorageFolder OfficeSettingsFolder { get; set; }


        /// <summary>
        /// FunctionsRequest must be set before this is called. It makes one blocking service call
        /// per request, in request order, so result i belongs to request i and gets CorrelationId
        /// i. Parameter 0 is the screen id and parameter 2 is the maximum peer count; parameter 1
        /// is not read.
        /// </summary>
        public BaseResult[] WritePostAsyncTemp()
        {
            System.Collections.Generic.List<WELRINIX.Clients.Office.Excel.Legacy.Results.Value> iqResults;
            WELRINIX.Clients.Office.Common.Legacy.ScreeningForMIExcel client = new Common.Legacy.ScreeningForMIExcel(this.GetUri.ToString());

            FunctionRequest[] requestsArray = this.FunctionsRequest.Requests;
            ArrayValueResult[] res = new ArrayValueResult[requestsArray.Length];

            int correlationIdCount = 0;     // we will auto generate CorrelationIds, start counting at 0 for new list of requests.

            for (int i = 0; i < requestsArray.Length; i++)
            {
                object[] parameters = requestsArray[i].Parameters;
                String strScreenId = parameters[0].ToString();

                //remove IQS from screenId.
               if (strScreenId.StartsWith("IQS", System.StringComparison.InvariantCultureIgnoreCase))
               {
                   // For example, "IQS1234" becomes "1234" before Convert.ToInt32. Any id that is
                   // still non-numeric throws FormatException and fails the whole batch.
                   strScreenId = strScreenId.Remove(0, 3);
               }

                int maxPeers = GetValidatedNumberOfResults(parameters[2].ToString());
                string userEnv = GetMacAddress();

                // Begin is followed straight away by End, so this call blocks until the screen
                // completes.
                var result = client.BeginRunScreenForExcelClientForMI(Convert.ToInt32(strScreenId), maxPeers, userEnv, null, null);
                String[] peerList = client.EndRunScreenForExcelClientForMI(result);


                ArrayValueResult screenIkResult = new ArrayValueResult();
                screenIkResult.CorrelationId = correlationIdCount++;

                iqResults = new List<Value>();

                // Each peer becomes one VarChar value. An empty peer list still yields an array
                // result, with no items.
                foreach (var peer in peerList)
                {
                    Value value = new Value
                    {
                        DataType = DataTypeId.VarChar,
                        StringValue = peer
                    };

                    iqResults.Add(value);
                }

                screenIkResult.ResultItemsList = iqResults;

                res[i] = screenIkResult;

            }

            return res;
        }

        public Task<FunctionsResponse> Run(CancellationToken cancellationToken, HttpWebRequest httpRequest, FunctionsRequest requests)
        {
            // The blocking service calls run on the thread pool so that callers get a task like
            // the other request types. The token is not observed once the work has started.
            return Task.Run<FunctionsResponse>(() =>
            {
                BaseResult[] results = this.WritePostAsyncTemp();
                return this.ProcessResponse(requests, results);

               });
        }

       
        //There is no separate get response for the screening request
        public BaseResult[] GetResponse(HttpWebRequest httpRequest)
        {
            // Present to satisfy IDataRequest; all of the work happens in Run.
            throw new NotSupportedException("The screening request has no separate response.");
        }

        public BaseResult[] ProcessResponse(System.Net.HttpWebResponse response)
        {
            throw new NotSupportedException("The screening request has no separate response.");
        }

        #region Private Helper Methods
   

        /// <summary>
        /// Maps the max-peers parameter to a count, where -1 means all results. "IQ_ALL_RESULTS"
        /// (prefix match, any case) gives -1, and so does non-numeric text. "25" gives 25, "-7" is
        /// clamped to -1, and "0" stays 0.
        /// </summary>
        private int GetValidatedNumberOfResults(Object _input)
        {
            String strMaxPeers = _input.ToString();

            int maxPeers = -1;  // if == -1, return ALL results

            // if it isn't ALL results, try and set the int value for maxpeers
            if (strMaxPeers.StartsWith("IQ_ALL_RESULTS", System.StringComparison.InvariantCultureIgnoreCase))
            {
                // leave maxPeers equal to -1
            }
            else if (!int.TryParse(strMaxPeers, out maxPeers))
            {
                // TryParse leaves maxPeers at 0 when it fails, so it has to be reset to -1 here.
                maxPeers = -1;
            }

            // any negative value means all results, so make it -1.
            maxPeers = Math.Max(-1, maxPeers);

            return maxPeers;
        }
        #endregion
    }
}
