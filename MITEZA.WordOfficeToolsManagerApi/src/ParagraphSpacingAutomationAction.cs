/*
 * Sets the space before and after the paragraphs in the current Word selection. Each value is
 * nullable, and a null value leaves that setting unchanged. The selection and paragraph format
 * wrappers are disposed in reverse order of opening. Any failure is reported as an automation
 * action exception with a localized message.
 */
using FENDALIO.Exceptions;
using FENDALIO.WordWrappers;
using MITEZA.Localization;
using System;
using MITEZA.WordWrappers;
using MITEZA.WordAutomation;

namespace MITEZA.WordOfficeToolsManagerApi
{
    public class ParagraphSpacingAutomationAction : WordAutomationAction
    {
        protected ApplicationWrapper _application;
        /// <summary>
        /// Null keeps the existing setting. For example, passing null and 12 changes only
        /// SpaceAfter, setting it to 12.
        /// </summary>
        protected float? _spaceBefore;
        protected float? _spaceAfter;

        public ParagraphSpacingAutomationAction(WordAutomationContext applicationContext, float? spaceBefore, float? spaceAfter)
            : base(applicationContext, "ParagraphSpacing", "DOCUMENT", true, false)
        {
            _spaceBefore = spaceBefore;
            _spaceAfter = spaceAfter;
            _application = applicationContext.WordApplication;
        }

        protected override void AutomationTask()
        {
            try
            {
                using (SelectionWrapper selection = _application.Selection)
                {
                    using (ParagraphFormatWrapper paragraphFormat = selection.ParagraphFormat)
                    {
                        if (_spaceBefore.HasValue)
                        {
                            paragraphFormat.SpaceBefore = _spaceBefore.Value;
                        }
                        if (_spaceAfter.HasValue)
                        {
                            paragraphFormat.SpaceAfter = _spaceAfter.Value;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The original exception is dropped, and this reuses the same resource string as
                // the native-command action.
                throw new AutomationActionException(ResourceStrings.Word_ExecuteNativeFunctionality);
            }
        }
    }
}
