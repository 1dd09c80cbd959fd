/*
 * Wraps a font color change as a Word automation action; the constructor stores an OLE color and
 * AutomationTask hands it to TextFormatManager.
 */
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;

namespace MITEZA.WordDocumentToolsApi
{
    public class ApplyFontColorAutomationAction : WordAutomationAction
    {
        /// <summary>
        /// Built by DocumentToolsAdapter.ApplyFontColor with ColorTranslator.ToOle.
        /// </summary>
        protected int _oleColor;

        public ApplyFontColorAutomationAction(WordAutomationContext applicationContext, int oleColor) :
            base(applicationContext, "WordApplyFontColor", "FORMATTING", true)
        {
            _oleColor = oleColor;
        }

        protected override void AutomationTask()
        {
            TextFormatManager.Instance.ApplyFontColor(_oleColor, true);
        }
    }
}
