using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Excel::Outline object wrapper
    /// </summary>
    public class Outline : ComWrapper<Microsoft.Office.Interop.Excel.Outline>
    {

        /// <summary>
        /// Create a wrapper for the Microsoft.Office.Interop.Excel.Outline object
        /// </summary>
        /// <param name="wrappedObject">wrapped object</param>
        /// <returns></returns>
        public static Outline CreateWrapper(Microsoft.Office.Interop.Excel.Outline wrappedObject)
        {
            // A pooled wrapper is reused when available, otherwise a new one is created.
            Outline wrapper = WrapperPoolsManager.GetWrapper(typeof(Outline)) as Outline;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new Outline(wrappedObject);
            }
            return wrapper;
        }

        private Outline(Microsoft.Office.Interop.Excel.Outline wrappedObject) : base(wrappedObject) { }


        /// <summary>
        /// Show levels of the outline
        /// </summary>
        /// <param name="rowLevels">number of row levels</param>
        /// <param name="columnLevels">number of column levels</param>
        public void ShowLevels(uint rowLevels, uint columnLevels)
        {
            // The unsigned parameters rule out negative levels before the call is made.
            WrappedObject.ShowLevels(rowLevels, columnLevels);           
        }

        /// <summary>
        /// Show row levels of the outline; the column levels stay as they are.
        /// </summary>
        public void ShowLevels(uint rowLevels)
        {
            WrappedObject.ShowLevels(rowLevels, System.Type.Missing);
        }
    }
}
