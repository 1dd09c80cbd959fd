using FENDALIO.Exceptions;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.Utilities;
using FENDALIO.WordWrappers;
using System;
using MITEZA.WordAutomation;
using MITEZA.Localization;
using FENDALIO.Logging;

namespace MITEZA.WordDocumentToolsApi
{
    /// <summary>
    /// This class is responsible for increasing or decreasing the size of the selected picture or shape.
    /// </summary>
    public class IncreaseDecreaseShapeSizeAutomationAction : WordAutomationAction
    {
        #region Protected Fields
        /// <summary>
        /// Reference for application wrapper.
        /// </summary>
        protected ApplicationWrapper _application;

        /// <summary>
        /// Variable indicating whether to Increase the Picture Size or Decrease. True = Increase False = Decrease.
        /// </summary>
        protected bool _increaseShapeSize;

        /// <summary>
        /// Field to store default scale factor value.
        /// </summary>
        protected float _defaultScaleFactor = 5.0f;

        #endregion Protected Fields

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="IncreaseDecreaseShapeSizeAutomationAction"/> class.
        /// </summary>
        /// <param name="applicationContext">The Word Context.</param>
        /// <param name="activityType">
        /// The activity type, identifies the task name.
        /// </param>
        /// <param name="increaseShape">
        /// The Boolean flag indicating whether to Increase or Decrease the Shape Size.
        /// True = Increase Shape Hight and Width.
        /// False = Decrease Shape Hight and Width.
        /// </param>
        public IncreaseDecreaseShapeSizeAutomationAction(
            WordAutomationContext applicationContext,
            string activityType,
            bool increaseShape)
            : base(applicationContext, activityType, "DOCUMENT", true, false)
        {
            _application = applicationContext.WordApplication;
            _increaseShapeSize = increaseShape;
        }
        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Performs the task, to modify Selected Picture or Shape Size.
        /// </summary>
        protected override void AutomationTask()
        {
            try
            {
                // The selection is read twice, once here and once below, and each read is disposed
                // separately. The type is checked again below because this check also accepts an
                // inline-shape selection.
                if (IsSelectionValid())
                {
                    using (SelectionWrapper selection = _application.Selection)
                    {
                        if (selection.HasShapeRange())
                        {
                            using (FloatingShapeRangeWrapper shapeRange = selection.ShapeRange)
                            {
                                // Only a single selected shape is resized; with two or more,
                                // nothing happens and no message is shown.
                                if (shapeRange.Count == 1)
                                {
                                    // The wrapper's indexer is zero-based, so index 0 is the one
                                    // selected shape.
                                    using (FloatingShapeWrapper shape = shapeRange[0])
                                    {
                                        IncreaseDecreaseShape(shape);
                                    }
                                }
                            }
                        }
                        else if (selection.Type == WordEnums.WordSelectionType.wdSelectionInlineShape)
                        {
                            using (InlineShapesWrapper inlineShapes = selection.InlineShapes)
                            {
                                // Only a single inline picture is resized; a multiple selection is
                                // silently skipped.
                                if (inlineShapes.Count == 1)
                                {
                                    using (InlineShapeWrapper inlineShape = inlineShapes[0])
                                    {
                                        IncreaseDecreasePicture(inlineShape);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged, not turned into an automation error, so a failed resize
                // gives the user no message.
                Logger.Default.Error(exception);
            }
        }

        #region Private Methods
        /// <summary>
        /// Method to validate the current selection.
        /// </summary>
        /// <returns>True if the current selection is valid for Increasing or Decreasing Size. False Otherwise.</returns>
        private bool IsSelectionValid()
        {
            bool isValid = false;
            using (SelectionWrapper selection = _application.Selection)
            {
                // A floating shape counts only when the selection type is also shape, so a shape
                // range reported with any other selection type is rejected unless it is an inline
                // shape.
                if (selection.HasShapeRange() && selection.Type == (WordEnums.WordSelectionType.wdSelectionShape))
                {
                    isValid = true;
                    return isValid;
                }

                if (selection.Type == WordEnums.WordSelectionType.wdSelectionInlineShape)
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Method to Increase or Decrease the Shape Size.
        /// </summary>
        /// <param name="shapeRange">The selected Shape.</param>
        private void IncreaseDecreaseShape(FloatingShapeWrapper shapeRange)
        {
            float scaleFactor = GetScaleFactor();
            // msoFalse scales relative to the current size rather than the original, so repeated
            // use compounds: two increases give 1.05 × 1.05 = 1.1025.
            shapeRange.ScaleHeight(scaleFactor, OfficeWrapperEnums.TriState.msoFalse);
            shapeRange.ScaleWidth(scaleFactor, OfficeWrapperEnums.TriState.msoFalse);
        }

        /// <summary>
        /// Method to Increase or Decrease the Picture Size.
        /// </summary>
        /// <param name="picture">The selected Picture.</param>
        private void IncreaseDecreasePicture(InlineShapeWrapper picture)
        {
            float scaleFactor = GetScaleFactor();
            // Inline scale values are percentages, so they are multiplied: 100 becomes 105 on
            // increase or 95 on decrease.
            picture.ScaleHeight = picture.ScaleHeight * scaleFactor;
            picture.ScaleWidth = picture.ScaleWidth * scaleFactor;
        }

        /// <summary>
        /// Method to get the scale factor depending on the increase or decrease property.
        /// </summary>
        /// <returns>The factor to be used for incrementing or decrementing the size.</returns>
        private float GetScaleFactor()
        {
            float scaleFactor = 1;
            // The percentage becomes a fraction: 5 / 100 = 0.05, which gives 1.05 to increase or
            // 0.95 to decrease.
            float defaultScaleFactor = _defaultScaleFactor / 100;
            if (_increaseShapeSize)
            {
                scaleFactor = scaleFactor + defaultScaleFactor;
            }
            else
            {
                scaleFactor = scaleFactor - defaultScaleFactor;
            }
            return scaleFactor;
        }
        #endregion
        #endregion Protected Methods

    }
}
