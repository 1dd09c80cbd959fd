using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.Unity;
using WELRINIX.Clients.Office.Common.Legacy;
using WELRINIX.Clients.Office.Common.Models.Metadata;
using WELRINIX.Clients.Office.Common.Net;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Excel.Legacy.Results;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
using WELRINIX.Services.Common.Client.DataContract;

namespace WELRINIX.Clients.Office.Excel.Legacy
{
    /// <summary>
    /// Pairs a function's current name with the element name the legacy service expects.
    /// </summary>
    public class LegacyFunctionMetaData
    {
        public string Name { get; set; }
        public string LegacyName { get; set; }

        public LegacyFunctionMetaData(string name, string legacyName)
        {
            Name = name;
            LegacyName = legacyName;
        }
    }

    /// <summary>
    /// Routes function batches to the legacy services. It authenticates, picks a screening or data
    /// request from the first function's dispid, then sends it.
    /// </summary>
    public class ExcelLegacyRequestManager : OfficeLegacyRequestManager
    {
        private const string MatrixLayoutFunction = "CIQMATRIX";
        private const string RangeLayoutFunction = "CIQRANGE";
        /// <summary>
        /// Must match the RequestType that MELMEFENScreenDataRequest sets in its constructor.
        /// </summary>
        public const int MELMEFENScreenRequestType = 129;
        private IDictionary<int, LegacyFunctionMetaData> legacyFunctionNames;
        private Uri dataUri;
        private readonly int dataTimeout;
        public ExcelLegacyRequestManager(IUnityContainer container, MetadataManager metadataManager, LanbeLioSettingsManager settingsManager)
            : base(container, metadataManager, settingsManager)
        {
            dataUri = new Uri(metadataManager.GetObject<string>(MetadataType.InCode, "LanbeLioDataUri"));
            // Applied as HttpWebRequest.Timeout, so it is in milliseconds.
            dataTimeout = metadataManager.GetObject<int>(MetadataType.InCode, "LegacyDataSendReceiveTimeoutInterval");
        }

        #region Dependency Properties

        private FunctionModel FunctionModel
        {
            get
            {
                // Resolved from the container on every access rather than cached.
                return Container.Resolve<FunctionModel>();
            }
        }
        #endregion
        #region Private Methods


        /// <summary>
        /// Construct a map of for mapping new [IQ....] function names to legacy [MELMEFEN...] function names,
        /// but at the moment just for the R functions.
        /// </summary>
        private IDictionary<int, LegacyFunctionMetaData> EnsureLegacyNameMap()
        {
            // Built on first use and cached for the life of the manager. Later changes to the
            // descriptor list are not picked up.
            if (legacyFunctionNames == null)
            {
                // function names are global, though the server supports
                // engagement-level function dispatch the function names
                // remain global.
                var names = new Dictionary<int, LegacyFunctionMetaData>();

                // The legacy servers map the old format function names to dispid's
                // in the provider.  Now that we're using dispid's, we no longer know
                // the function names we need to send, so we need to extract them from the
                // function list we get from the server to dumb down.

                // If for some reason we cannot resolve a name, we'll still return the
                // request, and it'll fail (sadly).

                foreach (var descriptor in FunctionModel.LegacyDescriptors)
                {
                    if (descriptor.LegacyFunction)
                    {
                        // The first descriptor for a dispid wins and later duplicates are ignored,
                        // so Add never throws.
                        if (!names.ContainsKey(descriptor.ExternalDispId))
                            names.Add(descriptor.ExternalDispId,
                           new LegacyFunctionMetaData(descriptor.Name, descriptor.LegacyName));
                    }
                }

                legacyFunctionNames = names;
            }

            return legacyFunctionNames;
        }

