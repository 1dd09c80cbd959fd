using FENDALIO.Exceptions;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;

namespace MITEZA.WordOfficeToolsManagerApi
{
    /// <summary>
    /// Sets the line spacing.
    /// </summary>
    public class LineSpacingAutomationAction : WordAutomationAction
    {
        #region Protected Fields
        /// <summary>
        /// Line spacing rule i.e. Single, 1.5 Lines etc.
        /// </summary>
        protected OfficeWrapperEnums.WordLineSpacing _lineSpacingRule;

        /// <summary>
        /// Spacing in points.
        /// </summary>
        protected float _lineSize;
        #endregion Protected Fields

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LineSpacingAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The application context.</param>
        /// <param name="lineSpacingRule">spacing rule for line spacing.</param>
        /// <param name="lineSize">Spacing size in points.</param>
        public LineSpacingAutomationAction(WordAutomationContext applicationContext, OfficeWrapperEnums.WordLineSpacing lineSpacingRule, float lineSize = 0)
            : base(applicationContext, "LineSpacing", "DOCUMENT", true, false)
        {
            // The size is passed on unchanged with the rule; it defaults to zero, so rules that
            // need no explicit size can be built without one.
            _lineSpacingRule = lineSpacingRule;
            _lineSize = lineSize;
        }
        #endregion Constructors

        #region Protected Methods

        /// <summary>
        /// Actual Task that is performed by this action.
        /// </summary>
        protected override void AutomationTask()
        {
            // Any failure from the format manager is replaced by one localized automation error,
            // so the caller sees a user-facing message rather than the original exception, whose
            // type and details are dropped here.
            try
            {
                TextFormatManager.Instance.SetLineSpacing(_lineSpacingRule, _lineSize);
            }
            catch (System.Exception)
            {
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }
        #endregion Protected Methods
    }
}
