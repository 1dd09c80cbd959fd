using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps the collection of embedded objects on a sheet.
    /// </summary>
    public class OLEObjects:ComWrapper<Microsoft.Office.Interop.Excel.OLEObjects>
    {
        public static OLEObjects CreateWrapper(Microsoft.Office.Interop.Excel.OLEObjects wrappedObject)
        {
            OLEObjects wrapper = WrapperPoolsManager.GetWrapper(typeof(OLEObjects)) as OLEObjects;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new OLEObjects(wrappedObject);
            }
            return wrapper;
        }
        private OLEObjects(Microsoft.Office.Interop.Excel.OLEObjects wrappedObject) : base(wrappedObject)
        {
        }
        /// <summary>
        /// Clone the OLEObjects.  Each OLEObjects has a handle to the underlying unmanaged OLEObjects.  
        /// This clones, creating a new wrapper around the object, allows both to be disposed.  
        /// Please be sure to call ComObjectUtils.ReleaseComObject to finish the release of the clone... 
        /// to avoid memory leaks.
        /// </summary>
        /// <returns> A new wrapped object</returns>
        public OLEObjects Clone()
        {
            // The reference count is raised first, so the clone can be disposed on its own.
            return CreateWrapper((Microsoft.Office.Interop.Excel.OLEObjects) FENDALIO.ComWrappers.ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }
        public int Count
        {
            get
            {
                return WrappedObject.Count;
            }
        }

        public OLEObject Add(string classType, bool link, bool displayAsIcon, float left, float top, float width, float height)
        {
            // Missing arguments take Excel defaults, and the file name, icon file, icon index and
            // label are never set.
            return OLEObject.CreateWrapper(WrappedObject.Add(classType,
                System.Type.Missing, link, displayAsIcon, System.Type.Missing,
                System.Type.Missing, System.Type.Missing, left, top, width,
                height));
        }
    }
}
