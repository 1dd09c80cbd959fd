/*
 * Keeps one shared capture of shapes and pastes their position, size or formatting onto later
 * selections. CopyShapes replaces the stored ShapeInfo list, picks up each source's format, shows
 * one warning if any pickup failed, and raises ShapeCopied with the new count. Paste sends a
 * PasteActivity to one of the paste routines. Most routines walk the target range and pair each
 * target with a stored capture, cycling through the captures when there are more targets than
 * captures. The Match routines instead take the first shape of the target range as the source and
 * need no earlier copy; the others need CopyShapes to have stored at least one shape, or the first
 * list lookup throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FENDALIO.ComWrappers;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.PowerPointWrappers;
using FENDALIO.Utilities;
using MITEZA.Localization;

namespace MITEZA.PowerPointLayout
{
    public class CopyShapeManager
    {
        /// <summary>
        /// Raised at the end of every CopyShapes call, including one that captured no shapes.
        /// </summary>
        public event ShapeCopiedHandler ShapeCopied;
        /// <summary>
        /// The constructor is private, so this field holds the only instance and every caller
        /// shares one set of captured shapes.
        /// </summary>
        public static CopyShapeManager Instance = new CopyShapeManager();
        /// <summary>
        /// Captures are stored in the order the copied range was enumerated, and the paste routines
        /// pair targets with them in that order.
        /// </summary>
        private List<ShapeInfo> CopiedShapes { get; set; }
        /// <summary>
        /// True once the last copy stored at least one shape; the index-based paste routines read
        /// CopiedShapes[0] and need this to be true.
        /// </summary>
        public bool HasShapeSelected { get { return CopiedShapes.Count > 0; } }

        public int Count { get { return CopiedShapes.Count; } }

        private CopyShapeManager()
        {
            CopiedShapes = new List<ShapeInfo>();
        }

        /// <summary>
        /// The delegate is copied to a local first, so a handler that unsubscribes between the null
        /// check and the call cannot cause a null invocation.
        /// </summary>
        protected void OnShapeCopied(ShapeCopiedEventArgs e)
        {
            ShapeCopiedHandler handler = ShapeCopied;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public void CopyShapes(ShapeRangeWrapper shapeRange)
        {
            // Earlier captures are cleared before the new ones are added, so the list holds only
            // the latest copy; each old ShapeInfo owns a cloned shape that its Dispose releases.
            this.CopiedShapes.DisposeAndClear();

            List<ShapeInfo> shapesInfo = CopyShapeInfo(shapeRange);

            CopiedShapes.AddRange(shapesInfo);

            // The count is read after the replacement, so copying an empty range reports 0 and
            // leaves HasShapeSelected false.
            OnShapeCopied(new ShapeCopiedEventArgs(this.CopiedShapes.Count));
        }

        /// <summary>
        /// Builds one ShapeInfo per source shape and also picks up each shape's format, collecting
        /// pickup failures into a single flag.
        /// </summary>
        private List<ShapeInfo> CopyShapeInfo(ShapeRangeWrapper shapeRange)
        {
            List<ShapeInfo> shapesInfo = new List<ShapeInfo>();

            bool isFormatCopied = true;

            foreach (var shape in shapeRange)
            {
                // The enumerated wrapper is disposed after each step; the capture survives because
                // ShapeInfo stores its own clone of the shape.
                using (shape)
                {
                    ShapeInfo shapeInfo = new ShapeInfo(shape);

                    // A failed pickup only clears the flag; the capture is still added, so
                    // position and size can be pasted even when the format could not be read.
                    if (!TryCopyFormat(shape))
                    {
                        isFormatCopied = false;
                    };

                    shapesInfo.Add(shapeInfo);
                }
            }

            // At most one warning is shown per copy, however many shapes failed.
            if (!isFormatCopied)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.PasteFormatWarningMessage, FENDALIO.Interfaces.ToastNotificationType.WARNING);
            }

            return shapesInfo;
        }

        /// <summary>
        /// PickUp stores the shape's formatting in PowerPoint's format store, and any exception
        /// counts as a failure. Each shape overwrites the previous pickup, so
        /// ShapeInfo.TryApplyFormat picks up its own source again before applying.
        /// </summary>
        private bool TryCopyFormat(ShapeWrapper shape)
        {
            bool formatCopied = true;
            try
            {
                shape.PickUp();
            }
            catch (Exception)
            {
                formatCopied = false;
            }

            return formatCopied;
        }

        /// <summary>
        /// Values that match no case fall through the switch and change nothing.
        /// </summary>
        public void Paste(ShapeRangeWrapper shapeRange, PasteActivity pasteActivity)
        {
            switch (pasteActivity)
            {
                // PasteSizeOrPosition takes the same branch as PasteAll: position and size first,
                // then formats.
                case PasteActivity.PasteSizeOrPosition:
                case PasteActivity.PasteAll:
                    PasteAll(shapeRange);
                    PasteFormats(shapeRange);
                    break;
                case PasteActivity.PasteSize:
                    PasteSize(shapeRange);
                    break;
                case PasteActivity.PasteTopAndLeft:
                    PasteTopAndLeft(shapeRange);
                    break;
                case PasteActivity.PastePositionMidpoint:
                    PastePositionMidpoint(shapeRange);
                    break;
                case PasteActivity.PasteTop:
                    PasteTop(shapeRange);
                    break;
                case PasteActivity.PasteVerticalMidpoint:
                    PasteVerticalMidpoint(shapeRange);
                    break;
                case PasteActivity.PasteBottom:
                    PasteBottom(shapeRange);
                    break;
                case PasteActivity.PasteLeft:
                    PasteLeft(shapeRange);
                    break;
                case PasteActivity.PasteHorizontalMidpoint:
                    PasteHorizontalMidpoint(shapeRange);
                    break;
                case PasteActivity.PasteRight:
                    PasteRight(shapeRange);
                    break;
                case PasteActivity.PasteHeight:
                    PasteHeight(shapeRange);
                    break;
                case PasteActivity.PasteWidth:
                    PasteWidth(shapeRange);
                    break;
                case PasteActivity.MatchSize:
                    PasteMatchSize(shapeRange);
                    break;
                case PasteActivity.MatchHeight:
                    PasteMatchHeight(shapeRange);
                    break;
                case PasteActivity.MatchWidth:
                    PasteMatchWidth(shapeRange);
                    break;
                case PasteActivity.PasteFormat:
                    PasteFormats(shapeRange);
                    break;
                case PasteActivity.CustomPaste:
                    CustomPaste(shapeRange);
                    break;
                case PasteActivity.PasteColor:
                    PasteColor(shapeRange);
                    break;
                case PasteActivity.PasteAlignment:
                    PasteAlignment(shapeRange);
                    break;
                case PasteActivity.PasteMargin:
                    PasteMargin(shapeRange);
                    break;
            }
        }

        /// <summary>
        /// Reads the user's flags from a JSON setting and runs the matching paste routines in a
        /// fixed order, each one over the whole target range.
        /// </summary>
        private void CustomPaste(ShapeRangeWrapper shapeRange)
        {
            CustomPasteSettings customPasteSettings = JsonUtilities.ParseJson<CustomPasteSettings>(FENDALIO.Settings.CoreSettings.Instance.CustomPasteSettings);
            bool isSelected = false;

            // Height and width are pasted before any position, because the bottom, right and
            // midpoint routines use the target's current size. For example, with a capture of Top
            // 40 and Height 60 (Bottom 100) and a target 20 high: pasting the height first makes
            // the target 60 high, so pasting the bottom puts its Top at 100 - 60 = 40.
            if (customPasteSettings.Height)
            {
                isSelected = true;
                PasteHeight(shapeRange);
            }

            if (customPasteSettings.Width)
            {
                isSelected = true;
                PasteWidth(shapeRange);
            }

            if (customPasteSettings.Top)
            {
                isSelected = true;
                PasteTop(shapeRange);
            }

            if (customPasteSettings.Left)
            {
                isSelected = true;
                PasteLeft(shapeRange);
            }

            if (customPasteSettings.Bottom)
            {
                isSelected = true;
                PasteBottom(shapeRange);
            }

            if (customPasteSettings.Right)
            {
                isSelected = true;
                PasteRight(shapeRange);
            }

            if (customPasteSettings.VerticalMidpoint)
            {
                isSelected = true;
                PasteVerticalMidpoint(shapeRange);
            }

            if (customPasteSettings.HorizontalMidpoint)
            {
                isSelected = true;
                PasteHorizontalMidpoint(shapeRange);
            }
            if (customPasteSettings.Format)
            {
                isSelected = true;
                PasteFormats(shapeRange);
            }
            if (customPasteSettings.Color)
            {
                isSelected = true;
                PasteColor(shapeRange);
            }

            if (customPasteSettings.Alignment)
            {
                isSelected = true;
                PasteAlignment(shapeRange);
            }

            if (customPasteSettings.Margin)
            {
                isSelected = true;
                PasteMargin(shapeRange);
            }

            // With every flag false, the custom paste falls back to copying position, size and
            // formats.
            if (!isSelected)
            {
                PasteAll(shapeRange);
            }
        }

        /// <summary>
        /// Moves each target's top-left corner to the captured one and leaves its size unchanged.
        /// </summary>
        private void PasteTopAndLeft(ShapeRangeWrapper shapeRange)
        {
            // Shared pattern: index 0 pairs the first target with the first capture, and
            // GetNextShapeInfoIndex advances and wraps it.
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Top = shapeInfo.Top;
                    shape.Left = shapeInfo.Left;
                    // With 2 captures and 5 targets, the targets use captures 0, 1, 0, 1, 0.
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// The first shape of the target range is the source; the loop starts at 1, so a range of
        /// one shape is left unchanged.
        /// </summary>
        private void PasteMatchWidth(ShapeRangeWrapper shapeRange)
        {
            using (var source = shapeRange[0])
            {
                for (int i = 1; i < shapeRange.Count; i++)
                {
                    using (var target = shapeRange[i])
                    {
                        target.Width = source.Width;
                        if (target.HasTextFrame)
                        {
                            using (var targetTextFrame = target.TextFrame)
                            {
                                // AutoSize is turned off so PowerPoint does not refit the shape to
                                // its text and undo the new width.
                                targetTextFrame.AutoSize = EnumsWrapper.PPTAutoSize.ppAutoSizeNone;
                            }
                        }
                    }
                }
            }
        }

        private void PasteMatchHeight(ShapeRangeWrapper shapeRange)
        {
            using (var source = shapeRange[0])
            {
                for (int i = 1; i < shapeRange.Count; i++)
                {
                    using (var target = shapeRange[i])
                    {
                        target.Height = source.Height;
                        if (target.HasTextFrame)
                        {
                            using (var targetTextFrame = target.TextFrame)
                            {
                                // As in PasteMatchWidth, auto-fit is turned off so the pasted
                                // height stays.
                                targetTextFrame.AutoSize = EnumsWrapper.PPTAutoSize.ppAutoSizeNone;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies both height and width from the first shape in the range to every other shape in
        /// it.
        /// </summary>
        private void PasteMatchSize(ShapeRangeWrapper shapeRange)
        {
            using (var source = shapeRange[0])
            {
                for (int i = 1; i < shapeRange.Count; i++)
                {
                    using (var target = shapeRange[i])
                    {
                        target.Height = source.Height;
                        target.Width = source.Width;
                        if (target.HasTextFrame)
                        {
                            using (var targetTextFrame = target.TextFrame)
                            {
                                targetTextFrame.AutoSize = EnumsWrapper.PPTAutoSize.ppAutoSizeNone;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the width changes; the target's Left stays, so the shape grows or shrinks from its
        /// left edge.
        /// </summary>
        private void PasteWidth(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Width = shapeInfo.Width;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Only the height changes; the target's Top stays, so the shape grows or shrinks from its
        /// top edge.
        /// </summary>
        private void PasteHeight(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Height = shapeInfo.Height;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Lines up the target's right edge with the captured one. For example, a capture with Left
        /// 100 and Width 50 has Right 150, so a target 30 wide gets Left 150 - 30 = 120.
        /// </summary>
        private void PasteRight(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Left = shapeInfo.Right - shape.Width;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Centers the target horizontally on the captured center. For example, a capture with Left
        /// 100 and Width 50 has its midpoint at 125, so a target 30 wide gets Left 125 - 15 = 110.
        /// </summary>
        private void PasteHorizontalMidpoint(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Left = shapeInfo.HorizontalMidpoint - shape.Width / 2;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Lines up the target's bottom edge with the captured one, using the target's own height
        /// to work out its Top.
        /// </summary>
        private void PasteBottom(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Top = shapeInfo.Bottom - shape.Height;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Centers the target vertically. For example, a capture with Top 40 and Height 60 has its
        /// midpoint at 70, so a target 20 high gets Top 70 - 10 = 60.
        /// </summary>
        private void PasteVerticalMidpoint(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Top = shapeInfo.VerticalMidpoint - shape.Height / 2;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Centers the target on the captured center on both axes, using the target's own size, so
        /// shapes of different sizes share one center point.
        /// </summary>
        private void PastePositionMidpoint(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Top = shapeInfo.VerticalMidpoint - shape.Height / 2;
                    shape.Left = shapeInfo.HorizontalMidpoint - shape.Width / 2;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Only Left is set; the vertical position and the size stay.
        /// </summary>
        private void PasteLeft(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Left = shapeInfo.Left;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Only Top is set; the horizontal position and the size stay.
        /// </summary>
        private void PasteTop(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    var shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Top = shapeInfo.Top;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Width and height are set while Top and Left stay, so the shape resizes around its
        /// top-left corner.
        /// </summary>
        private void PasteSize(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Width = shapeInfo.Width;
                    shape.Height = shapeInfo.Height;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Copies the captured box exactly, then the formats, so the target matches the source in
        /// place, size and look.
        /// </summary>
        private void PasteAll(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    ShapeInfo shapeInfo = CopiedShapes[copiedShapeIndex];
                    shape.Top = shapeInfo.Top;
                    shape.Left = shapeInfo.Left;
                    shape.Width = shapeInfo.Width;
                    shape.Height = shapeInfo.Height;
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
            
            PasteFormats(shapeRange);
        }

        /// <summary>
        /// Moves to the next capture and wraps to 0 after the last. For example, with 3 captures,
        /// index 2 is followed by (2 + 1) % 3 = 0.
        /// </summary>
        private int GetNextShapeInfoIndex(int currentIndex)
        {
            return (currentIndex + 1) % this.CopiedShapes.Count;
        }

        /// <summary>
        /// Each capture applies its own source's full formatting to the target paired with it.
        /// </summary>
        private void PasteFormats(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    var shapeInfo = CopiedShapes[copiedShapeIndex];
                    shapeInfo.ApplyFormats(shape);
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Pastes the fill, outline and font colors of the paired capture and leaves the rest of
        /// the formatting alone.
        /// </summary>
        private void PasteColor(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    var shapeInfo = CopiedShapes[copiedShapeIndex];
                    shapeInfo.ApplyColor(shape);
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Pastes the text-frame alignment settings of the paired capture.
        /// </summary>
        private void PasteAlignment(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    var shapeInfo = CopiedShapes[copiedShapeIndex];
                    shapeInfo.ApplyShapeAlignments(shape);
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Pastes the text margins of the paired capture.
        /// </summary>
        private void PasteMargin(ShapeRangeWrapper shapeRange)
        {
            int copiedShapeIndex = 0;
            foreach (var shape in shapeRange)
            {
                using (shape)
                {
                    var shapeInfo = CopiedShapes[copiedShapeIndex];
                    shapeInfo.ApplyShapeMargins(shape);
                    copiedShapeIndex = GetNextShapeInfoIndex(copiedShapeIndex);
                }
            }
        }

        /// <summary>
        /// Signature of the ShapeCopied event; the arguments carry how many shapes were captured.
        /// </summary>
        public delegate void ShapeCopiedHandler(object sender, ShapeCopiedEventArgs e);
    }
}
