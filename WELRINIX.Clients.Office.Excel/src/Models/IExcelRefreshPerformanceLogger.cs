using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models {
    /// <summary>
    /// Excel refresh logger.
    /// </summary>
    [ComVisible(true)]
    [Guid("EF6BCE0A-9EB7-4E92-9431-8C69B264635E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IExcelRefreshPerformanceLogger {
        /// <summary>
        /// Logs the refresh performance of the excel refresh.
        /// </summary>
        void LogRefreshPerformance(IExcelRefreshPerformanceEntry entry);

        /// <summary>
        /// Gets the performance entries for this logger.
        /// </summary>
        /// <returns></returns>
        IList<IExcelRefreshPerformanceEntry> GetPerformanceEntries();

        /// <summary>
        /// Creates a refresh performance entry for the logger.
        /// </summary>
        /// <returns></returns>
        IExcelRefreshPerformanceEntry CreatePerformanceEntry();
    }
}
