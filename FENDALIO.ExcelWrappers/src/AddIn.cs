using System.IO;
using FENDALIO.ComWrappers;
using Path = System.IO.Path;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    public class AddIn : ComWrapper<Microsoft.Office.Interop.Excel.AddIn>
    {
        #region "Factory"

        /// <summary>
        /// Reuses a pooled wrapper, re-initialized with the new COM object, when one is available;
        /// otherwise builds one. The constructor is private, so all instances come through here.
        /// </summary>
        public static AddIn CreateWrapper(Microsoft.Office.Interop.Excel.AddIn wrappedObject)
        {
            AddIn wrapper = WrapperPoolsManager.GetWrapper(typeof(AddIn)) as AddIn;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new AddIn(wrappedObject);
            }
            return wrapper;
        }

        
        private AddIn(Microsoft.Office.Interop.Excel.AddIn addin)
            : base(addin)
        {
        }
        #endregion

        /// <summary>
        /// Gets or sets whether the referenced AddIn is loaded or not.
        /// </summary>
        public bool Installed
        {
            get { return WrappedObject.Installed; }
            // Setting this loads or unloads the add-in in the running application.
            set { WrappedObject.Installed = value; }
        }

        /// <summary>
        /// Gets whether the referenced AddIn is open or not.
        /// </summary>
        public bool IsOpen
        {
            get { return WrappedObject.IsOpen; }
        }

        /// <summary>
        /// Returns the AddIn's file name.
        /// </summary>
        public string Name
        {
            get { return WrappedObject.Name; }
        }
    }
}
