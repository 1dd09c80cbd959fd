/*
 * Applies a left or right paragraph indent through TextFormatManager as a Word automation action,
 * rethrowing any failure as an automation action exception.
 */
using FENDALIO.Exceptions;
using System;
using MITEZA.Localization;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;

namespace MITEZA.WordDocumentToolsApi
{
    public class SetIndentAutomationAction : WordAutomationAction
    {
        protected float _indentValue;
        protected bool _isRight;

        /// <summary>
        /// isRight defaults to false, meaning a left indent; both sides run under the same
        /// "SetLeftIndent" action id.
        /// </summary>
        public SetIndentAutomationAction(WordAutomationContext applicationContext, float indentValue, bool isRight = false) :
            base(applicationContext, "SetLeftIndent", "DOCUMENT", true)
        {
            _indentValue = indentValue;
            _isRight = isRight;
        }

        protected override void AutomationTask()
        {
            try
            {
                TextFormatManager.Instance.ApplyIndentation(_indentValue, _isRight);
            }
            catch (Exception)
            {
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }
    }
}
