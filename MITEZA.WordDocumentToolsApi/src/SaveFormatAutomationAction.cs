using FENDALIO.Exceptions;
using FENDALIO.Interfaces;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentTools;
using System;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// Saves the given text format through the shared format manager. The activity name passed to
    /// the base is "CopyFormat", not "SaveFormat".
    /// </summary>
    public class SaveFormatAutomationAction : WordAutomationAction
    {
        #region Protected Fields
        /// <summary>
        /// Reference for application wrapper.
        /// </summary>
        protected ApplicationWrapper _application;

        /// <summary>
        /// Saved Text Format.
        /// </summary>
        private TextFormat _textFormat;

        #endregion Protected Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="SaveFormatAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The Word Context.</param>
        /// <param name="textFormat">
        /// The text format to save.
        /// </param>
        public SaveFormatAutomationAction(WordAutomationContext applicationContext, TextFormat textFormat)
            : base(applicationContext, "CopyFormat", "DOCUMENT", true, false)
        {
            _application = applicationContext.WordApplication;
            _textFormat = textFormat;
        }
        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Performs the SaveFormat task.
        /// </summary>
        protected override void AutomationTask()
        {
            // Every failure becomes the same localized automation error, and the original
            // exception is dropped.
            try
            {
                TextFormatManager.Instance. SaveFormat(_textFormat);
            }
            catch (Exception)
            {
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }

        #endregion Protected Methods
    }
}
