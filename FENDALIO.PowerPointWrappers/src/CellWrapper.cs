/*
 * Wraps a single PowerPoint table Cell, exposing its selection state and merging, and returning
 * its shape and borders as further wrappers built through the same factory pattern.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.PowerPoint;

namespace FENDALIO.PowerPointWrappers
{
    public class CellWrapper : ComWrapper<Cell>
    {
        #region Cell

        /// <summary>
        /// Takes a CellWrapper from WrapperPoolsManager and reinitializes it when one is returned,
        /// otherwise constructs a new one.
        /// </summary>
        public static CellWrapper CreateWrapper(Microsoft.Office.Interop.PowerPoint.Cell wrappedObject)
        {
            if (WrapperPoolsManager.GetWrapper(typeof(CellWrapper)) is CellWrapper wrapper)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new CellWrapper(wrappedObject);
            }
            return wrapper;
        }

        private CellWrapper(Microsoft.Office.Interop.PowerPoint.Cell wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Hands out the raw COM Cell; Merge relies on it to reach the target cell held inside
        /// another wrapper.
        /// </summary>
        public Microsoft.Office.Interop.PowerPoint.Cell GetUnsafeCell()
        {
            return WrappedObject;
        }

        public bool Selected => WrappedObject.Selected;

        public void Merge(CellWrapper mergeTo)
        {
            WrappedObject.Merge(mergeTo.GetUnsafeCell());
        }
        /// <summary>
        /// Each read creates a fresh ShapeWrapper; the same holds for Borders below.
        /// </summary>
        public ShapeWrapper Shape => ShapeWrapper.CreateWrapper(WrappedObject.Shape);

        public BordersWrapper Borders => BordersWrapper.CreateWrapper(WrappedObject.Borders);

        #endregion
    }
}
