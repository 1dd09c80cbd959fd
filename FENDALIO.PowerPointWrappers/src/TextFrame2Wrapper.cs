/*
 * Wraps a PowerPoint TextFrame2 COM object so callers can read and set its text layout through a
 * pooled wrapper: autosize, word wrap, anchors, orientation and margins. Instances come only from
 * CreateWrapper, which reuses a pooled instance when the pool yields one and otherwise constructs
 * a new one. Every property forwards to the wrapped object on each access, with nothing cached, so
 * each read reflects the live COM state. Properties that return text ranges, columns or 3D
 * formatting create a fresh pooled wrapper on every read. The margin properties give point and
 * inch views of the same four COM values.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Microsoft.Office.Core;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Pooled wrapper over the newer TextFrame2 object; it exposes anchors, margins and 3D
    /// formatting.
    /// </summary>
    public class TextFrame2Wrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextFrame2>, ITextFrame2
    {
        /// <summary>
        /// Takes a recycled wrapper from the pool when one is available, so the constructor runs
        /// only when the pool has nothing usable.
        /// </summary>
        public static TextFrame2Wrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextFrame2 wrappedObject)
        {
            // The as cast turns both an empty result and an instance of another type into null,
            // and either case falls through to the constructor.
            TextFrame2Wrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextFrame2Wrapper)) as TextFrame2Wrapper;
            if (wrapper != null)
            {
                // Hands the new COM object to the recycled instance; the constructor path does the
                // same through base(wrappedObject).
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextFrame2Wrapper(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Private, so CreateWrapper is the only way to get an instance and the pool cannot be
        /// bypassed.
        /// </summary>
        private TextFrame2Wrapper(Microsoft.Office.Interop.PowerPoint.TextFrame2 wrappedObject)
            : base(wrappedObject)
        {

        }

        /// <summary>
        /// Each read returns a new pooled wrapper, which the caller disposes.
        /// </summary>
        public FENDALIO.OfficeWrappers.TextRange2 TextRange { get { return FENDALIO.OfficeWrappers.TextRange2.CreateWrapper(this.WrappedObject.TextRange); } }
        public MsoAutoSize AutoSize 
        {
            get { return this.WrappedObject.AutoSize; }
            set { this.WrappedObject.AutoSize = value; }
        }

        /// <summary>
        /// Converts between the wrapper TriState and MsoTriState by plain cast, which depends on
        /// the two enums sharing numeric values; no range check is made in either direction.
        /// </summary>
        public TriState WordWrap 
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.WordWrap; } 
            set { this.WrappedObject.WordWrap = (Microsoft.Office.Core.MsoTriState)value; } 
        }
        /// <summary>
        /// Read-only, and cast by numeric value from the interop preset effect to the wrapper enum
        /// of the same name.
        /// </summary>
        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoPresetTextEffect WordArtFormat { get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoPresetTextEffect)this.WrappedObject.WordArtFormat; } }
        /// <summary>
        /// Returns the raw MsoTriState rather than the wrapper TriState used by WordWrap, so
        /// callers compare against Microsoft.Office.Core values here.
        /// </summary>
        public Microsoft.Office.Core.MsoTriState HasText { get { return this.WrappedObject.HasText; } }
        /// <summary>
        /// Reads the interop Column property and wraps it; each read yields a new pooled
        /// TextColumn2Wrapper.
        /// </summary>
        public TextColumn2Wrapper TextColumn2 { get { return TextColumn2Wrapper.CreateWrapper(this.WrappedObject.Column); } }

        /// <summary>
        /// Exposes the interop VerticalAnchor under the name VerticalAlignment.
        /// </summary>
        public MsoVerticalAnchor VerticalAlignment
        {
            get { return this.WrappedObject.VerticalAnchor; }
            set { this.WrappedObject.VerticalAnchor = value; }
        }

        /// <summary>
        /// Exposes the interop HorizontalAnchor under the name HorizontalAlignment.
        /// </summary>
        public MsoHorizontalAnchor HorizontalAlignment
        {
            get { return this.WrappedObject.HorizontalAnchor; }
            set { this.WrappedObject.HorizontalAnchor = value; }
        }

        /// <summary>
        /// Maps the interop Orientation property by numeric cast in both directions, with no check
        /// that the value exists in the other enum.
        /// </summary>
        public FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoTextOrientation TextOrientation
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoTextOrientation)this.WrappedObject.Orientation; }
            set { this.WrappedObject.Orientation = (Microsoft.Office.Core.MsoTextOrientation)value; }
        }

        /// <summary>
        /// The plain margin properties pass points through unchanged.
        /// </summary>
        public float MarginLeft
        {
            get { return this.WrappedObject.MarginLeft; }
            set { this.WrappedObject.MarginLeft = value; }
        }

        public float MarginRight
        {
            get { return this.WrappedObject.MarginRight; }
            set { this.WrappedObject.MarginRight = value; }
        }

        public float MarginTop
        {
            get { return this.WrappedObject.MarginTop; }
            set { this.WrappedObject.MarginTop = value; }
        }

        public float MarginBottom
        {
            get { return this.WrappedObject.MarginBottom; }
            set { this.WrappedObject.MarginBottom = value; }
        }

        /// <summary>
        /// Converts at 72 points per inch: a 36 pt margin reads 0.5, and setting 0.25 stores 18 pt.
        /// </summary>
        public float MarginLeftInInches
        {
            // Dividing on read and multiplying on write undo each other only up to float rounding:
            // 10 pt reads about 0.1389, and writing that back may not store exactly 10.
            get { return this.WrappedObject.MarginLeft / 72.0f; }
            set { this.WrappedObject.MarginLeft = value * 72.0f; }
        }

        /// <summary>
        /// Same conversion as the left margin: 54 pt reads 0.75, and setting 1.5 stores 108 pt.
        /// </summary>
        public float MarginRightInInches
        {
            get { return this.WrappedObject.MarginRight / 72.0f; }
            set { this.WrappedObject.MarginRight = value * 72.0f; }
        }

        public float MarginTopInInches
        {
            get { return this.WrappedObject.MarginTop / 72.0f; }
            set { this.WrappedObject.MarginTop = value * 72.0f; }
        }

        public float MarginBottomInInches
        {
            get { return this.WrappedObject.MarginBottom / 72.0f; }
            set { this.WrappedObject.MarginBottom = value * 72.0f; }
        }

        /// <summary>
        /// Each read returns a new pooled 3D wrapper, which the caller disposes.
        /// </summary>
        public ThreeDFormatWrapper ThreeDFormat
        {
            get { return ThreeDFormatWrapper.CreateWrapper(this.WrappedObject.ThreeD); }
        }
    }
}
