/*
 * Wraps a VBE VBProject, exposing its FileName and its components as a VBComponents wrapper.
 * CreateWrapper either re-initializes an instance returned by WrapperPoolsManager or builds a new
 * one.
 */
using FENDALIO.ComWrappers;
using Microsoft.Office.Interop.Excel;

namespace FENDALIO.ExcelWrappers
{
    public class VBProject : ComWrapper<Microsoft.Vbe.Interop.VBProject>
    {
        public static VBProject CreateWrapper(Microsoft.Vbe.Interop.VBProject wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(VBProject)) as VBProject;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new VBProject(wrappedObject);
            }
            return entry;
        }

        private VBProject(Microsoft.Vbe.Interop.VBProject wrappedObject) : base(wrappedObject)
        { }

        public string FileName
        {
            get { return WrappedObject.FileName; }
        }

        public VBComponents VBComponents
        {
            // A new collection wrapper is created on each read.
            get { return VBComponents.CreateWrapper(WrappedObject.VBComponents); }
        }


    }
}
