using MITEZA.Localization;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;
using FENDALIO.Exceptions;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// Applies a highlight colour to the current selection, chosen by index.
    /// </summary>
    public class ApplyHighlightColorAutomationAction : WordAutomationAction
    {
        protected int _index;
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyHighlightColorAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The application context.</param>
        /// <param name="index">The index of the highlight color</param>
        public ApplyHighlightColorAutomationAction(WordAutomationContext applicationContext, int index)
            : base(applicationContext, "WordApplyHighlightColor", "FORMATTING", true, false)
        {
            _index = index;
        }

        /// <summary>
        /// No exception is caught here, so any failure from the format manager reaches the caller
        /// as it was thrown.
        /// </summary>
        protected override void AutomationTask()
        {
            TextFormatManager.Instance.ApplyHighlightColor(_index);
        }
    }
}
