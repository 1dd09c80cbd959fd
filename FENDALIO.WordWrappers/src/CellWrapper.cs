using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class which wrap Word.Cell interop class
    /// </summary>
    public class CellWrapper : ComWrapper<Microsoft.Office.Interop.Word.Cell>
    {
        /// <summary>
        /// Create <see cref="CellWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="CellWrapper"/>wrapper</returns>
        public static CellWrapper CreateWrapper(Microsoft.Office.Interop.Word.Cell wrappedObject)
        {
            // The pool may hand back a recycled wrapper; Initialize rebinds it to this cell, so no
            // state from its previous use should be relied on.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(CellWrapper)) as CellWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                // Only when the pool has nothing free is a new wrapper allocated.
                wrapper = new CellWrapper(wrappedObject);
            }

            return wrapper;
        }

        private CellWrapper(Microsoft.Office.Interop.Word.Cell wrappedObject)
            : base(wrappedObject)
        {
        }


        /// <summary>
        /// Gets <see cref="RangeWrapper"/>
        /// </summary>
        public RangeWrapper Range
        {
            get
            {
                // Each read returns a new wrapper that the caller owns and should dispose.
                return RangeWrapper.CreateWrapper(WrappedObject.Range);
            }
        }

        /// <summary>
        /// Gets <see cref="TableWrapper"/> wrapped this cell
        /// </summary>
        public TableWrapper Table
        {
            get
            {
                // The range wrapper is only needed to find the table, so it is disposed here; the
                // returned table wrapper belongs to the caller.
                using (var range = this.Range)
                {
                    return range.GetFirstTable();
                }
            }
        }

        /// <summary>
        /// Gets the row index of this cell
        /// </summary>
        /// <remarks>
        /// Row index in excel model starts from 0
        /// </remarks>
        public int RowIndex
        {
            get
            {
                // Word counts rows from 1; this returns a zero-based index, so the first row gives
                // 0.
                return WrappedObject.RowIndex - 1;
            }
        }

        /// <summary>
        /// Gets the column index of this cell
        /// </summary>
        /// <remarks>
        /// Column index in excel model starts from 0
        /// </remarks>
        public int ColumnIndex
        {
            get
            {
                // Zero-based like RowIndex: Word column 3 is returned as 2.
                return WrappedObject.ColumnIndex - 1;
            }
        }

        /// <summary>
        /// Selects the cell
        /// </summary>
        public void Select()
        {
            WrappedObject.Select();
        }

        /// <summary>
        /// Gets <see cref="ShadingWrapper"/> of the cell
        /// </summary>
        public ShadingWrapper Shading
        {
            get { return ShadingWrapper.CreateWrapper(WrappedObject.Shading); }
        }

        /// <summary>
        /// Merges the cell into another cell
        /// </summary>
        /// <param name="MergeTo">Cell to Merge the cell to</param>
        public void Merge(CellWrapper MergeTo)
        {
            // MergeTo must not be null; its wrapped cell is passed straight to Word.
            WrappedObject.Merge(MergeTo.WrappedObject);
        }

        /// <summary>
        /// Gets the width of the cell
        /// </summary>
        public float Width
        {
            get
            {
                return this.WrappedObject.Width;
            }
        }

        /// <summary>
        /// Gets the height of the cell
        /// </summary>
        public float Height
        {
            get { return this.WrappedObject.Height; }
        }

        public BordersWrapper Borders
        {
            get
            {
                // The caller owns and disposes the returned borders wrapper.
                return BordersWrapper.CreateWrapper(this.WrappedObject.Borders);
            }
        }
    }
}
