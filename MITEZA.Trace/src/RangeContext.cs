/*
 * Bundles a range with the automation context it came from, plus flags for whether it is remote
 * and whether that workbook is open, and releases them together on Dispose.
 */
using FENDALIO.ExcelWrappers;
using System;
using MITEZA.Automators;

namespace MITEZA.Trace
{
    public class RangeContext: IDisposable
    {
        public bool IsWorkbookOPen { get; private set; }
        public Range Range { get; private set; }
        public bool IsRemote { get; private set; }
        public IAutomationContext AutomationContext { get; private set; }
        
        public RangeContext(Range range, bool remote, bool isRemoteOpen, IAutomationContext automationContext)
        {
            this.Range = range;
            this.IsRemote = remote;
            this.IsWorkbookOPen = isRemoteOpen;
            this.AutomationContext = automationContext;
        }

        public void Dispose()
        {
            if (this.Range != null)
                this.Range.Dispose();
            // The automation context is disposed only for remote ranges; for a local range it
            // stays with the caller who passed it in.
            if (this.IsRemote)
            {
                if(this.AutomationContext != null)
                    this.AutomationContext.Dispose();
            }
        }
    }
}
