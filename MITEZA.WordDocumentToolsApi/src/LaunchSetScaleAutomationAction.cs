using FENDALIO.OfficeWrappers;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using System;
using MITEZA.WordAutomation;
using MITEZA.WordDocumentToolsUi;
using MITEZA.WordDocumentToolsUi.PictureTab.Sizing;
using MITEZA.WordDocumentToolsUi.PictureTab.Sizing.SetScale;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using FENDALIO.Logging;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// This class is responsible for invoking the Macro logic of Action "Launch Word Set Scale UI".
    /// </summary>
    public class LaunchSetScaleAutomationAction : WordAutomationAction
    {
        #region Protected Fields
        protected ApplicationWrapper _application;

        #endregion Protected Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchSetScaleAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The Word Context.</param>
        public LaunchSetScaleAutomationAction(WordAutomationContext applicationContext)
            : base(applicationContext, "WordSetScale", "DOCUMENT", true, false)
        {
            _application = applicationContext.WordApplication;
        }
        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Performs the task.
        /// </summary>
        protected override void AutomationTask()
        {
            try
            {
                // The dialog opens only for exactly one floating shape, or one inline shape that
                // is neither a chart nor SmartArt. Otherwise nothing happens and no message is
                // shown.
                if (IsSelectionValid())
                {
                    using (var setScaleView = new SetScaleView(DocumentToolsAdapterFactory.Instance))
                    {
                        // The dialog is shown with no owner window. The using block disposes the
                        // view once the call returns.
                        setScaleView.ShowOfficeDialog(null, null);
                    }
                }
            }
            catch (System.Exception exception)
            {
                // Failures are logged only, so the user gets no error message.
                Logger.Default.Error(exception);
            }
        }

        #region Private Methods
        /// <summary>
        /// Method to validate the current selection.
        /// </summary>
        /// <returns>True if the current selection is valid for Launch Set Scale. False Otherwise.</returns>
        private bool IsSelectionValid()
        {
            bool isValid = false;
            using (SelectionWrapper selection = _application.Selection)
            {
                // Floating shapes are checked first; the inline branch runs only when there is no
                // shape range.
                if (selection.HasShapeRange())
                {
                    isValid = CheckShapeCount(selection);
                }
                else if (selection.Type == WordEnums.WordSelectionType.wdSelectionInlineShape)
                {
                    isValid = IsInlineShapeValidForSetScale(selection);
                }
            }
            return isValid;
        }

        /// <summary>
        /// Method to check if only single shape is selected to allow set shape.
        /// </summary>
        /// <param name="selection"></param>
        /// <returns></returns>
        private bool CheckShapeCount(SelectionWrapper selection)
        {
            bool isValid = false;
            // This repeats the caller's shape-range check, so the method can also be used on its
            // own.
            if (selection.HasShapeRange())
            {
                using (FloatingShapeRangeWrapper shapeRange = selection.ShapeRange)
                {
                    if (shapeRange.Count == 1)
                    {
                        isValid = true;
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Method to check if the selected shape is valid for shape execution.
        /// </summary>
        /// <param name="selection"></param>
        /// <returns>True if selection is valid, else return false. </returns>
        private bool IsInlineShapeValidForSetScale(SelectionWrapper selection)
        {
            bool isValid = false;
            using (InlineShapesWrapper inlineShapes = selection.InlineShapes)
            {
                if (inlineShapes.Count == 1)
                {
                    using (InlineShapeWrapper inlineShape = inlineShapes[0])
                    {
                        // Charts and SmartArt are excluded even when they are the only inline
                        // shape selected.
                        if (inlineShape.HasChart == false && inlineShape.HasSmartArt == false)
                        {
                            isValid = true;
                        }
                    }
                }
            }
            return isValid;
        }



        #endregion
        #endregion Protected Methods
    }
}
