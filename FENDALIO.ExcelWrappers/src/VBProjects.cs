/*
 * Presents the VBE VBProjects collection as a zero-based, enumerable list of VBProject wrappers,
 * built the same way as VBComponents.
 */
using FENDALIO.ComWrappers;
using System;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    public class VBProjects : ComWrapper<Microsoft.Vbe.Interop.VBProjects>, IEnumerable<VBProject>, IEnumerableComWrapper<VBProject>
    {
        public static VBProjects CreateWrapper(Microsoft.Vbe.Interop.VBProjects wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(VBProjects)) as VBProjects;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new VBProjects(wrappedObject);
            }
            return entry;
        }

        private VBProjects(Microsoft.Vbe.Interop.VBProjects wrappedObject) : base(wrappedObject)
        { }

        public VBProject this[int index]
        {
            get
            {
                // With Count 2, indices 0 and 1 pass and 2 throws IndexOutOfRangeException. The
                // message is formatted from the index, the count and the localized collection
                // name.
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.VBProjects));
                }
                // Shifts to the one-based Item index of the COM collection.
                return VBProject.CreateWrapper(WrappedObject.Item(index + 1));
            }
        }

        public int Count
        {
            get { return WrappedObject.Count; }
        }

        /// <summary>
        /// Hides the base GetEnumerator with new so that the typed enumerator is returned. The
        /// non-generic method below forwards here, so both foreach forms yield the same wrappers.
        /// </summary>
        public new IEnumerator<VBProject> GetEnumerator()
        {
            return new ComWrapperEnumerator<VBProject>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
