using MITEZA.Localization;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;
using FENDALIO.Exceptions;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// Applies a fill colour, given as an OLE colour value, to the current selection.
    /// </summary>
    public class ApplyFillColorAutomationAction : WordAutomationAction
    {
        protected int _oleColor;
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyFillColorAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The application context.</param>
        /// <param name="oleColor">The OLE Color for the fill color</param>
        public ApplyFillColorAutomationAction(WordAutomationContext applicationContext, int oleColor)
            : base(applicationContext, "WordApplyFillColor", "FORMATTING", true, false)
        {
            _oleColor = oleColor;
        }

        /// <summary>
        /// No exception is caught here, so failures reach the caller unchanged.
        /// </summary>
        protected override void AutomationTask()
        {
            TextFormatManager.Instance.ApplyFillColor(_oleColor, true);
        }
    }
}
