namespace WELRINIX.Clients.Office.Common.Interop
{
    /// <summary>
    /// Ready states of a XMLHTTP request
    /// </summary>
    public enum XmlHttpRequestReadyStates
    {
        /// <summary>
        /// request not initialized
        /// </summary>
        Unsent = 0,
        /// <summary>
        /// server connection established
        /// </summary>
        Opened = 1,
        /// <summary>
        /// request received
        /// </summary>
        HeadersReceived = 2,
        /// <summary>
        /// answer in process
        /// </summary>
        Loading = 3,    
        /// <summary>
        /// finished
        /// </summary>
        Done = 4
    }
}
