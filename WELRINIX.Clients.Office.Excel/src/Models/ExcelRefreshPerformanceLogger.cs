/*
 * Collects timing entries for workbook refreshes. A caller gets an entry from
 * CreatePerformanceEntry, which starts its clock, and fills in counts and durations. It then
 * passes the entry to LogRefreshPerformance, which stops the timer, writes one block of info lines
 * and queues the entry. GetPerformanceEntries drains that queue, so each logged entry is handed
 * out once. The concurrent queue lets logging and draining happen on different threads without
 * extra locking.
 */
using Microsoft.Practices.EnterpriseLibrary.Logging;
using WELRINIX.Clients.Office.Common;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Excel.Models
{
    [ComVisible(true)]
    [Guid("79749E0C-5EA2-44C9-A1CF-B7625DCC0EF1")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IExcelRefreshPerformanceLogger))]
    public partial class ExcelRefreshPerformanceLogger : IExcelRefreshPerformanceLogger
    {
        protected ConcurrentQueue<IExcelRefreshPerformanceEntry> performanceEntries;

        private readonly ExcelModel model;

        public ExcelRefreshPerformanceLogger(ExcelModel model)
        {
            performanceEntries = new ConcurrentQueue<IExcelRefreshPerformanceEntry>();
            this.model = model;
        }

        /// <summary>
        /// The entry's timer is stopped first, so the logged TotalRefreshDuration and the queued
        /// one are the same value. That value covers creation up to this call but not the log
        /// writes below.
        /// </summary>
        public void LogRefreshPerformance(IExcelRefreshPerformanceEntry entry)
        {
            entry.StopTimer();

            model.CheckInvoke3FeatureFlag();
            bool useInvoke3 = model.FunctionModel.UseInvoke3ForRefresh;

            Logger.Writer.WriteInfoMessage($"[Performance logger] ================================================================");
            Logger.Writer.WriteInfoMessage("[Performance logger] workbook: {0}", entry.WorkBookName);
            Logger.Writer.WriteInfoMessage("[Performance logger] auto calc refresh: {0}", entry.IsAutoCalcRefresh);
            // The Invoke3 flag is only written to the log and is not stored on the entry, so
            // drained entries do not carry it.
            Logger.Writer.WriteInfoMessage("[Performance logger] useInvoke3: {0}", useInvoke3);
            Logger.Writer.WriteInfoMessage("[Performance logger] determine ranges to refresh = {0} ms", entry.DetermineRangesToRefreshDuration);
            Logger.Writer.WriteInfoMessage("[Performance logger] MELMEFEN Pro: data request count = {0}, data retrieve duration = {1} ms", entry.MelmefenProDataRequestsCount, entry.MelmefenProDataRetrieverDuration);
            Logger.Writer.WriteInfoMessage("[Performance logger] MELMEFEN Pro: genix request count = {0}, data retrieve duration = {1} ms", entry.MelmefenProGenixRequestsCount, entry.MelmefenProGenixRetrieverDuration);
            Logger.Writer.WriteInfoMessage("[Performance logger] MELMEFEN: request count = {0}, data retrieve duration = {1} ms", entry.MelmefenRequestsCount, entry.MelmefenDataRetrieverDuration);
            Logger.Writer.WriteInfoMessage("[Performance logger] time spend waiting for data = {0} ms", entry.WaitingForDataDuration);
            Logger.Writer.WriteInfoMessage("[Performance logger] data render duration = {0} ms", entry.DataRenderDuration);
            Logger.Writer.WriteInfoMessage("[Performance logger] total refresh duration = {0} ms", entry.TotalRefreshDuration);
            Logger.Writer.WriteInfoMessage($"[Performance logger] ================================================================");

            // Enqueued after logging. Logging the same entry twice restamps its total and queues
            // it twice.
            performanceEntries.Enqueue(entry);
        }

        /// <summary>
        /// Drains the queue rather than copying it, so a second call with no logging in between
        /// returns an empty list. Entries enqueued by other threads during the loop may land in
        /// this list or in the next one.
        /// </summary>
        public IList<IExcelRefreshPerformanceEntry> GetPerformanceEntries()
        {
            IList<IExcelRefreshPerformanceEntry> entries = new List<IExcelRefreshPerformanceEntry>();
            while (true)
            {
                if (!performanceEntries.TryDequeue(out IExcelRefreshPerformanceEntry entry))
                {
                    break;
                }

                entries.Add(entry);
            }

            return entries;
        }

        public IExcelRefreshPerformanceEntry CreatePerformanceEntry()
        {
            // The returned entry's timer starts here, so its TotalRefreshDuration counts from this
            // call.
            return new ExcelRefreshPerformanceEntry();
        }

    }

}
