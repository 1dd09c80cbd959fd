/*
 * Exposes a Word ShapeRange as a zero-based collection of floating shape wrappers. CreateWrapper
 * draws an instance from the wrapper pool or builds one. The indexer, WrapFormat and the
 * enumerator hand out new wrappers on each use, while Count and Type read straight from the
 * wrapped range.
 */
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;


namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Wraps a Word ShapeRange so its shapes can be enumerated as floating shape wrappers.
    /// </summary>
    public class FloatingShapeRangeWrapper : ComWrapper<ShapeRange>, IEnumerable<FloatingShapeWrapper>, IEnumerableComWrapper<FloatingShapeWrapper>, IShapeRange<FloatingShapeWrapper, ChartWrapper>
    {
        #region Static members

        /// <summary>
        /// Initializes wrapper using provided Word ShapeRange instance.
        /// </summary>
        /// <param name="wrappedObject">Word ShapeRange instance.</param>
        /// <returns>Prepared Wrapper Instance</returns>
        public static FloatingShapeRangeWrapper CreateWrapper(ShapeRange wrappedObject)
        {
            // A pooled instance is rebound through Initialize instead of being constructed, so the
            // private constructor runs only when the pool is empty.
            if (WrapperPoolsManager.GetWrapper(typeof(FloatingShapeRangeWrapper)) is FloatingShapeRangeWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new FloatingShapeRangeWrapper(wrappedObject);
            }

            return wrapper;
        }
        #endregion

        #region Constructors

        private FloatingShapeRangeWrapper(ShapeRange wrappedObject)
            : base(wrappedObject)
        {
        }

        #endregion

        #region Public instance members

        public int Count => WrappedObject.Count;

        /// <summary>
        /// Each read creates a separate wrapper, which the caller owns and must dispose.
        /// </summary>
        public WrapFormatWrapper WrapFormat => WrapFormatWrapper.CreateWrapper(WrappedObject.WrapFormat);

        #endregion

        #region IEnumerable<FloatingShapeWrapper> Members

        public FloatingShapeWrapper this[int index]
        {
            // Word collections start at 1, so index 0 reads Word item 1 and index Count - 1 reads
            // the last shape.
            get { return FloatingShapeWrapper.CreateWrapper(WrappedObject[index + 1]); }
        }

        /// <inheritdoc cref="IEnumerable{T}"/>
        public IEnumerator<FloatingShapeWrapper> GetEnumerator()
        {
            // Each enumerated item is a new wrapper that the consumer must dispose.
            return new ComWrapperEnumerator<FloatingShapeWrapper>(this);
        }
        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Forwards to the generic enumerator, so both interfaces yield the same wrappers.
            return GetEnumerator();
        }
        #endregion

        /// <summary>
        /// The enum cast keeps the numeric value, so the wrapper enum must use the same numbers as
        /// Word's shape types.
        /// </summary>
        public OfficeWrapperEnums.ShapeType Type => (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType)WrappedObject.Type;
    }
}
