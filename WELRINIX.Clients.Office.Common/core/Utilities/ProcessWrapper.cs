/*
 * Exposes a Process's Id and ProcessName through IProcessWrapper, reading both from the wrapped
 * Process on each access.
 */
using System.Diagnostics;

namespace WELRINIX.Clients.Office.Common.Utilities
{
    public class ProcessWrapper : IProcessWrapper
    {
        private readonly Process _process;

        public ProcessWrapper(Process process)
        {
            _process = process;
        }

        public int Id
        {
            get { return _process.Id; }
        }

        public string ProcessName
        {
            get { return _process.ProcessName; }
        }
    }
}
