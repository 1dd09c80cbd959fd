/*
 * Reads and changes the size, aspect-ratio lock and scale of the shapes selected in PowerPoint.
 * SetSelectionInfo or UpdateSelectionInfo snapshot each selected shape into a cached list.
 * GetSizingInfo folds that list into one SizingInfo, blanking any value that differs between
 * shapes. The apply and scale methods write directly to every currently selected shape. Scale
 * percentages persist in the SetScaleSettings singleton and act as the baseline for relative
 * scaling, which SetScaleHeight and SetScaleWidth both read and update.
 */
using MITEZA.Settings;
using System;
using System.Collections.Generic;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Logging;

namespace MITEZA.PowerPointLayout
{
    public class SizingManager
    {
        private ApplicationWrapper _application;
        /// <summary>
        /// Null until a selection is captured; an empty list means the last selection had no usable
        /// top-level shape range.
        /// </summary>
        private List<SizingInfo> _shapeSizingInfo;

        public SizingManager(ApplicationWrapper application)
        {
            _application = application;
        }

        public SizingInfo GetSizingInfo()
        {
            if (_shapeSizingInfo != null && _shapeSizingInfo.Count > 0)
            {
                // The first cached entry itself is returned and changed, so merged nulls and scale
                // values stay in the cache until the list is replaced.
                SizingInfo shapeInfo = _shapeSizingInfo[0];
                if(_shapeSizingInfo.Count > 1)
                {
                     shapeInfo = CheckSizingInfoProperties(shapeInfo);
                }
                // A stored 0 is treated as unset and shown as 100 percent.
                shapeInfo.ScaleHeight = (SetScaleSettings.GetInstance.ScaledHeightPercentage == 0 ? 100 : SetScaleSettings.GetInstance.ScaledHeightPercentage);
                shapeInfo.ScaleWidth = (SetScaleSettings.GetInstance.ScaledWidthPercentage == 0 ? 100 : SetScaleSettings.GetInstance.ScaledWidthPercentage);

                return shapeInfo;
            }
            else if (_shapeSizingInfo != null && _shapeSizingInfo.Count == 0)
            {
                // An empty selection yields no height or width, an unlocked ratio and 100 percent
                // scales; null is returned if nothing was ever captured.
                return new SizingInfo(null, null, false.ToString() ) { ScaleHeight = 100, ScaleWidth = 100};
            }
            return null;

        }

        /// <summary>
        /// Compares every later entry with the first; any difference clears height or width to null
        /// or marks the lock as Indeterminate. For example, heights 2, 2 and 3 give null, while
        /// widths 4, 4 and 4 keep 4. Float values are compared exactly.
        /// </summary>
        public SizingInfo CheckSizingInfoProperties(SizingInfo shapeInfo)
        {
            for (int i = 1; i < _shapeSizingInfo.Count; i++)
            {
                var shape = _shapeSizingInfo[i];
                if (shape.Height != shapeInfo.Height)
                {
                    shapeInfo.Height = null;
                }
                if (shape.Width != shapeInfo.Width)
                {
                    shapeInfo.Width = null;
                }
                if (shape.LockAspectRatio != shapeInfo.LockAspectRatio)
                {
                    shapeInfo.LockAspectRatio = "Indeterminate";
                }
            }
            return shapeInfo;
        }

        public void SetSelectionInfo(SelectionWrapper selectionWrapper)
        {
            // Shapes selected inside a group, or no shape selection at all, give an empty list; a
            // shape range that is null or empty leaves the previous list in place.
            if(selectionWrapper.HasShapeRange() && !selectionWrapper.HasChildShapeRange)
            {
                using (ShapeRangeWrapper shapeRange = selectionWrapper.ShapeRange)
                {
                    if(shapeRange != null && shapeRange.Count > 0)
                    {
                        List<SizingInfo> infoList = new List<SizingInfo>();

                        for (int i = 0; i < shapeRange.Count; i++)
                        {
                            using (ShapeWrapper shape = shapeRange[i])
                            {
                                SizingInfo shapeInfo = new SizingInfo
                                {
                                    Height = shape.HeightInInches,
                                    Width = shape.WidthInInches,
                                };

                                // Any state other than msoTrue, such as a mixed one, is stored as
                                // False.
                                if (shape.LockAspectRatio == EnumsWrapper.MsoTriState.msoTrue)
                                {
                                    shapeInfo.LockAspectRatio = true.ToString();
                                }
                                else
                                {
                                    shapeInfo.LockAspectRatio = false.ToString();
                                }

                                infoList.Add(shapeInfo);
                            }
                        }

                        _shapeSizingInfo = infoList;
                    }
                }
            }
            else
            {
                _shapeSizingInfo = new List<SizingInfo>();
            }
        }

