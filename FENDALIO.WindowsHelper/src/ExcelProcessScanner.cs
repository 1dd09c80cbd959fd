/*
 * Records the ids of all running processes named EXCEL when it is constructed, and later compares
 * the current process list against that record. Restore runs an action on each EXCEL process
 * started since then; the default action kills it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace FENDALIO.WindowsHelper
{
    public class ExcelProcessScanner
    {
        private static readonly Action<Process> _defaultAction = (proc) =>
        {
            proc.Kill();
        };
        private const string PROCESS_NAME = "EXCEL";
        private readonly List<int> _procList;

        public ExcelProcessScanner()
        {
            _procList = Process.GetProcessesByName(PROCESS_NAME).Select(proc => proc.Id).ToList();
        }

        /// <summary>
        /// Returns true when at least one new process was found. When none were found, the action
        /// never runs.
        /// </summary>
        public bool Restore(Action<Process> action = null)
        {
            var nList = Process.GetProcessesByName(PROCESS_NAME).Where(proc =>
                !_procList.Contains(proc.Id)).ToList();
            nList.ForEach(action ?? _defaultAction);

            return nList.Any();
        }

        public int ProcCount
        {
            get { return _procList.Count; }
        }

        public static int ProcCountCalculated
        {
            get
            { return Process.GetProcessesByName(PROCESS_NAME).Length; }
        }

        /// <summary>
        /// Compares the number of EXCEL processes missing from the record with the record's size.
        /// For example, with 2 recorded and 3 new processes it returns true, and with 0 recorded
        /// and none new it returns false.
        /// </summary>
        public bool IsNewProcessesCreated
        {
            get
            {
                var nList = Process.GetProcessesByName(PROCESS_NAME).Where(proc =>
                    !_procList.Contains(proc.Id)).
                    Select(proc => proc.Id).ToList();
                if (nList.Count > ProcCount)
                    return true;
                return nList.Count == ProcCount && nList.Select(id => !_procList.Contains(id)).FirstOrDefault();
            }
        }
    }
}
