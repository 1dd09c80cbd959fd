using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
    /// <summary>
    /// Wraps an embedded object, drawn from the wrapper pool like the other wrappers.
    /// </summary>
    public class OLEObject:ComWrapper<Microsoft.Office.Interop.Excel.OLEObject>
    {
        public static OLEObject CreateWrapper(Microsoft.Office.Interop.Excel.OLEObject wrappedObject)
        {
            OLEObject wrapper = WrapperPoolsManager.GetWrapper(typeof(OLEObject)) as OLEObject;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new OLEObject(wrappedObject);
            }
            return wrapper;
        }

        /// <summary>
        /// Clone the OLEObject.  Each OLEObject has a handle to the underlying unmanaged OLEObject.  
        /// This clones, creating a new wrapper around the object, allows both to be disposed.  
        /// Please be sure to call ComObjectUtils.ReleaseComObject to finish the release of the clone... 
        /// to avoid memory leaks.
        /// </summary>
        /// <returns> A new wrapped object</returns>
        public OLEObject Clone()
        {
            // The runtime reference count is raised first, so disposing the clone and disposing
            // this wrapper each release their own reference.
            return CreateWrapper((Microsoft.Office.Interop.Excel.OLEObject) FENDALIO.ComWrappers.ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }

        protected override void Initialize()
        {
            base.Initialize();
        }

        private OLEObject(Microsoft.Office.Interop.Excel.OLEObject wrappedObject) : base(wrappedObject)
        {
        }

        public override void Dispose()
        {
            base.Dispose();
        }
        
        /// <summary>
        /// Get unsafe embedded OLE object.
        /// </summary>
        /// <returns>The embedded OLE object</returns>
        public Microsoft.Office.Interop.Excel.OLEObject GetUnsafeOLEObject()
        {
            // This returns the raw object, which the wrapper does not track once it is handed out.
            return WrappedObject;
        }
        public object Object
        {
            get
            {
                // Object is the embedded server's own automation object, returned unwrapped.
                return WrappedObject.Object;
            }
        }
        public void Activate()
        {
            WrappedObject.Activate();
        }
    }
}
