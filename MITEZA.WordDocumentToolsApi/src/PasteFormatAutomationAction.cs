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
    /// Applies a previously copied format, limited by the given option flags.
    /// </summary>
    public class PasteFormatAutomationAction : WordAutomationAction
    {
        #region Protected Fields
        /// <summary>
        /// Reference for application wrapper.
        /// </summary>
        protected ApplicationWrapper _application;

        /// <summary>
        /// Reference for PasteFormatOptions.
        /// </summary>
        private PasteFormatOptions _toPaste;

        #endregion Protected Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="PasteFormatAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The Word Context.</param>
        /// <param name="toPaste">
        /// The format paste dialog model toPaste object.
        /// </param>
        public PasteFormatAutomationAction(WordAutomationContext applicationContext, PasteFormatOptions toPaste)
            : base(applicationContext, "PasteFormat", "DOCUMENT", true, false)
        {
            _application = applicationContext.WordApplication;
            _toPaste = toPaste;
        }
        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Performs the PasteFormat task.
        /// </summary>
        protected override void AutomationTask()
        {
            // Failures become the generic localized automation error. Unlike the
            // apply-saved-format action, an invalid selection gets no separate message here.
            try
            {
               TextFormatManager.Instance.ApplyCopiedFormat(_toPaste);
            }
            catch (Exception)
            {
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }

        #endregion Protected Methods
    }
}
