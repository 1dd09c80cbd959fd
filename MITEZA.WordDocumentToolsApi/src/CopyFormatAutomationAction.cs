/*
 * Runs TextFormatManager's copy-format step as a Word automation action, so the captured format
 * becomes available for a later paste.
 */
using FENDALIO.Exceptions;
using FENDALIO.WordWrappers;
using System;
using MITEZA.Localization;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;

namespace MITEZA.WordDocumentToolsApi
{
    public class CopyFormatAutomationAction : WordAutomationAction
    {
        protected ApplicationWrapper _application;

        public CopyFormatAutomationAction(WordAutomationContext applicationContext) :
            base(applicationContext, "CopyFormat", "DOCUMENT", true)
        {
            _application = applicationContext.WordApplication;
        }

        protected override void AutomationTask()
        {
            try
            {
                TextFormatManager.Instance.CopyFormat();
            }
            catch (Exception)
            {
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }
    }
}
