using System;
using System.Collections.Generic;
using System.Text;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Models.ProductQuery.Functions.PersistedQueries;
using WELRINIX.Clients.Office.Common.Proxies;
using WELRINIX.Services.Common.Client.Json;

namespace WELRINIX.Clients.Office.Excel.Models.OfficeDocument
{
    /// <summary>
    /// A simple class for returning query info to JS
    /// </summary>
    [Serializable]
    public class QueryScanResult
    {
        /// <summary>
        /// Gets or sets the name of the query
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the location of the query
        /// </summary>
        public string Location { get; set; }
    }

    /// <summary>
    /// Adpats a scan result so that it can be used to seed up the query scanning dialog
    /// </summary>
    public class QueryScanResultAdapter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueryScanResultAdapter"/> class.
        /// </summary>
        /// <param name="scanResult">The scan result.</param>
        public QueryScanResultAdapter(Object scanResult)
        {
            // The scan result is expected as an object array: index 0 is the name, 1 is the query
            // data, and 2 is the sites.
            Object[] sourceArray = scanResult as Object[];

            if (sourceArray == null)
            {
                throw new ArgumentException("scanResult");
            }

            // A value that is not a string becomes null here and is rejected below, just like a
            // missing name.
            Name = sourceArray[0] as string;

            if (Name == null)
            {
                throw new ApplicationException("Scan result does not include a query name.");
            }

            FunctionQueryData = sourceArray[1] as Object[];

            if (FunctionQueryData == null)
            {
                throw new ApplicationException("Scan result does not include query data.");
            }

            // Element 0 of the query data is cast straight to the format, so a missing or wrong
            // element throws a cast or index error, not an ApplicationException.
            Format = (PersistedQueryFormat)FunctionQueryData[0];

            Sites = sourceArray[2] as Object[];

            if (Sites == null)
            {
                throw new ApplicationException("Scan result does not include query sites.");
            }

            // build location
            Location = BuildLocation(Sites);
            // Every new result starts out selected.
            Selected = true;

            // build InteropObject
            this.QueryScanResult = new QueryScanResult { Name = this.Name, Location = this.Location };
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the format of the query
        /// </summary>
        public PersistedQueryFormat Format { get; private set; }

        /// <summary>
        /// Gets the query data
        /// </summary>
        public Object[] FunctionQueryData { get; private set; }

        /// <summary>
        /// Gets the location.
        /// </summary>
        public string Location { get; private set; }

        /// <summary>
        /// Gets the sites.
        /// </summary>
        public Object[] Sites { get; private set; }

        /// <summary>
        /// Gets the interop object.
        /// </summary>
        public QueryScanResult QueryScanResult { get; private set; }

        /// <summary>
        /// Gets or sets the product query request
        /// </summary>
        public ProductQueryRequest ProductQueryRequest { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="QueryScanResultAdapter"/> is selected.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selected; otherwise, <c>false</c>.
        /// </value>
        public bool Selected { get; set; }

        /// <summary>
        /// Gets the query data
        /// </summary>
        /// <returns></returns>
        public string GetQueryData()
        {
            // A converted request, when one is set, takes priority over the raw persisted function
            // data.
            if (this.ProductQueryRequest != null)
            {
                return JsonUtilities.ToJson(this.ProductQueryRequest);
            }

            return PersistedQueryUtilities.FromFunctionParameter(this.FunctionQueryData);
        }

        /// <summary>
        /// Gets the <see cref="QueryData"/> converted
        /// </summary>
        public QueryData ConvertQueryData
        {
            get
            {
                //First entry in the query data is the query format and the second is the data.
                return new QueryData { format = (PersistedQueryFormat)this.FunctionQueryData[0], data = (string)this.FunctionQueryData[1] };
            }
        }

        /// <summary>
        /// Sets the converted query
        /// </summary>
        /// <param name="productQueryRequest">The product query request.</param>
        public void SetConvertedQuery(ProductQueryRequest productQueryRequest)
        {
            this.ProductQueryRequest = productQueryRequest;
        }

        /// <summary>
        /// Builds the location.
        /// </summary>
        /// <param name="sites">The sites.</param>
        /// <returns></returns>
        private static string BuildLocation(IEnumerable<object> sites)
        {
            StringBuilder locationBuilder = new StringBuilder();

            // The foreach casts each element to IExcelRange, so a non-range throws
            // InvalidCastException; only null elements reach the check below.
            foreach (IExcelRange range in sites)
            {
                if (range == null)
                {
                    throw new ApplicationException("Site is not an Excel range.");
                }

                // Example: two sites at A1 and B2 build "A1, B2, " here, and the trimming step
                // below turns this into "A1, B2".
                locationBuilder.AppendFormat("{0}, ", range.GetAddress(false));
            }

            // If there are no sites, the builder stays empty, nothing is trimmed, and an empty
            // location is returned.
            if (locationBuilder.Length > 0)
            {
                // remove trailing ", "
                locationBuilder.Length -= 2;
            }

            return locationBuilder.ToString();
        }
    }
}