        /// <summary>
        /// Works like SetSelectionInfo but reads the active shapes, skips the child-range check,
        /// and keeps the previous list when nothing is selected.
        /// </summary>
        public void UpdateSelectionInfo(ApplicationWrapper application)
        {
            using (ShapeRangeWrapper shapeRange = application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count >0)
                {
                    List<SizingInfo> infoList = new List<SizingInfo>();

                    for (int i = 0; i < shapeRange.Count; i++)
                    {
                        using (ShapeWrapper shape = shapeRange[i])
                        {
                            SizingInfo shapeInfo = new SizingInfo
                            {
                                Height = shape.HeightInInches,
                                Width = shape.WidthInInches,
                            };

                            if (shape.LockAspectRatio == EnumsWrapper.MsoTriState.msoTrue)
                            {
                                shapeInfo.LockAspectRatio = true.ToString();
                            }
                            else
                            {
                                shapeInfo.LockAspectRatio = false.ToString();
                            }

                            infoList.Add(shapeInfo);
                        }
                    }

                    _shapeSizingInfo = infoList;
                }
            }
        }

        /// <summary>
        /// Each shape is disposed after use; a shape that rejects the new height is skipped and the
        /// rest are still changed.
        /// </summary>
        public void ApplyHeight(ApplicationWrapper application, float height)
        {
            using (ShapeRangeWrapper shapeRange = application.GetActiveShapes())
            {
                if(shapeRange != null && shapeRange.Count >0)
                {
                    foreach(ShapeWrapper shape in shapeRange)
                    {
                        using(shape)
                        {
                            try
                            {
                                shape.HeightInInches = height;
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
        }

        public void ApplyWidth(ApplicationWrapper application, float width)
        {
            using (ShapeRangeWrapper shapeRange = application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            try
                            {
                                shape.WidthInInches = width;
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only a case-insensitive True locks the ratio; False, Indeterminate or null unlock every
        /// selected shape.
        /// </summary>
        public void ApplyLockAspectRatio(ApplicationWrapper application, string lockAspect)
        {
            using (ShapeRangeWrapper shapeRange = application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            if (string.Equals(lockAspect, true.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            {
                                shape.LockAspectRatio = FENDALIO.PowerPointWrappers.EnumsWrapper.MsoTriState.msoTrue;
                            }
                            else
                            {
                                shape.LockAspectRatio = FENDALIO.PowerPointWrappers.EnumsWrapper.MsoTriState.msoFalse;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Changes only pictures among the non-grouped selected shapes, rescaling each to its
        /// native proportions within the box it had before.
        /// </summary>
        public void ResetAspectRatio(ApplicationWrapper application)
        {
            using (ShapeRangeWrapper shapeRange = application.GetNonGroupedActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            if (shape.Type == FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType.Picture)
                            {
                                var originalHeight = shape.HeightInInches;
                                var originalWidth = shape.WidthInInches;
                                // Scaling by 1 relative to the original size restores the
                                // picture's native dimensions, which are then read back as the
                                // defaults.
                                shape.ScaleHeight(1f, EnumsWrapper.MsoTriState.msoTrue, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                shape.ScaleWidth(1f, EnumsWrapper.MsoTriState.msoTrue, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                var defaultHeight = shape.HeightInInches;
                                var defaultWidth = shape.WidthInInches;

                                // Despite their names, these are the height factor and the width
                                // factor of the previous size over the native size.
                                var originalAspectRatio = originalHeight / defaultHeight;
                                var defaultAspectRatio = originalWidth / defaultWidth;

                                // The smaller factor is applied to both sides relative to the
                                // native size, so the picture keeps its proportions and stays
                                // within its previous box. For example, a picture native at 3 by 4
                                // inches stretched to 6 by 4 gives factors 2 and 1, so both sides
                                // are scaled by 1, back to 3 by 4.
                                if(originalAspectRatio > defaultAspectRatio)
                                {
                                    shape.ScaleHeight(defaultAspectRatio, EnumsWrapper.MsoTriState.msoTrue, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                    shape.ScaleWidth(defaultAspectRatio, EnumsWrapper.MsoTriState.msoTrue, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                }
                                else
                                {
                                    shape.ScaleHeight(originalAspectRatio, EnumsWrapper.MsoTriState.msoTrue, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                    shape.ScaleWidth(originalAspectRatio, EnumsWrapper.MsoTriState.msoTrue, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Treats the stored height percentage as the current scale and applies the change relative
        /// to the current size; for example, a stored 50 and a requested 100 give a factor of 2,
        /// doubling each shape's height.
        /// </summary>
        public void SetScaleHeight(SizingInfo scaleInfo)
        {
            // Read once before the loop, so storing the new percentage after the first shape does
            // not change the factor for later shapes.
            Single scaledHeightPercentage = (SetScaleSettings.GetInstance.ScaledHeightPercentage == 0 ? 100 : SetScaleSettings.GetInstance.ScaledHeightPercentage);
            using (ShapeRangeWrapper shapeRange = _application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            try
                            {
                                Single heightPercentage = (scaleInfo.ScaleHeight / scaledHeightPercentage);
                                // msoFalse scales relative to the shape's current height, not its
                                // original size.
                                shape.ScaleHeight(heightPercentage, EnumsWrapper.MsoTriState.msoFalse, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                SetScaleSettings.GetInstance.ScaledHeightPercentage = scaleInfo.ScaleHeight;
                                // With the ratio locked, only the stored width percentage moves by
                                // the same factor: width 50 becomes 100 when height goes from 50
                                // to 100. This method makes no width scaling call.
                                if(scaleInfo.LockAspectRatio == true.ToString())
                                {
                                    SetScaleSettings.GetInstance.ScaledWidthPercentage = (scaleInfo.ScaleHeight * scaleInfo.ScaleWidth) / scaledHeightPercentage;
                                }
                            }
                            catch (Exception)
                            {
                                // A shape that fails is skipped, and the stored percentages are
                                // not updated for it.
                                continue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of SetScaleHeight for width: a stored 80 and a requested 40 give a factor of 0.5,
        /// and a locked ratio moves the stored height percentage by the same factor.
        /// </summary>
        public void SetScaleWidth(SizingInfo scaleInfo)
        {
            Single scaledWidthPercentage = (SetScaleSettings.GetInstance.ScaledWidthPercentage == 0 ? 100 : SetScaleSettings.GetInstance.ScaledWidthPercentage);
            using (ShapeRangeWrapper shapeRange = _application.GetActiveShapes())
            {
                if (shapeRange != null && shapeRange.Count > 0)
                {
                    foreach (ShapeWrapper shape in shapeRange)
                    {
                        using (shape)
                        {
                            try
                            {
                                Single widthPercentage = (scaleInfo.ScaleWidth / scaledWidthPercentage);
                                shape.ScaleWidth(widthPercentage, EnumsWrapper.MsoTriState.msoFalse, EnumsWrapper.MsoScaleFrom.msoScaleFromTopLeft);
                                SetScaleSettings.GetInstance.ScaledWidthPercentage = scaleInfo.ScaleWidth;
                                if (scaleInfo.LockAspectRatio == true.ToString())
                                {
                                    SetScaleSettings.GetInstance.ScaledHeightPercentage = (scaleInfo.ScaleWidth * scaleInfo.ScaleHeight) / scaledWidthPercentage;
                                }
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                        }
                    }
                }
            }
        }
    }
}
