/*
 * Wraps the VBE object of an Excel application. Its VBProjects property returns the interop
 * collection itself, not a wrapper. Callers wanting zero-based, bounds-checked access can pass it
 * to VBProjects.CreateWrapper.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class VisualBasicEditor : ComWrapper<Microsoft.Vbe.Interop.VBE>
    {
        public static VisualBasicEditor CreateWrapper(Microsoft.Vbe.Interop.VBE wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(VisualBasicEditor)) as VisualBasicEditor;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new VisualBasicEditor(wrappedObject);
            }
            return entry;
        }

        private VisualBasicEditor(Microsoft.Vbe.Interop.VBE wrappedObject) : base(wrappedObject)
        { }

        public Microsoft.Vbe.Interop.VBProjects VBProjects
        {
            get { return WrappedObject.VBProjects; }
        }
    }
}
