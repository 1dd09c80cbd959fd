/*
 * Wraps an Office file dialog through the pooled factory. The wrapper exposes the initial file
 * name, showing the dialog and running its action, each forwarded straight to COM.
 */
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.OfficeWrappers
{
    /// <summary>
    /// 'Here is a wrapper with a simple set of functions
    /// </summary>
    /// 
    #region FileDialog
    public class FileDialog : ComWrapper<Microsoft.Office.Core.FileDialog>
    {
        public static FileDialog CreateWrapper(Microsoft.Office.Core.FileDialog wrappedObject)
        {
            FileDialog newInstance = WrapperPoolsManager.GetWrapper(typeof(FileDialog)) as FileDialog;
            if (newInstance != null)
            {
                newInstance.Initialize(wrappedObject);
            }
            else
            {
                newInstance = new FileDialog(wrappedObject);
            }

            return newInstance;
        }

        private FileDialog(Microsoft.Office.Core.FileDialog wrappedObject) : base(wrappedObject)
        {
        }

        public string InitialFileName
        {
            get { return this.WrappedObject.InitialFileName; }
            set { this.WrappedObject.InitialFileName = value; }
        }

        public int Show()
        {
            // Returns the COM result unchanged. Showing the dialog does not call Execute; that is
            // a separate step for the caller.
            return this.WrappedObject.Show();
        }

        public void Execute()
        {
            this.WrappedObject.Execute();
        }
    }
    #endregion
}
