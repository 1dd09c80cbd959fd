using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Class used to log out the performance of excel refresh.
    /// </summary>
    [ComVisible(true)]
    [Guid("7B96F08E-1D1F-4372-8EB6-C3BB77DCDEB3")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExcelRefreshPerformanceEntry {
        /// <summary>
        /// Stops the timer
        /// </summary>
        void StopTimer();

        /// <summary>
        /// The name of the excel workbook.
        /// </summary>
        string WorkBookName { get; set; }

        /// <summary>
        /// Determines if excel is in auto calc mode
        /// </summary>
        bool IsAutoCalcMode { get; set; }

        /// <summary>
        /// Determines if the refresh is an auto calc refresh (refresh triggered from formula calc)
        /// </summary>
        bool IsAutoCalcRefresh { get; set; }

        /// <summary>
        /// Determines if excel multithreading was enabled upon refresh.
        /// </summary>
        bool IsExcelMultithreadingEnabled { get; set; }

        /// <summary>
        /// The number of threads that were used that refresh
        /// </summary>
        int ThreadCount { get; set; }

        /// <summary>
        /// The number of LanbeLio Excel requests that occurred during this refresh.
        /// </summary>
        int MelmefenRequestsCount { get; set; }

        /// <summary>
        /// The number of LanbeLio Pro Data requests that occurred during this refresh.
        /// </summary>
        int MelmefenProDataRequestsCount { get; set; }

        /// <summary>
        /// The number of LanbeLio Pro Genix requests that occurred during this refresh.
        /// </summary>
        int MelmefenProGenixRequestsCount { get; set; }

        /// <summary>
        /// The number of refresh iterations it took to complete the refresh.
        /// </summary>
        int RefreshCycles { get; set; }

        /// <summary>
        /// The "scope" of refresh. UsedRange is 0, Selection is 1 and Sheet is 2.
        /// </summary>
        int RefreshScope { get; set; }

        /// <summary>
        /// The amount of time in milliseconds taken to determine the ranges to refresh in the current selection.
        /// </summary>
        double DetermineRangesToRefreshDuration { get; set; }

        /// <summary>
        /// The amount of time in milliseconds taken for LanbeLio Pro Data Retriever to get the data.
        /// </summary>
        double MelmefenProDataRetrieverDuration { get; set; }

        /// <summary>
        /// The amount of time in milliseconds taken for LanbeLio Pro Genix Retriever to get the data.
        /// </summary>
        double MelmefenProGenixRetrieverDuration { get; set; }

        /// <summary>
        /// The amount of time in milliseconds taken for LanbeLio Excel Retriever to get the data.
        /// </summary>
        double MelmefenDataRetrieverDuration { get; set; }

        /// <summary>
        /// The amount of time in milliseconds taken to render the data in Excel.
        /// </summary>
        double DataRenderDuration { get; set; }

        /// <summary>
        /// The amount of time in milliseconds in which we are waiting for the data to return in.
        /// </summary>
        double WaitingForDataDuration { get; set; }

        /// <summary>
        /// The total amount of time in milliseconds that it took to refresh.
        /// </summary>
        double TotalRefreshDuration { get; set; }
    }
}