        private IDataRequest BuildDataRequest(FunctionsRequest requests)
        {
            IDataRequest request = null;
            // The whole batch is typed by Requests[0]. An empty Requests array throws
            // IndexOutOfRangeException, and a batch that starts with a screen goes entirely to
            // screening.
            if (requests.Requests[0].DispId != MELMEFENScreenRequestType)
                request = Container.Resolve<DataRequest>();
            else
            {
                MELMEFENScreenDataRequest melmefenScreenDataRequest = Container.Resolve<MELMEFENScreenDataRequest>();
                melmefenScreenDataRequest.FunctionsRequest = requests;
            
                // The screening request has no XML body; it reads FunctionsRequest directly.
                return melmefenScreenDataRequest;
            }


            var requestNode = new XElement("Request");

            // Build the request for the "REQUEST" parameter
            // In the document, <Param id="1">
            var paramElement = new XElement("Param", new XAttribute("id", 1), requestNode);

            // legacy name map
            var names = EnsureLegacyNameMap();

            for (int i = 0; i < requests.Requests.Length; i++)
            {
                var r = requests.Requests[i];

                LegacyFunctionMetaData legacyMetaData;
                if (!names.TryGetValue(r.DispId, out legacyMetaData))
                {
                    // otherwise crudely if we can't find the name in the new-style request, just return out.
                    Logger.Writer.WriteErrorMessage("Unable to resolve legacy name {0}", r.DispId);
                    // A single unknown dispid aborts the whole batch.
                    throw new ApplicationException("Unable to resolve legacy name, abort");
                }

                // Build up the request element for each individual range to be run.
                // we know the method, which is very convenient for building up the top level request element
                var requestElement = new XElement(legacyMetaData.LegacyName);

                // Loop through the parameters
                for (int paramNumber = 0; paramNumber < r.Parameters.Length; paramNumber++)
                {
                    // cannot have a null xml element as the parameter value
                    if (r.Parameters[paramNumber] != null)
                    {
                        // Null parameters are skipped, which leaves gaps in numbering, e.g. parm1
                        // and parm3 with no parm2. Arrays are flattened to pipe-delimited text.
                        // Scalars are left to XAttribute's own conversion.
                        if (r.Parameters[paramNumber] is object[])
                        {
                            // This is an array parameter
                            requestElement.Add(
                                new XAttribute("parm" + (paramNumber + 1),
                                               // Parameter number, Starting with parameter number 1s
                                        Convert.ToString(GetDelimitedString((object[])r.Parameters[paramNumber])))); // Value
                        }
                        else
                        {
                            requestElement.Add(
                                new XAttribute("parm" + (paramNumber + 1),
                                               // Parameter number, Starting with parameter number 1s
                                               r.Parameters[paramNumber])); // Value
                        }
                    }
                }

                // Must include the id, the correlation id that will match to the 
                // item number in the IQAREA.
                requestElement.Add(new XAttribute("id", i));

                // Check to see if this is a matrix or range function.  We need to set the
                // isArray field, plus the array type.
                bool isMatrixFunction = string.Equals(MatrixLayoutFunction, legacyMetaData.LegacyName, StringComparison.InvariantCultureIgnoreCase);
                // The matrix match is exact, but the range match is a substring, so any legacy
                // name containing CIQRANGE counts. Layout is Matrix for matrix functions,
                // Horizontal when Name ends in "A" (any case), and None otherwise. The zero-based
                // id attribute is the correlation index.
                bool isArrayFunction = legacyMetaData.LegacyName.IndexOf(RangeLayoutFunction, 0, StringComparison.InvariantCultureIgnoreCase) > -1;
                bool isScreeningCompare = legacyMetaData.Name.EndsWith("A", true, CultureInfo.InvariantCulture);
                ArrayLayout layout = isMatrixFunction ? ArrayLayout.Matrix : isScreeningCompare ? ArrayLayout.Horizontal : ArrayLayout.None;
                if (isMatrixFunction || isArrayFunction)
                    requestElement.Add(new XAttribute("isArray", 1));

                // Add the specified cell location for the result of this array function call - this is arbitrarily("[Workbook.xls]Sheet1'!$G$" + [increment by one for this function]) 
                requestElement.Add(new XAttribute("Layout", (int) layout));
                // A placeholder address with one row per request: request 0 maps to $G$1 and
                // request 4 to $G$5.
                requestElement.Add(new XAttribute("cellAddress",  "'[Workbook.xls]Sheet1'!$G$" + (i + 1)));

                // Finally, make sure we add the request element to the request container.
                requestNode.Add(requestElement);
            }

            request.BodyElement = paramElement;

            return request;
        }
        /// <summary>
        /// Flattens a parameter array into delimited text. Only null items and nested object[]
        /// items contribute; non-null scalar items are dropped. For example {{"A","B"}, null,
        /// {"C"}} gives "A|B||C". A nested empty array throws IndexOutOfRangeException.
        /// </summary>
        private string GetDelimitedString(object[] arr, string separator = "|")
        {
            StringBuilder concatString = new StringBuilder();
            foreach (var item in arr)
            {
                if (item != null)
                {
                    //It's a 2D array
                    if (item is object[])
                    {
                        //handle flat 2D array: {"Instrument", "IQSpecialityArea"} -> Instrument|IQSpecialityArea|
                        //let it ride with fall through for 1D {"IQSpecialityArea"} -> IQSpecialityArea| below 
                        if (((object[])item).GetLength(0) > 1) 
                        {
                            concatString.Append(string.Join(separator, (((object[])item)).Select(obj => Convert.ToString(obj, CultureInfo.InvariantCulture)).ToArray()));
                            concatString.Append(separator);
                        }
                        //handle (unflattened) 1D array: {{"IQSpecialityArea"}} -> IQSpecialityArea|
                        else 
                        {
                            concatString.Append(Convert.ToString(((object[])item)[0], CultureInfo.InvariantCulture));
                            concatString.Append(separator);
                        }
                    }
                }
                else
                {
                    concatString.Append(separator);
                }
            }

            //Remove trailing separator -- screen ids passed by user are the usual victim
            if (concatString.Length > 0 && concatString.ToString().EndsWith("|"))
            {
                // Only one trailing character is removed. The check looks for "|" regardless of
                // the separator argument.
                concatString = concatString.Remove(concatString.Length - 1, 1);
            }

            return concatString.ToString();
        }

