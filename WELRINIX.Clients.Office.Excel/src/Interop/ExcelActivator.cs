/*
 * Runs startup once, on first use of the type: starts both startup timers, then runs the Excel
 * bootstrapper.
 */
using Microsoft.Practices.Prism;
using WELRINIX.Clients.Office.Common;
using WELRINIX.Clients.Office.Common.Interop;

namespace WELRINIX.Clients.Office.Excel.Interop
{
    public class ExcelActivator : CommonActivator
    {
        static ExcelActivator()
        {
            // The timers start before Run, so both measurements include the bootstrapper's work.
            OfficeStartupPerformance.Default.Start();
            TotalStartupPerformance.Default.Start();
            var bootstrapper = new ExcelBootstrapper();
            bootstrapper.Run();
        }
    }
}
