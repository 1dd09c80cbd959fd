/*
 * Wraps a VBE VBComponent so that its code module can be reached as a CodeModule wrapper. Each
 * read of CodeMudule creates a new wrapper around the interop CodeModule.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class VBComponent : ComWrapper<Microsoft.Vbe.Interop.VBComponent>
    {
        public static VBComponent CreateWrapper(Microsoft.Vbe.Interop.VBComponent wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(VBComponent)) as VBComponent;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new VBComponent(wrappedObject);
            }
            return entry;
        }

        private VBComponent(Microsoft.Vbe.Interop.VBComponent wrappedObject) : base(wrappedObject)
        { }

        public CodeModule CodeMudule
        {
            get { return CodeModule.CreateWrapper(WrappedObject.CodeModule); }
        }


    }
}
