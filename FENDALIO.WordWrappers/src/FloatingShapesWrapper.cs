/*
 * Wraps Word's Shapes collection of floating shapes. It adds charts and pictures, indexes from
 * zero, and enumerates; each result is a FloatingShapeWrapper created through its pooled
 * CreateWrapper. AddPicture logs and absorbs COM failures by returning null. The AddChart
 * overloads let exceptions from Word pass through.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using WordEnums = FENDALIO.WordWrappers.WordEnums;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;


namespace FENDALIO.WordWrappers
{
    public class FloatingShapesWrapper : ComWrapper<Shapes>, IEnumerable<FloatingShapeWrapper>, IEnumerableComWrapper<FloatingShapeWrapper>
    {
        #region Static members

        /// <summary>
        /// Gets the new FloatingShapesWrapper instance.
        /// </summary>
        /// <param name="wrappedObject">Wrapped Object.</param>
        /// <returns>New FloatingShapesWrapper instance.</returns>
        public static FloatingShapesWrapper CreateWrapper(Shapes wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(FloatingShapesWrapper)) is FloatingShapesWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FloatingShapesWrapper(wrappedObject);
            }

            return wrapper;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes wrapper using Office Shapes instance. 
        /// </summary>
        /// <param name="wrappedObject">Shapes object to use to construct wrapper.</param>
        private FloatingShapesWrapper(Shapes wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        #region Public instance members

        /// <summary>
        /// Read live from Word on every access.
        /// </summary>
        public int Count => WrappedObject.Count;

        /// <summary>
        /// Adds a new chart.
        /// </summary>
        public FloatingShapeWrapper AddChart(OfficeWrapperEnums.ExcelChartType chartType, float left, float top, float width, float height)
        {
            // The wrapper chart type is cast to XlChartType by numeric value, and the position and
            // size go to Word unchanged.
            return FloatingShapeWrapper.CreateWrapper(WrappedObject.AddChart((Microsoft.Office.Core.XlChartType)chartType, left, top, width, height));
        }

        /// <summary>
        /// Adds a new chart without setting left and top values, using the defaults instead.
        /// </summary>
        /// <inheritdoc cref="AddChart(FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelChartType,float,float,float,float)"/>
        public FloatingShapeWrapper AddChart(OfficeWrapperEnums.ExcelChartType chartType, float width, float height)
        {
            // Here Type is System.Type, because this class defines no member named Type. Passing
            // Type.Missing for left and top lets Word choose the position while width and height
            // are still applied.
            return FloatingShapeWrapper.CreateWrapper(WrappedObject.AddChart((Microsoft.Office.Core.XlChartType)chartType, Type.Missing, Type.Missing, width, height));
        }

        /// <summary>
        /// The anchor must be non-null, since its raw range is read before the call to Word. Only
        /// COMException is caught here.
        /// </summary>
        public FloatingShapeWrapper AddPicture(string fileName, bool linkToFile, bool saveWithDocument, float left, float top, float width, float height, RangeWrapper anchor)
        {
            try
            {
                var shape = WrappedObject.AddPicture(fileName, linkToFile, saveWithDocument, left, top, width, height, anchor.GetUnsafeRange());
                // Word returning no shape is treated the same as a failure: the method falls
                // through to return null.
                if (shape != null)
                {
                    return FloatingShapeWrapper.CreateWrapper(shape);
                }
            }
            catch (COMException ex)
            {
                // A COM failure is logged through the default logger, and null is returned instead
                // of the exception being rethrown, so callers must check for null.
                Logger.Default.Error(ex);
                return null;
            }

            return null;
        }

        #endregion

        #region IEnumerable<FloatingShapeWrapper> Members

        public FloatingShapeWrapper this[int index]
        {
            // The zero-based index is converted to Word's one-based numbering: index 0 reads
            // WrappedObject[1].
            get { return FloatingShapeWrapper.CreateWrapper(WrappedObject[index + 1]); }
        }

        public IEnumerator<FloatingShapeWrapper> GetEnumerator()
        {
            // Builds the enumerator over this wrapper itself, and the non-generic GetEnumerator
            // delegates to this one.
            return new ComWrapperEnumerator<FloatingShapeWrapper>(this);
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
