/*
 * Reads and changes the size, scale percentage, aspect-ratio lock and text wrapping of the shape
 * or picture selected in Word. Floating shapes (the selection's shape range) and inline shapes
 * (its inline shapes collection) are handled on separate branches. Each method that acts on the
 * selection gets it from the application wrapper and disposes every wrapper it opens through using
 * blocks. Inline pictures report and accept scale percentages directly, but floating shapes are
 * only scaled by a factor. So the last applied height and width percentages are kept in the
 * SetScaleSettings singleton, which GetShapeInfo, ScaleHeight, ScaleWidth and SaveSetScaleInfo
 * share. Sizes reach callers in inches and are converted to and from Word's points, and most edits
 * log and swallow exceptions, so a failure shows up as a zero or unchanged result rather than an
 * error.
 */
using static FENDALIO.WordWrappers.WordEnums;
using FENDALIO.WordWrappers;
using MITEZA.Settings;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace MITEZA.WordDocumentTools
{
    public class WordShapeManager
    {
        /// <summary>
        /// Application wrapper that supplies the selection, the undo record and the point/inch
        /// conversions; set once by the constructor.
        /// </summary>
        protected ApplicationWrapper _application = null;
        protected static WordShapeModel _shapeModel = null;

        public WordShapeManager(ApplicationWrapper app)
        {
            this._application = app;
        }

        /// <summary>
        /// Builds a model of the selection. Height and width stay null and the lock stays false
        /// unless exactly one floating shape, or exactly one inline shape that is neither a chart
        /// nor SmartArt, is selected. In that case the scale values also stay at 0.
        /// </summary>
        public WordShapeModel GetSelectedShapeInfo()
        {
            WordShapeModel shapeInfo = new WordShapeModel(null, null, false);

            using (SelectionWrapper s = _application.Selection)
            {
                // Floating shapes are checked first; the inline branch is reached only when the
                // selection has no shape range.
                if (s.HasShapeRange() == true)
                {
                    using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                    {
                        if (shapeRange.Count == 1)
                        {
                            using (FloatingShapeWrapper selectedShape = shapeRange[0])
                            {
                                this.GetShapeInfo(selectedShape, shapeInfo);
                            }
                        }
                    }
                }
                else if (s.Type == WordSelectionType.wdSelectionInlineShape)
                {
                    using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                    {
                        if (inlineShapes.Count == 1)
                        {
                            using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                            {
                                // Charts and SmartArt are skipped, so the model keeps its null
                                // sizes for them.
                                if (selectedPicture.HasChart == false && selectedPicture.HasSmartArt == false)
                                {
                                    this.GetPictureInfo(selectedPicture, shapeInfo);
                                }
                            }
                        }
                    }
                }
            }
            // Returned even when nothing qualified, so callers have to check Height and Width for
            // null.
            return shapeInfo;

        }

        /// <summary>
        /// Fills the model from a floating shape, converting its point dimensions to inches. The
        /// scale values come from the stored settings rather than from the shape.
        /// </summary>
        public void GetShapeInfo(FloatingShapeWrapper selectedShape,WordShapeModel shapeInfo)
        {
                shapeInfo.Height = _application.PointsToInches(selectedShape.Height);
                shapeInfo.Width = _application.PointsToInches(selectedShape.Width);
                shapeInfo.LockAspectRatio = this.DetermineLockAspectRatio(selectedShape.LockAspectRatio);
                // A stored 0 means no scale has been recorded yet and is reported as 100 percent.
                shapeInfo.ScaleHeight = SetScaleSettings.GetInstance.ScaledHeightPercentage ==0 ? 100F: SetScaleSettings.GetInstance.ScaledHeightPercentage;
                shapeInfo.ScaleWidth = SetScaleSettings.GetInstance.ScaledWidthPercentage ==0 ? 100F: SetScaleSettings.GetInstance.ScaledWidthPercentage;
        }

        /// <summary>
        /// Inline pictures expose their scale percentages directly, so these are copied from the
        /// picture itself instead of from the settings.
        /// </summary>
        public void GetPictureInfo(InlineShapeWrapper selectedPicture, WordShapeModel shapeInfo)
        {
                shapeInfo.Height = _application.PointsToInches(selectedPicture.Height);
                shapeInfo.Width = _application.PointsToInches(selectedPicture.Width);
                shapeInfo.LockAspectRatio = this.DetermineLockAspectRatio(selectedPicture.LockAspectRatio);
                shapeInfo.ScaleHeight = selectedPicture.ScaleHeight;
                shapeInfo.ScaleWidth = selectedPicture.ScaleWidth;
        }

        /// <summary>
        /// Only msoTrue counts as locked; msoFalse and any other tri-state value yield false.
        /// </summary>
        private bool DetermineLockAspectRatio(FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState lockAspectRatio)
        {
            if (lockAspectRatio == FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue)
            {
                return true;
            }
             return false;
        }

        /// <summary>
        /// Applies a new height scale percentage to the selection and returns the width percentage
        /// that goes with it. The result is 0 when nothing was scaled or an error was logged.
        /// </summary>
        public float ScaleHeight(float scaleHeight, float scaleWidth, bool lockAspect)
        {
            // Baseline for the relative factor below: the last stored height percentage, or 100 if
            // none is stored.
            float previousScaleHeight = SetScaleSettings.GetInstance.ScaledHeightPercentage == 0F ? 100F : SetScaleSettings.GetInstance.ScaledHeightPercentage;
            float newScaleWidth = 0;

            using (SelectionWrapper s = _application.Selection)
            {
                if (s.HasShapeRange() == true)
                {
                    using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                    {
                        // Only the first shape of the range is scaled.
                        using (FloatingShapeWrapper selectedShape = shapeRange[0])
                        {
                            try
                            {
                                // Floating shapes are scaled by new over previous percentage. For
                                // example, stored 100 and requested 150 gives 1.5, and a later
                                // request of 75 gives 75/150 = 0.5, bringing the shape to 75
                                // percent of where 100 was.
                                float scaleFactor = scaleHeight / previousScaleHeight;
                                // msoFalse makes the factor relative to the shape's current size,
                                // not its original size, which is why the previous percentage is
                                // divided out above.
                                selectedShape.ScaleHeight(scaleFactor, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoFalse);
                                if (lockAspect)
                                {
                                    // update the scale width scaling only if the lock the aspect ratio is checked
                                    SetScaleSettings.GetInstance.ScaledWidthPercentage = (scaleHeight) * scaleWidth / previousScaleHeight;
                                }
                                // The returned width is whatever is now stored, so with the lock
                                // off it is the unchanged previous width (0 read as 100). With the
                                // lock on, scaleHeight 150, scaleWidth 80 and a previous height of
                                // 100 store and return 120.
                                newScaleWidth =  SetScaleSettings.GetInstance.ScaledWidthPercentage == 0F ? 100F : SetScaleSettings.GetInstance.ScaledWidthPercentage;
                            }
                            catch(Exception ex) {
                                FENDALIO.Logging.Logger.Default.Error(ex);
                            }
                        }
                    }
                }
                else if (s.Type == WordSelectionType.wdSelectionInlineShape)
                {
                    using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                    {
                        // Only the first inline shape is used; charts and SmartArt are left
                        // untouched and the return stays 0.
                        using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                        {
                            if (selectedPicture.HasChart == false && selectedPicture.HasSmartArt == false)
                            {
                                try
                                {
                                    // Inline pictures take the percentage directly. The width
                                    // percentage is read back afterwards, so any change Word made
                                    // to it is what gets returned and, with the lock on, stored.
                                    selectedPicture.ScaleHeight = scaleHeight; 
                                    newScaleWidth =  selectedPicture.ScaleWidth;                                    
                                    if (lockAspect)
                                    {
                                        SetScaleSettings.GetInstance.ScaledWidthPercentage = newScaleWidth;
                                    }


                                }
                                catch (Exception ex)
                                {
                                    FENDALIO.Logging.Logger.Default.Error(ex);
                                }
                            }
                        }
                    }
                }
            }

            // Stored after either branch, even when nothing was selected or scaling failed, so the
            // next call computes its factor from this value.
            SetScaleSettings.GetInstance.ScaledHeightPercentage = scaleHeight;
            return newScaleWidth;
        }

        /// <summary>
        /// Mirror of ScaleHeight with height and width swapped: applies a width percentage and
        /// returns the matching height percentage, or 0 when nothing was scaled.
        /// </summary>
        public float ScaleWidth(float scaleHeight, float scaleWidth, bool lockAspect)
        {
            // Baseline is the last stored width percentage, with 0 read as 100.
            float previousScaleWidth = SetScaleSettings.GetInstance.ScaledWidthPercentage == 0F ? 100F : SetScaleSettings.GetInstance.ScaledWidthPercentage;
            float newScaleHeight = 0;

            using (SelectionWrapper s = _application.Selection)
            {
                if (s.HasShapeRange() == true)
                {
                    using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                    {
                        using (FloatingShapeWrapper selectedShape = shapeRange[0])
                        {
                            // For example, a stored width of 80 and a requested 40 gives a factor
                            // of 0.5 against the current size.
                            float scaleFactor = scaleWidth / previousScaleWidth;
                            try
                            {
                                selectedShape.ScaleWidth(scaleFactor, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoFalse);
                                if (lockAspect)
                                {
                                    // Height follows proportionally; for example, scaleWidth 50,
                                    // scaleHeight 100 and a previous width of 100 store a height
                                    // of 50.
                                    SetScaleSettings.GetInstance.ScaledHeightPercentage = (scaleHeight) * scaleWidth / previousScaleWidth;
                                }
                                // With the lock off, this returns the previously stored height
                                // percentage unchanged (0 read as 100).
                                newScaleHeight = SetScaleSettings.GetInstance.ScaledHeightPercentage == 0F ? 100F : SetScaleSettings.GetInstance.ScaledHeightPercentage;
                            }
                            catch (Exception ex)
                            {
                                FENDALIO.Logging.Logger.Default.Error(ex);
                            }
                        }
                    }
                }
                else if (s.Type == WordSelectionType.wdSelectionInlineShape)
                {
                    using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                    {
                        using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                        {
                            if (selectedPicture.HasChart == false && selectedPicture.HasSmartArt == false)
                            {
                                try
                                {
                                    // The height percentage read back after setting the width is
                                    // returned and, with the lock on, becomes the stored height
                                    // baseline.
                                    selectedPicture.ScaleWidth = scaleWidth;
                                    newScaleHeight = selectedPicture.ScaleHeight;
                                    if (lockAspect)
                                    {
                                        SetScaleSettings.GetInstance.ScaledHeightPercentage = newScaleHeight;
                                    }

                                }
                                catch (Exception ex)
                                {
                                    FENDALIO.Logging.Logger.Default.Error(ex);
                                }
                            }
                        }
                    }
                }
            }

            // Stored unconditionally, like the height in ScaleHeight, so it is the next call's
            // baseline.
            SetScaleSettings.GetInstance.ScaledWidthPercentage = scaleWidth;
            return newScaleHeight;
        }

        /// <summary>
        /// Sets the lock on the first floating shape of the selection, or else on the first inline
        /// shape, mapping true to msoTrue and false to msoFalse. Inline charts and SmartArt are not
        /// excluded here.
        /// </summary>
        public void SetLockAspectRatio(bool lockAspect)
        {
            using (SelectionWrapper s = _application.Selection)
            {
                if (s.HasShapeRange() == true)
                {
                    using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                    {
                        using (FloatingShapeWrapper selectedShape = shapeRange[0])
                        {
                            try
                            {
                                if (lockAspect == true)
                                {
                                    selectedShape.LockAspectRatio = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue;
                                }
                                else
                                {
                                    selectedShape.LockAspectRatio = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoFalse;
                                }
                            }
                            catch (Exception ex)
                            {
                                FENDALIO.Logging.Logger.Default.Error(ex);
                            }
                        }
                    }
                }
                else if (s.Type == WordSelectionType.wdSelectionInlineShape)
                {
                    using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                    {
                        using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                        {
                            try
                            {
                                if (lockAspect == true)
                                {
                                    selectedPicture.LockAspectRatio = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue;
                                }
                                else
                                {
                                    selectedPicture.LockAspectRatio = FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoFalse;
                                }
                            }
                            catch (Exception ex)
                            {
                                FENDALIO.Logging.Logger.Default.Error(ex);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Overwrites both stored percentages, which become what the next floating ScaleHeight or
        /// ScaleWidth call divides by. Storing 0 makes those calls treat the baseline as 100.
        /// </summary>
        public void SaveSetScaleInfo(float height, float width)
        {
            SetScaleSettings.GetInstance.ScaledHeightPercentage = height;
            SetScaleSettings.GetInstance.ScaledWidthPercentage = width;
        }

        /// <summary>
        /// Sets the selected shape's height from inches and returns its width in inches as read
        /// afterwards, so any width change Word made is included. The result is 0 when no single
        /// eligible shape is selected or the change failed.
        /// </summary>
        public float SetHeight(float height)
        {
            float saveWidth = 0;

            using (SelectionWrapper s = _application.Selection)
            {
                if (s.HasShapeRange() == true)
                {
                    using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                    {
                        // A range of more than one floating shape is left unchanged and 0 is
                        // returned.
                        if (shapeRange.Count == 1)
                        {
                            using (FloatingShapeWrapper selectedShape = shapeRange[0])
                            {
                                try
                                {
                                    // Inches go to points for Word, and the width read back goes
                                    // to inches for the caller.
                                    selectedShape.Height = _application.InchesToPoints(height);
                                    saveWidth = _application.PointsToInches(selectedShape.Width);                                    
                                }

                                catch (Exception ex)
                                {
                                    FENDALIO.Logging.Logger.Default.Error(ex);
                                }
                            }
                        }
                    }
                }
                else if (s.Type == WordSelectionType.wdSelectionInlineShape)
                {
                    using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                    {
                        if (inlineShapes.Count == 1)
                        {
                            using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                            {
                                // Inline charts and SmartArt are not resized, so the result stays
                                // 0.
                                if (selectedPicture.HasChart == false && selectedPicture.HasSmartArt == false)
                                {
                                    try
                                    {
                                        selectedPicture.Height = _application.InchesToPoints(height);
                                        saveWidth = _application.PointsToInches(selectedPicture.Width);
                                    }
                                    catch(Exception ex)
                                    {
                                        FENDALIO.Logging.Logger.Default.Error(ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return saveWidth;
        }

        /// <summary>
        /// Mirror of SetHeight: sets the width from inches and returns the height in inches read
        /// afterwards, or 0 when nothing eligible was resized.
        /// </summary>
        public float SetWidth(float width)
        {
            float saveHeight = 0;

            using (SelectionWrapper s = _application.Selection)
            {
                if (s.HasShapeRange() == true)
                {
                    using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                    {
                        if (shapeRange.Count == 1)
                        {
                            using (FloatingShapeWrapper selectedShape = shapeRange[0])
                            {
                                try
                                {
                                    selectedShape.Width = _application.InchesToPoints(width);
                                    saveHeight = _application.PointsToInches(selectedShape.Height);
                                }
                                catch(Exception ex)
                                {
                                    FENDALIO.Logging.Logger.Default.Error(ex);
                                }
                            }
                        }
                    }
                }
                else if (s.Type == WordSelectionType.wdSelectionInlineShape)
                {
                    using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                    {
                        if (inlineShapes.Count == 1)
                        {
                            using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                            {
                                // Inline charts and SmartArt are skipped, leaving the result at 0.
                                if (selectedPicture.HasChart == false && selectedPicture.HasSmartArt == false)
                                {
                                    try
                                    {
                                        selectedPicture.Width = _application.InchesToPoints(width);
                                        saveHeight = _application.PointsToInches(selectedPicture.Height);
                                    }
                                    catch (Exception ex)
                                    {
                                        FENDALIO.Logging.Logger.Default.Error(ex);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return saveHeight;
        }

        /// <summary>
        /// Restores the original proportions of the selected picture, inline or floating, inside a
        /// custom undo record so the several size changes undo as one step. Non-picture inline
        /// shapes and non-picture floating shapes are left alone.
        /// </summary>
        public void ResetAspectRatio()
        {

            // With no application wrapper nothing happens, not even an undo record.
            if (_application != null)
            {
                using (UndoRecordWrapper ur = _application.UndoRecord)
                {
                    ur.StartCustomRecord();

                    using (SelectionWrapper s = _application.Selection)
                    {
                        if (s.Type == WordSelectionType.wdSelectionInlineShape)
                        {
                            using (InlineShapesWrapper inlineShapes = s.InlineShapes)
                            {
                                // Only a selection of exactly one inline shape is considered.
                                if (inlineShapes.Count == 1)
                                {
                                    using (InlineShapeWrapper selectedPicture = inlineShapes[0])
                                    {
                                        if (selectedPicture.Type == WordInlineShapeType.wdInlineShapePicture)
                                        {
                                            this.ResetInlineShapePicture(selectedPicture);
                                        }
                                    }
                                }
                            }
                        }
                        else if (s.Type == WordSelectionType.wdSelectionShape)
                        {
                            // Only a wdSelectionShape selection reaches here, and only its first
                            // shape is checked for being a picture.
                            using (FloatingShapeRangeWrapper shapeRange = s.ShapeRange)
                            {
                                using (FloatingShapeWrapper shapePicture = shapeRange[0])
                                {
                                    if (shapePicture.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.msoPicture)
                                    {
                                        this.ResetShapePicture(shapePicture);
                                    }
                                }
                            }
                        }
                    }

                    // Closes the record opened above. The reset helpers catch their own
                    // exceptions, so a failed resize inside them still reaches this line.
                    ur.EndCustomRecord();
                }
            }
        }

        /// <summary>
        /// Keeps the picture within its current bounds but with its original proportions. It first
        /// resets both scales to 100 percent to learn the original size, then sets both scales to
        /// the smaller of the old-to-original ratios.
        /// </summary>
        private void ResetInlineShapePicture(InlineShapeWrapper selectedPicture)
        {
            try
            {
                float oldHeight = selectedPicture.Height;
                float oldWidth = selectedPicture.Width;
                selectedPicture.ScaleHeight = 100;
                selectedPicture.ScaleWidth = 100;
                float newHeight = selectedPicture.Height;
                float newWidth = selectedPicture.Width;

                // Ratios are in percent to match the scale properties. For example, an original of
                // 200x100 points shown at 100x100 gives a width ratio of 50 and a height ratio of
                // 100.
                float heightPercent = (oldHeight / newHeight) * 100;
                float widthPercent = (oldWidth / newWidth) * 100;

                // The smaller ratio goes on both axes so neither dimension exceeds its old size;
                // in the example both scales become 50, giving 100x50 points.
                if (heightPercent > widthPercent)
                {
                    selectedPicture.ScaleHeight = widthPercent;
                    selectedPicture.ScaleWidth = widthPercent;
                }
                else
                {
                    selectedPicture.ScaleHeight = heightPercent;
                    selectedPicture.ScaleWidth = heightPercent;
                }
            }
            catch(Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex);
            }
        }

        /// <summary>
        /// Floating counterpart of the inline reset, using scale calls relative to the original
        /// size instead of percentage properties.
        /// </summary>
        private void ResetShapePicture(FloatingShapeWrapper shapePicture)
        {
            try
            {
                float oldHeight = shapePicture.Height;
                float oldWidth = shapePicture.Width;
                // A factor of 1 with msoTrue returns each dimension to the picture's original
                // size, which is then read back.
                shapePicture.ScaleHeight(1, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
                shapePicture.ScaleWidth(1, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
                float newHeight = shapePicture.Height;
                float newWidth = shapePicture.Width;

                // These are plain factors rather than percentages, for example 0.5 for half the
                // original, because the scale calls take factors.
                float heightPercent = oldHeight / newHeight;
                float widthPercent = oldWidth / newWidth;

                if (heightPercent > widthPercent)
                {
                    // These calls are also relative to the original size, so applying the smaller
                    // factor to both axes gives original proportions within the previous bounds.
                    shapePicture.ScaleHeight(widthPercent, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
                    shapePicture.ScaleWidth(widthPercent, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
                }
                else
                {
                    shapePicture.ScaleHeight(heightPercent, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
                    shapePicture.ScaleWidth(heightPercent, FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
                }
            }
            catch (Exception ex)
            {
                FENDALIO.Logging.Logger.Default.Error(ex);
            }
        }

        /// <summary>
        /// Sets the text wrapping type of the selected shape range inside a custom undo record; any
        /// exception is discarded without logging.
        /// </summary>
        public void SetPositioning(WordWrapType wrapType)
        {
            using (UndoRecordWrapper ur = _application.UndoRecord)
            {
                ur.StartCustomRecord();

                try
                {
                    using (SelectionWrapper s = _application.Selection)
                    {
                        using (FloatingShapeRangeWrapper picture = s.ShapeRange)
                        {
                            using (WrapFormatWrapper wrapInfo = picture.WrapFormat)
                            {
                                wrapInfo.Type = wrapType;
                            }
                        }
                    }
                }
                catch (Exception ) { }

                // The empty catch above swallows any failure, so the record opened above is still
                // closed.
                ur.EndCustomRecord();
            }
        }

    }
}