        #endregion
        /// <summary>
        /// When not authenticated, this waits on the shared AuthenticationAcquired task. On failure
        /// that task is reset so that a later call retries.
        /// </summary>
        public Task<FunctionsResponse> ExecuteFunctionsAsync(CancellationToken cancellationToken,
                                                             FunctionsRequest requests)
        {
            Task<bool> authenticationTask;
           
            if (!IsAuthenticated)
            {
                if (!CanAuthenticate)
                {
                    Logger.Writer.WriteErrorMessage(
                        "Unable to authenticate with LanbeLio. CanAuthenticate is false");
                    throw new Exception("Unable to authenticate with LanbeLio.");
                }

                authenticationTask = AuthenticationAcquired.Value;
            }
            else
            {
                // An already-completed task lets both paths share the same continuation.
                var tcs = new TaskCompletionSource<bool> { };
                tcs.SetResult(true);

                authenticationTask = tcs.Task;

            }

            return authenticationTask.ContinueWith(t =>
                {
                    var success = false;
                    try
                    {
                        success = t.Result;
                    }
                    catch (Exception exception)
                    {
                        // Exceptions from authentication are handled and treated as a failed
                        // attempt rather than propagating as they are.
                        exception.HandleException(false, false);
                        success = false;
                    }

                    if (!success)
                    {
                        ResetAuthenticationAcquired();
                        Logger.Writer.WriteErrorMessage(
                            "Unable to authenticate with LanbeLio. Authentication request failed");
                        throw new Exception("Unable to authenticate with LanbeLio.");
                    }

                    var request = BuildDataRequest(requests);

                    // The URI comes from the chosen request type, replacing the one read in the
                    // constructor.
                    dataUri = request.GetUri;

                    var httpRequest = (HttpWebRequest) WebRequest.Create(dataUri);
                    httpRequest.Timeout = dataTimeout;
    
                    return request.Run(cancellationToken, httpRequest, requests);
                },
                    cancellationToken,
                    TaskContinuationOptions.None, TaskScheduler.Default).Unwrap();
        }
  
        public FunctionsResponse ExecuteFunctions(FunctionsRequest requests)
        {
            if (!IsAuthenticated)
            {
                // CanAuthenticate is checked first, so Authenticate is never called when
                // authentication is disabled. Authenticate blocks until it completes.
                if (!CanAuthenticate || !Authenticate(null, null))
                {
                    Logger.Writer.WriteErrorMessage(
                        "Unable to authenticate with LanbeLio to refresh functions. Authentication disabled or auth request failed");
                    throw new Exception("Unable to authenticate with LanbeLio.");
                }
            }

            var request = BuildDataRequest(requests);

            dataUri = request.GetUri;
            var httpRequest = (HttpWebRequest)WebRequest.Create(dataUri);
            httpRequest.Timeout = dataTimeout;

            request.WritePost(httpRequest);
            var responses = request.GetResponse(httpRequest);

            var lastResponses = request.ProcessResponse(requests, responses);

            return lastResponses;
        }


    }
}
