using System;
using MITEZA.Localization;
using FENDALIO.OfficeWrappers;
using Core= Microsoft.Office.Core;
using System.Collections.Generic;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM Shapes wrapper.
    /// </summary>
    public class Shapes : ComWrappers.ComWrapper<Excel.Shapes>, IEnumerable<Shape>, ComWrappers.IEnumerableComWrapper<Shape>
    {
        /// <summary> Creates a wrapper over Shapes COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">Shapes Interop object.</param>
        /// <returns> Shapes wrapper.</returns>
        public static Shapes CreateWrapper(Excel.Shapes wrappedObject)
        {
            // Reuses a pooled wrapper when one is free; otherwise it allocates a new one.
            Shapes wrapper = ComWrappers.WrapperPoolsManager.GetWrapper(typeof(Shapes)) as Shapes;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Shapes(wrappedObject);
            return wrapper;
        }

        private Shapes(Excel.Shapes wrappedObject)
            : base(wrappedObject)
        {
        }
        public Shape this[int index]
        {
            get
            {
                // The index is 0-based and is translated to Excel's 1-based Item; for example,
                // index 2 reads Item(3).
                if ((index < 0) || (index > (Count - 1)))
                    throw new IndexOutOfRangeException(
                        String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Shapes));
                return Shape.CreateWrapper(WrappedObject.Item(index + 1));
            }
        }

        public ShapeRange get_Range(object rangeDescriptor)
        {
            return ShapeRange.CreateWrapper(WrappedObject.get_Range(rangeDescriptor));
        }

        public int Count
        {
            get { return WrappedObject.Count; }
        }
        public IEnumerator<Shape> GetEnumerator()
        {
            return new ComWrappers.ComWrapperEnumerator<Shape>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        // Adds chart. Caller must release returned object.
        public Shape AddChart(OfficeWrapperEnums.ExcelChartType chartType)
        {
            return Shape.CreateWrapper(WrappedObject.AddChart(chartType));
        }
        // Adds chart. Caller must release returned object.
        public Shape AddChart(OfficeWrapperEnums.ExcelChartType chartType, float left, float top, float width, float height)
        {
            return Shape.CreateWrapper(WrappedObject.AddChart(chartType, left, top, width, height));
        }
        public Shape AddChart(OfficeWrapperEnums.ExcelChartType chartType, float width, float height)
        {
            // Type.Missing leaves left and top to Excel, so only the size is given.
            return Shape.CreateWrapper(WrappedObject.AddChart(chartType, Type.Missing, Type.Missing, width, height));
        }
        /// <summary>
        /// Adds a new Shape object that represents an image from a file.
        /// <param name="left">Left.</param>
        /// <param name="top">Top.</param>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        /// <param name="fileName">File Name.</param>
        /// <param name="SaveWithDocument">Save With Document.</param>
        /// </summary>
        public Shape AddPicture(string fileName, float Left, float Top, float Width, float Height, bool LinkWithFile = false, bool SaveWithDocument = true)
        {
            return Shape.CreateWrapper(WrappedObject.AddPicture(
                fileName,
                LinkWithFile ? Core.MsoTriState.msoTrue : Core.MsoTriState.msoFalse,
                SaveWithDocument ? Core.MsoTriState.msoTrue : Core.MsoTriState.msoFalse,
                Left, Top, Width, Height));
        }
        public Shape AddShape(OfficeWrapperEnums.AutoShapeType type, float Left, float Top, float Width, float Height)
        {
            // The wrapper's enum is cast directly to MsoAutoShapeType, so its values must match
            // that Office enum.
            return Shape.CreateWrapper(WrappedObject.AddShape((Core.MsoAutoShapeType)type, Left, Top, Width, Height));
        }
    }

}
