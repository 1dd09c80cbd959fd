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
    /// Applies a named saved format, using only the parts the user ticked in the settings.
    /// </summary>
    public class ApplyFormatAutomationAction : WordAutomationAction
    {
        #region Protected Fields
        /// <summary>
        /// Reference for application wrapper.
        /// </summary>
        protected ApplicationWrapper _application;

        /// <summary>
        /// Reference for ApplyTextFormatOptions.
        /// </summary>
        private ApplyTextFormatSettings _toPaste;

        /// <summary>
        /// Reference for Name of Saved Format.
        /// </summary>
        private string _name;

        #endregion Protected Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplyFormatAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The Word Context.</param>
        /// <param name="name">
        /// The name of Saved formatting.
        /// </param>
        /// <param name="toPaste">
        /// The format paste dialog model toPaste object.
        /// </param>
        public ApplyFormatAutomationAction(WordAutomationContext applicationContext, string name, ApplyTextFormatSettings toPaste)
            : base(applicationContext, "PasteFormat", "DOCUMENT", true, false)
        {
            _application = applicationContext.WordApplication;
            _toPaste = toPaste;
            _name = name;
        }
        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Performs the Apply format task.
        /// </summary>
        protected override void AutomationTask()
        {
            try
            {
                PasteFormatOptions options = GetPasteOptions(_toPaste);
                TextFormatManager.Instance.ApplySavedFormat(_name, options);
            }
            catch (InvalidSelectionException)
            {
                throw new AutomationActionException(ResourceStrings.Word_DocumentTools_UnsupportedObjectException);
            }
            catch (Exception)
            {
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }
        /// <summary>
        /// Ticked options are OR-ed into one flag value, for example Font plus Color gives Font |
        /// Color. If nothing is ticked, the result is None.
        /// </summary>
        private PasteFormatOptions GetPasteOptions(ApplyTextFormatSettings settings)
        {
            // The Font flag is read from the field while the others come from the parameter. The
            // method is only called with that same field, so the two always match.
            return (PasteFormatOptions)((_toPaste.Font ? (int)PasteFormatOptions.Font : (int)PasteFormatOptions.None) |
                    (settings.FontSize ? (int)PasteFormatOptions.FontSize : (int)PasteFormatOptions.None) |
                        (settings.Color ? (int)PasteFormatOptions.Color : (int)PasteFormatOptions.None) |
                            (settings.Alignment ? (int)PasteFormatOptions.Alignment : (int)PasteFormatOptions.None) |
                                (settings.Indentation ? (int)PasteFormatOptions.Indentation : (int)PasteFormatOptions.None) |
                                    (settings.LineSpacing ? (int)PasteFormatOptions.LineSpacing : (int)PasteFormatOptions.None));
        }
        #endregion Protected Methods
    }
}
