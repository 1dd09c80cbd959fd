/*
 * Wraps a PowerPoint text frame. It exposes its text range, autosize, word wrap and text state,
 * and gives access to its parent shape when that parent is a Shape. Values are converted between
 * the wrapper enums and the interop enums by casting, and child objects come back as new pooled
 * wrappers.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    public class TextFrameWrapper : ComWrapper<Microsoft.Office.Interop.PowerPoint.TextFrame>
    {


        /// <summary>
        /// Reuses a pooled instance if one is available, and otherwise constructs a new wrapper.
        /// </summary>
        public static TextFrameWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.TextFrame wrappedObject)
        {
            TextFrameWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(TextFrameWrapper)) as TextFrameWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new TextFrameWrapper(wrappedObject);
            }

            return wrapper;
        }

        /// <summary>
        /// Passes the COM object through the helper that increments its runtime callable wrapper
        /// reference count, then wraps it again. Both wrappers refer to the same text frame and
        /// each is disposed separately.
        /// </summary>
        public TextFrameWrapper Clone()
        {
            return CreateWrapper((Microsoft.Office.Interop.PowerPoint.TextFrame)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(this.WrappedObject));
        }

        private TextFrameWrapper(Microsoft.Office.Interop.PowerPoint.TextFrame wrappedObject)
            : base(wrappedObject)
        {

        }

        public TextRangeWrapper TextRange { get { return TextRangeWrapper.CreateWrapper(this.WrappedObject.TextRange); } }

        /// <summary>
        /// Casts by numeric value in both directions, so this relies on EnumsWrapper.PPTAutoSize
        /// having the same values as PpAutoSize. WordWrap and HasText rely on the same kind of
        /// match with MsoTriState.
        /// </summary>
        public EnumsWrapper.PPTAutoSize AutoSize
        {
            get { return (EnumsWrapper.PPTAutoSize)this.WrappedObject.AutoSize; }
            set { this.WrappedObject.AutoSize = (Microsoft.Office.Interop.PowerPoint.PpAutoSize)value; }
        }

        public TriState WordWrap {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.WordWrap; }
            set { this.WrappedObject.WordWrap = (Microsoft.Office.Core.MsoTriState)value; }
        }


        /// <summary>
        /// Returns null instead of throwing when the frame's parent is not a Shape.
        /// </summary>
        public ShapeWrapper ParentShape
        {
            get {
                Microsoft.Office.Interop.PowerPoint.Shape shape = this.WrappedObject.Parent as Microsoft.Office.Interop.PowerPoint.Shape;
                if (shape != null)
                    return ShapeWrapper.CreateWrapper(shape);
                return null;
            }
        }

        public TriState HasText
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)this.WrappedObject.HasText; }
        }

        /// <summary>
        /// Does the same check as ParentShape but reports the result as a bool. The out value is
        /// set to null on every path that does not find a Shape.
        /// </summary>
        public bool TryGetParentShapeValue(out ShapeWrapper shapeWrap)
        {
            shapeWrap = null;

            if (this.WrappedObject.Parent is Microsoft.Office.Interop.PowerPoint.Shape shape)
            {
                shapeWrap = ShapeWrapper.CreateWrapper(shape);
                return true;
            }
            else
            {
                shapeWrap = null;
                return false;
            }

        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
