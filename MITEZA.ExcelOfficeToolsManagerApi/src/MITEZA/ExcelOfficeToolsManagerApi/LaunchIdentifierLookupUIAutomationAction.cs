/*
 * Asks the Excel add-in UI to run its identifier lookup action through a COM bridge built on the
 * Excel application held by the context given at construction.
 */
using FENDALIO.Interfaces;
using FENDALIO.OfficeAutomation;
using MITEZA.ExcelAutomation;
using MITEZA.UiOfficeComBridge;



namespace MITEZA.ExcelOfficeToolsManagerApi
{
    public class LaunchIdentifierLookupUIAutomationAction : OfficeAutomationAction
    {
        private ExcelAutomationContext _context;

        public LaunchIdentifierLookupUIAutomationAction(ExcelAutomationContext context)
            : base("IdentifierLookup", "DATA", true, true, true, true, true, OfficeAutomationActionType.AddinUi)
        {
            _context = context;
        }

        protected override void AutomationTask()
        {
            // The using block disposes the bridge as soon as InvokeAction returns or throws.
            using (ExcelUiComBridge excelUiCommunicator = new ExcelUiComBridge(_context.ExcelApplication))
            {
                excelUiCommunicator.InvokeAction(UiActionConstants.IdentifierLookup);
            }
        }
    }
}
