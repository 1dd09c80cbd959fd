/*
 * Wraps an Excel pivot table and exposes its source data as text. CreateWrapper reuses a pooled
 * wrapper when the pool supplies one and otherwise constructs a new one.
 */
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// IEPivTbl
    /// </summary>
    public class PivotTable : ComWrapper<Microsoft.Office.Interop.Excel.PivotTable>
    {
        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.PivotTable object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static PivotTable CreateWrapper(Microsoft.Office.Interop.Excel.PivotTable wrappedObject)
        {
            PivotTable wrapper = WrapperPoolsManager.GetWrapper(typeof(PivotTable)) as PivotTable;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new PivotTable(wrappedObject);
            }
            return wrapper;
        }

        private PivotTable(Microsoft.Office.Interop.Excel.PivotTable wrappedObject)
            : base(wrappedObject)
        {
        }

        #region Properties & Methods

        public String SourceData
        {
            get
            {
                // The Excel value is typed as object, so ToString turns whatever it holds into the
                // string that is returned.
                return WrappedObject.SourceData.ToString();
            }
        } 

        #endregion Properties & Methods
    }
}
