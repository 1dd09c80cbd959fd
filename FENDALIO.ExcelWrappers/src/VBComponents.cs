/*
 * Wraps the VBE VBComponents collection as a zero-based, enumerable list of VBComponent wrappers.
 * The indexer checks bounds against Count and then calls the collection's one-based Item.
 * Enumeration hands this object to ComWrapperEnumerator through IEnumerableComWrapper.
 */
using FENDALIO.ComWrappers;
using System;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
    public class VBComponents : ComWrapper<Microsoft.Vbe.Interop.VBComponents>, IEnumerable<VBComponent>, IEnumerableComWrapper<VBComponent>
    {
        public static VBComponents CreateWrapper(Microsoft.Vbe.Interop.VBComponents wrappedObject)
        {
            var entry = WrapperPoolsManager.GetWrapper(typeof(VBComponents)) as VBComponents;
            if (entry != null)
            {
                entry.Initialize(wrappedObject);
            }
            else
            {
                entry = new VBComponents(wrappedObject);
            }
            return entry;
        }

        private VBComponents(Microsoft.Vbe.Interop.VBComponents wrappedObject) : base(wrappedObject)
        { }

        public VBComponent this[int index]
        {
            get
            {
                // Valid indices run from 0 to Count-1. With Count 0 the upper bound is -1, so
                // every index throws, with a localized message giving the index and the count.
                if (index < 0 || index > this.Count - 1)
                {
                    throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.VBComponents));
                }
                // COM collections are one-based, so index 0 reads Item(1).
                return VBComponent.CreateWrapper(WrappedObject.Item(index + 1));
            }
        }

        public int Count
        {
            get { return WrappedObject.Count; }
        }

        public new IEnumerator<VBComponent> GetEnumerator()
        {
            return new ComWrapperEnumerator<VBComponent>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
