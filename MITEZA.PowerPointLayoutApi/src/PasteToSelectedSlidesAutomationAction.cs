/*
 * Pastes the clipboard contents onto every slide in the active window's selected slide range,
 * inside one new undo entry. Nothing happens when the clipboard has no data object.
 */
using FENDALIO.Exceptions;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using MITEZA.WindowsHelper;
using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;


namespace MITEZA.PowerPointLayoutApi
{
    /// <summary>
    /// Class to create the "Paste To Selected Slides" button automation
    /// </summary>
    public class PasteToSelectedSlidesAutomationAction : PowerPointAutomationAction
    {
        /// <summary>
        /// Set from the active window's selection each time AutomationTask runs. It is disposed in
        /// that method's finally block, since this class has no CleanUp override.
        /// </summary>
        SelectionWrapper _selection = null;
        /// <summary>
        /// The application passed to the constructor; also handed to the base class. Used here to
        /// reach the active window.
        /// </summary>
        ApplicationWrapper _appWrapper = null;

        public PasteToSelectedSlidesAutomationAction(ApplicationWrapper appWrapper, string activityTypeId, string category)
            : base(appWrapper, activityTypeId, category, true, true, true)
        {
            this._appWrapper = appWrapper;
        }

        protected override void AutomationTask()
        {
            base.StartNewUndoEntry();

            // With no clipboard data there is nothing to paste, so the selection is never read.
            if (ClipboardWrapper.GetDataObject() != null)
            {
                using (DocumentWindowWrapper window = this._appWrapper.ActiveWindow)
                {
                    // The field and the local hold the same selection; the finally block disposes
                    // it through the local.
                    SelectionWrapper selection = this._selection = window.Selection;
                    try
                    {
                        // Get SlideRange of Selection
                        using (SlideRangeWrapper slideRange = this._selection.SlideRange)
                        {
                            // Iterate through the selected Slides
                            foreach (SlideWrapper Slide in slideRange)
                            {
                                // Each enumerated slide is disposed as soon as its paste finishes.
                                using (Slide) 
                                {
                                    // Paste to the Slides
                                    using (ShapesWrapper shapesSlide = Slide.Shapes)
                                    {
                                        // A COMException on one slide is swallowed so the
                                        // remaining slides are still pasted. The shapes returned
                                        // by Paste are disposed at once.
                                        try
                                        {
                                            //Paste the shapes
                                            shapesSlide.Paste().Dispose();
                                        }
                                        catch (System.Runtime.InteropServices.COMException)
                                        {
                                            // A failed paste on one slide does not stop the others
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Any other failure, such as reading SlideRange or a non-COM paste error,
                        // is replaced by this invalid-selection message, and the original
                        // exception is not kept.
                        throw new AutomationActionException(ResourceStrings.PowerPoint_PasteToSelectedSlides_InvalidSelection);
                    }
                    finally
                    {
                        if (selection != null)
                            selection.Dispose();
                    }
                }
            }
        }       
    }
}
