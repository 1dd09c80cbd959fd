/*
 * Carries the measurements of one workbook refresh. Callers set the counts and millisecond
 * durations, while the entry measures its own total duration from construction until StopTimer is
 * called. ExcelRefreshPerformanceLogger creates these entries, stops them when it logs them, and
 * queues them for later retrieval.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [ComVisible(true)]
    [Guid("D767EFF1-589D-4C7F-8E71-4C5522858F77")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelRefreshPerformanceEntry))]
    public class ExcelRefreshPerformanceEntry : IExcelRefreshPerformanceEntry
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards, so every StopTimer call
        /// measures from the moment of creation.
        /// </summary>
        private DateTime _startTime;

        public string WorkBookName { get; set; }

        public bool IsAutoCalcMode { get; set; }

        public bool IsAutoCalcRefresh { get; set; }

        public bool IsExcelMultithreadingEnabled { get; set; }

        public int ThreadCount { get; set; }

        public int MelmefenProDataRequestsCount { get; set; }

        public int MelmefenProGenixRequestsCount { get; set; }

        public int MelmefenRequestsCount { get; set; }

        public int RefreshCycles { get; set; }

        public int RefreshScope { get; set; }

        public double DetermineRangesToRefreshDuration { get; set; }

        public double MelmefenProDataRetrieverDuration { get; set; }

        public double MelmefenProGenixRetrieverDuration { get; set; }

        public double MelmefenDataRetrieverDuration { get; set; }

        public double DataRenderDuration { get; set; }

        public double WaitingForDataDuration { get; set; }

        public double TotalRefreshDuration { get; set; }

        public void StopTimer()
        {
            // Overwrites any earlier total. For example, an entry created at 12:00:00.000 and
            // stopped at 12:00:01.250 gets 1250.
            TotalRefreshDuration = (DateTime.Now - _startTime).TotalMilliseconds;
        }
        public ExcelRefreshPerformanceEntry()
        {
            _startTime = DateTime.Now;
        }
    }
}
