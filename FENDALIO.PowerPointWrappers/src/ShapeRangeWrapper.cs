using System.Collections;
using System.Collections.Generic;

using Microsoft.Office.Interop.PowerPoint;
using MITEZA.Localization;
using FENDALIO.ComWrappers;
using Presentation = Microsoft.Office.Interop.PowerPoint.Presentation;
using Slide = Microsoft.Office.Interop.PowerPoint.Slide;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
    /// <summary>
    /// Implementation of IShapeRange by a PowerPoint shape range COM object.
    /// </summary>
    public class ShapeRangeWrapper : ComWrapper<ShapeRange>, IEnumerable<ShapeWrapper>, IEnumerableComWrapper<ShapeWrapper>, IShapeRange<ShapeWrapper, ChartWrapper>
    {
        /// <summary>
        /// Factory for creating a wrapper.
        /// </summary>
        /// <param name="wrappedObject">The shape range to wrap.</param>
        /// <returns></returns>
        public static ShapeRangeWrapper CreateWrapper(ShapeRange wrappedObject)
        {
            // The pool may hand back a recycled wrapper, which is re-pointed at this range; a new
            // wrapper is built only when the pool has none to give.
            ShapeRangeWrapper result = WrapperPoolsManager.GetWrapper(typeof(ShapeRangeWrapper)) as ShapeRangeWrapper;
            if (result != null)
            {
                result.Initialize(wrappedObject);
            }
            else
            {
                result = new ShapeRangeWrapper(wrappedObject);
            }
            return result;
        }
        private ShapeRangeWrapper(ShapeRange wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Allows reading individual shape wrappers using the indexer ([] operator)
        /// </summary>
        public ShapeWrapper this[int index]
        {
            get
            {
                // Callers index from 0, while the COM range indexes from 1. An index equal to
                // Count is rejected here instead of passing through to COM.
                if (index < 0 || index > this.Count - 1)
                {
                    throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, ResourceStrings.ShapesInRange));
                }
                else
                {
                    return ShapeWrapper.CreateWrapper(WrappedObject[index + 1]); //PPT indexing starts at 1
                }
            }
        }

        /// <summary>
        /// Gets the number of contained shapes.
        /// </summary>
        public int Count
        {
            get { return WrappedObject.Count; }
        }

        /// <summary>
        /// Indicates if the ShapeRange contains a table
        /// </summary>
        public bool HasTable
        {
            // A mixed state, where only some shapes in the range have a table, reads as false.
            get { return WrappedObject.HasTable == Microsoft.Office.Core.MsoTriState.msoTrue; }
        }

        /// <summary>
        /// Indicates if the ShapeRange (or no shape in the range) contains a text frame.
        /// </summary>
        public bool HasTextFrame
        {
            // Only msoTrue counts, so a range where only some shapes have text frames reports
            // false.
            get { return WrappedObject.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue; }
        }

        /// <summary>
        /// Retrieves a wrapper around the slide in which the shapes lie.
        /// </summary>
        public SlideWrapper ParentSlide
        {
            get
            {
                // The parent may be something other than a slide, such as a layout or master. In
                // that case the result is null rather than an exception.
                Slide parent = WrappedObject.Parent as Slide;
                if (parent != null)
                    return SlideWrapper.CreateWrapper(parent);
                else
                    return null;
            }
        }

        /// <summary>
        /// Retrieves a normal enumerator.
        /// </summary>
        public IEnumerator<ShapeWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<ShapeWrapper>(this);
        }

        /// <summary>
        /// Retrieves a normal enumerator (we do not bother too much with this, since it has to return an object.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Returns the raw COM range without a wrapper. The caller must not release it, since this
        /// wrapper still owns it.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.ShapeRange GetUnsafeShapeRange()
        {
            return WrappedObject;
        }

        public OfficeWrapperEnums.ShapeType Type
        {
            get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType)WrappedObject.Type; }
        }

        public PlaceholderFormatWrapper PlaceholderFormat
        {
            get { return PlaceholderFormatWrapper.CreateWrapper(WrappedObject.PlaceholderFormat); }
        }

        public FillFormatWrapper Fill
        {
            get { return FillFormatWrapper.CreateWrapper(WrappedObject.Fill); }
        }

        public void Distribute(OfficeWrapperEnums.PPTDistributeCmd distributeCmd, OfficeWrapperEnums.TriState relativeTo)
        {
            WrappedObject.Distribute((Microsoft.Office.Core.MsoDistributeCmd)distributeCmd, (Microsoft.Office.Core.MsoTriState)relativeTo);
        }

        public void Group()
        {
            WrappedObject.Group();
        }

        public void Apply()
        {
            WrappedObject.Apply();
        }

        public void PickUp()
        {
            WrappedObject.PickUp();
        }
    }
}
