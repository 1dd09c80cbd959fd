using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions {
    /// <summary>
    /// Represents a formatted batch of data (in the Excel sense)
    /// </summary>
    [ComVisible(true)]
    [Guid("6B9E2622-05B5-4DEB-ADB2-0E880A1DAE00")]
    public struct ExcelDataResponse {
        /// <summary>
        /// Gets or sets the data to display in the response
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object Data;

        /// <summary>
        /// Gets or sets the Excel formats necessary to display the data in the format dictated by the service response
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object Formats;

        /// <summary>
        /// Gets or sets the horizontal alignment of cells
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object HorizontalAlignment;

        /// <summary>
        /// Gets or sets the error message, if an error in the service response occurred
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string ErrorMessage;
        /// <summary>
        /// Gets or sets the error severity (e.g., ERROR detailed in EC.ErrorSeverity)
        /// </summary>
        public int Severity;

        /// <summary>
        /// Gets or sets the requests for functions that the retriever is signaling need to be made in a subsequent refresh operation.
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public object Functions;
        /// <summary>
        /// Gets or sets the action to invoke throttle monitoring upon refresh of this function.
        /// </summary>
        public int ThrottleActionType;
    }
}
