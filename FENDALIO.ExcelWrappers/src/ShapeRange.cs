/*
 * Wraps an Excel ShapeRange and hands out its shapes as Shape wrappers, through a 0-based indexer
 * or through an enumerator built on that indexer. Count, HasChart, ID, LockAspectRatio and Select
 * pass straight through to the COM object. Tri-state values are cast between the Office enum and
 * the wrapper enum in both directions. WorkSheet wraps the parent only when that parent is a
 * worksheet. TryGetFirstInRangeChart inspects only the first shape in the range.
 */
using System;
using MITEZA.Localization;
using FENDALIO.OfficeWrappers;
using FENDALIO.ComWrappers;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM ShapeRange wrapper.
    /// </summary>
    public class ShapeRange : ComWrapper<Excel.ShapeRange>, IShapeRange<ExcelWrappers.Shape, ExcelWrappers.Chart>, IEnumerable<ExcelWrappers.Shape>, IEnumerableComWrapper<ExcelWrappers.Shape>
    {
        public static ShapeRange CreateWrapper(Excel.ShapeRange wrappedObject)
        {
            // A pooled wrapper, if one is available, is rebound to the new COM object by
            // Initialize; otherwise a fresh wrapper is constructed.
            ShapeRange wrapper = WrapperPoolsManager.GetWrapper(typeof(ShapeRange)) as ShapeRange;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new ShapeRange(wrappedObject);
            return wrapper;
        }

        private ShapeRange(Excel.ShapeRange wrappedObject)
            : base(wrappedObject)
        {
        }
        public ExcelWrappers.Shape this[int index]
        {
            get
            {
                // The index is 0-based. For a range of 3 shapes, 0 to 2 are accepted and 3 throws
                // before any COM call is made.
                if ((index < 0) || (index > (this.Count - 1)))
                    throw new IndexOutOfRangeException(
                        String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, this.Count, ResourceStrings.Shapes));
                try
                {
                    // COM item indices are 1-based, so index 0 reads Item(1).
                    return ExcelWrappers.Shape.CreateWrapper(this.WrappedObject.Item(index + 1));
                }
                catch (COMException exc)
                {
                    // Only this one COM error code turns into a null result; every other
                    // COMException is rethrown unchanged.
                    if (exc.ErrorCode == -2146777998)
                        return null;
                    throw;
                }
            }
        }
        public int Count { get { return this.WrappedObject.Count; } }
        public OfficeWrapperEnums.TriState HasChart { get { return (OfficeWrapperEnums.TriState)this.WrappedObject.HasChart; } }
        public void Select()
        {
            this.WrappedObject.Select();
        }
        public int ID { get { return this.WrappedObject.ID; } }
        public OfficeWrapperEnums.TriState LockAspectRatio
        {
            get { return (OfficeWrapperEnums.TriState)this.WrappedObject.LockAspectRatio; }
            set { this.WrappedObject.LockAspectRatio = (Microsoft.Office.Core.MsoTriState)value; }
        }

        public IEnumerator<Shape> GetEnumerator()
        {
            return new ComWrapperEnumerator<Shape>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public Worksheet WorkSheet
        {
            get
            {
                object parent = WrappedObject.Parent;
                // A parent of any other type is released here, because no wrapper will take
                // ownership of it.
                if (!(parent is Excel.Worksheet))
                {
                    ComWrapperHelperFunctions.SafeComRelease(parent);
                    return null;
                }
                return Worksheet.CreateWrapper(parent as Excel.Worksheet);
            }
        }

        /// <summary>
        /// Even if ShapeRange contains more then one charts gets the chart from the first Shape in the range. 
        /// </summary>
        public bool TryGetFirstInRangeChart(out Shape shape, out Chart chart)
        {
            chart = null;
            // Only the first shape is read. If that shape is not a chart, the method returns false
            // even when later shapes are charts, and shape is still set to that first shape.
            var sh = this.GetEnumerator();
            sh.MoveNext();
            shape = sh.Current;
            if (shape.Type == OfficeWrapperEnums.ExcelShapeType.Chart)
            {
                chart = shape.Chart;
                return true;
            }
            return false;
        }
    }
}
