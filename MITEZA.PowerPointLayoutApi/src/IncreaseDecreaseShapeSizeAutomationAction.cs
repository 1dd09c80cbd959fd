/*
 * Enlarges or shrinks every shape in the current PowerPoint selection by a percentage read from
 * CoreSettings. AutomationTask opens a new undo entry and takes the active window's selection.
 * When the selection holds shapes, it computes one scale factor and applies it to each shape:
 * tables use their own proportional scaling, and other shapes are scaled in height and width about
 * their centre. Any failure while scaling is rethrown as an AutomationActionException with a
 * localized message.
 */
using FENDALIO.Exceptions;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Settings;
using MITEZA.Localization;
using MITEZA.PowerPointAutomation;
using System;

namespace MITEZA.PowerPointLayoutApi
{
    public class IncreaseDecreaseShapeSizeAutomationAction : PowerPointAutomationAction
    {
        #region Private Members
        private SelectionWrapper _selection;
        private bool _increaseShapeSize;
        /// <summary>
        /// Scale factor where 1 means unchanged size; GetShapeChangeBySize adjusts it in place.
        /// </summary>
        private float _shapeChangeBySize = 1; // In decimal
        #endregion

        #region Constructor
        public IncreaseDecreaseShapeSizeAutomationAction(ApplicationWrapper appWrapper,
            string activityTypeId, string category = "LAYOUT", bool increaseShapeSize = true,
            bool shouldRunAllReadinessTests = true, bool enableExcelInteractionLocking = true) :
            base(appWrapper, activityTypeId, category, shouldRunAllReadinessTests,
                enableExcelInteractionLocking, true)
        {
            _increaseShapeSize = increaseShapeSize;
        }
        #endregion

        #region Protected Methods
        protected override void AutomationTask()
        {
            // Opens a new undo entry before any shape is changed.
            base.StartNewUndoEntry();

            // _selection is assigned in the using statement, so it is disposed when the block
            // ends.
            using (DocumentWindowWrapper pptDocumentWindow = base.Application.ActiveWindow)
            using (_selection = pptDocumentWindow.Selection)
            {
                if (_selection.HasShapeRange())
                {
                    try
                    {
                        _shapeChangeBySize = GetShapeChangeBySize();

                        using (ShapeRangeWrapper shapeRange = _selection.ShapeRange)
                        {
                            foreach (ShapeWrapper shape in shapeRange)
                            using (shape)
                            {
                                if (shape.HasTable)
                                {
                                    using (TableWrapper table = shape.Table)
                                    {
                                        // Tables are scaled through their own method instead of
                                        // ScaleHeight and ScaleWidth.
                                        table.scaleProportionally(_shapeChangeBySize);
                                    }
                                }
                                else
                                {
                                    // msoFalse scales relative to the current size, not the
                                    // original, and scaling from the middle keeps the centre
                                    // fixed. For example, a factor of 0.9 turns a 200-point-high
                                    // shape into 180 points, trimming 10 from the top and 10 from
                                    // the bottom.
                                    shape.ScaleHeight(_shapeChangeBySize,
                                    EnumsWrapper.MsoTriState.msoFalse,
                                    EnumsWrapper.MsoScaleFrom.msoScaleFromMiddle);
                                    shape.ScaleWidth(_shapeChangeBySize,
                                        EnumsWrapper.MsoTriState.msoFalse,
                                        EnumsWrapper.MsoScaleFrom.msoScaleFromMiddle);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The original exception is replaced, so only the localized message
                        // reaches the caller.
                        throw new AutomationActionException(ResourceStrings.PowerPoint_IncreaseDecreaseShapeSize_ErrorMessage);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Settings are percentages: starting from 1, an IncreaseShapeSize of 10 gives 1.1 and a
        /// DecreaseShapeSize of 10 gives 0.9. The result is stored back in the field before it is
        /// returned.
        /// </summary>
        private float GetShapeChangeBySize()
        {
            if (_increaseShapeSize)
            {
                _shapeChangeBySize += CoreSettings.Instance.IncreaseShapeSize / 100f;
            }
            else
            {
                _shapeChangeBySize -= CoreSettings.Instance.DecreaseShapeSize / 100f;
            }

            return _shapeChangeBySize;
        }
        #endregion
    }
}
