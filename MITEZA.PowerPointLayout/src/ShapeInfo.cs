/*
 * Holds one copied shape: a clone of it, its position and size, and optional captures of its fill,
 * outline and text settings. The Apply methods paste one aspect onto a target shape. They skip
 * targets that are tables, SmartArt, charts or groups, and they skip any aspect whose capture
 * failed and so is null. Dispose releases the text capture and the cloned source shape.
 */
using System;
using FENDALIO.ComWrappers;
using FENDALIO.PowerPointWrappers;

namespace MITEZA.PowerPointLayout
{
    public class ShapeInfo : IDisposable
    {
        private ShapeWrapper _sourceShape;
        private ShapeFillFormat _shapeFill;
        private ShapeBorderFormat _shapeBorder;
        private ShapeTextFormat _shapeText;

        public ShapeInfo() { }

        public ShapeInfo(ShapeWrapper shape)
        {
            // A clone is stored because the caller disposes the wrapper it passed in; PasteFormats
            // later picks up formatting from this clone.
            _sourceShape = shape.Clone();

            // Shapes whose Id cannot be read keep Id 0, and the capture still goes ahead.
            try
            {
                Id = shape.Id;
            }
            catch (Exception)
            {
            }

            Top = shape.Top;
            Left = shape.Left;
            Height = shape.Height;
            Width = shape.Width;
            // Each capture may fail on its own and leave its field null; the matching Apply method
            // then does nothing.
            ShapeFillFormat.TryCaptureFill(_sourceShape, out _shapeFill);
            ShapeBorderFormat.TryCaptureBorder(_sourceShape, out _shapeBorder);
            ShapeTextFormat.TryCaptureTextFormat(_sourceShape, out _shapeText);
        }

        public int Id { get; set; }
        public float Left { get; set; }
        /// <summary>
        /// Derived from Left and Width, so a capture with Left 100 and Width 50 has Right 150.
        /// </summary>
        public float Right
        {
            get
            {
                return Left + Width;
            }
        }
        public float Top { get; set; }
        public float Height { get; set; }
        public float Width { get; set; }
        /// <summary>
        /// Derived from Top and Height, so a capture with Top 40 and Height 60 has Bottom 100.
        /// </summary>
        public float Bottom
        {
            get
            {
                return Top + Height;
            }
        }
        public float VerticalMidpoint
        {
            get
            {
                return Top + Height / 2;
            }
        }
        public float HorizontalMidpoint
        {
            get
            {
                return Left + Width / 2;
            }
        }

        public void ApplyShapeMargins(ShapeWrapper shape)
        {
            if (_shapeText == null || !IsValidShape(shape))
            {
                return;
            }

            _shapeText.TryApplyMargins(shape);
        }

        public void ApplyShapeAlignments(ShapeWrapper shape)
        {
            if (_shapeText == null || !IsValidShape(shape))
            {
                return;
            }

            _shapeText.TryApplyAlignment(shape);
        }

        public void ApplyFillColor(ShapeWrapper shape)
        {
            if (_shapeFill == null || !IsValidShape(shape))
            {
                return;
            }

            _shapeFill.TryApplyFillColors(shape);
        }

        public void ApplyBorderColor(ShapeWrapper shape)
        {
            if (_shapeBorder == null || !IsValidShape(shape))
            {
                return;
            }

            _shapeBorder.TryApplyBorderColor(shape);
        }

        public void ApplyFontColor(ShapeWrapper shape)
        {
            if (_shapeText == null || !IsValidShape(shape))
            {
                return;
            }

            _shapeText.TryApplyFontColor(shape);
        }

        /// <summary>
        /// Runs the fill, outline and font steps in turn. The fill and outline steps catch and log
        /// their own failures, so a failure there does not stop the later steps.
        /// </summary>
        public void ApplyColor(ShapeWrapper shape)
        {
            ApplyFillColor(shape);
            ApplyBorderColor(shape);
            ApplyFontColor(shape);
        }

        /// <summary>
        /// Skipped when no source was cloned, which is the case for objects built with the empty
        /// constructor.
        /// </summary>
        public void ApplyFormats(ShapeWrapper target)
        {
            if (_sourceShape == null || !IsValidShape(target))
            {
                return;
            }

            TryApplyFormat(target);
        }

        /// <summary>
        /// Only the text capture and the cloned shape are released here; the fill and outline
        /// captures hold plain values.
        /// </summary>
        public void Dispose()
        {
            if (_shapeText != null)
            {
                _shapeText.Dispose();
            }

            _sourceShape?.Dispose();
        }

        /// <summary>
        /// Tables, SmartArt, charts and groups are excluded from every paste that checks this, so
        /// those shapes keep their own formatting.
        /// </summary>
        private bool IsValidShape(ShapeWrapper shape)
        {
            return (!shape.HasTable && !shape.HasSmartArt && !shape.HasChart && !IsGroupedShape(shape));
        }

        /// <summary>
        /// Reading GroupItems counts as proof of a group; any exception is taken to mean the shape
        /// is not grouped.
        /// </summary>
        private bool IsGroupedShape(ShapeWrapper shape)
        {
            bool isGroupedShape = true;
            try
            {
                using (var groupedShape = shape.GroupItems) { }
            }
            catch
            {
                isGroupedShape = false;
            }

            return isGroupedShape;
        }

        /// <summary>
        /// The source is picked up again for each target, because the format store holds only the
        /// last pickup. Any failure is swallowed and reported as false.
        /// </summary>
        private bool TryApplyFormat(ShapeWrapper target)
        {
            bool formatApplied = true;

            try
            {
                _sourceShape.PickUp();
                target.Apply();
            }
            catch
            {
                formatApplied = false;
            }

            return formatApplied;
        }
    }
}
