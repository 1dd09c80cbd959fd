/*
 * Base for automation actions that reach a Word COM add-in. It finds the add-in in the
 * application's COMAddIns collection by a fixed ProgId and returns the object that add-in exposes.
 * Lookup errors are rethrown to the caller.
 */
using System;
using FENDALIO.WordWrappers;
using MITEZA.WordAutomation;

namespace FENDALIO.WordLinking.AutomationActions
{
    public class ComBridgeAutomationAction : WordAutomationAction
    {
        private const string MitezaOfficeAddin = "WELRINIX.Clients.Office.Word.WordAddIn";

        protected ComBridgeAutomationAction(WordAutomationContext context, string activityTypeId, string category) :
            base(context, activityTypeId, category, true)
        {
        }

        protected object GetUserInterfaceAddIn()
        {
            using (var comAddins = _context.WordApplication.COMAddIns)
            {
                try
                {
                    using (var comAddin = comAddins.GetByProgId(MitezaOfficeAddin))
                    {
                        // Returns boxed false rather than null when no add-in is found, so callers
                        // that cast with "as" get null.
                        return comAddin != null ? comAddin.Object : false;
                    }
                }
                catch (Exception)
                {
                    // Probably because the ProgId is not registered
                    throw;
                }
            }
        }
    }
}
