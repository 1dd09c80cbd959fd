namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Data about an MITEZA.API data upload request
    /// </summary>
    public class DataUploadInfo
    {
        /// <summary>
        /// Only code in this assembly can create instances; outside callers receive them filled in.
        /// </summary>
        internal DataUploadInfo()
        {
        }

        /// <summary>
        /// Whether the request to upload data succeeded
        /// </summary>
        public bool Success { get; set; }


        /// <summary>
        /// Current Factiva Connector database connection string
        /// </summary>
        public string DatabaseConnectionString { get; set; }


        /// <summary>
        /// Current Factiva Connector database SessionsToUpload table name
        /// </summary>
        public string SessionsTableName { get; set; }


        /// <summary>
        /// Current Factiva Connector database EventsToUpload table name
        /// </summary>
        public string EventsTableName { get; set; }


        /// <summary>
        /// Number of events prepared for upload
        /// </summary>
        public int EventsPrepared { get; set; }
    }
}
