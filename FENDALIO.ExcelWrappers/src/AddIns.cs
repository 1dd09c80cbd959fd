/*
 * Wraps Excel's add-in collection to give a count, a zero-based indexer, enumeration and a way to
 * add a file. Each element it returns is wrapped through AddIn.CreateWrapper, which reuses a
 * pooled wrapper when one is free.
 */
using System.Collections;
using System.Collections.Generic;
using MITEZA.Localization;
using FENDALIO.ComWrappers;


namespace FENDALIO.ExcelWrappers
{
    public class AddIns : ComWrapper<Microsoft.Office.Interop.Excel.AddIns>, IEnumerable<AddIn>, IEnumerableComWrapper<AddIn>
    {
        #region "Factory"
        /// <summary>
        /// Takes a free wrapper from the pool and rebinds it with Initialize, or builds a new one
        /// when the pool has none.
        /// </summary>
        public static AddIns CreateWrapper(Microsoft.Office.Interop.Excel.AddIns wrappedObject)
        {
            AddIns wrapper = WrapperPoolsManager.GetWrapper(typeof(AddIns)) as AddIns;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new AddIns(wrappedObject);
            }
            return wrapper;
        }

        private AddIns(Microsoft.Office.Interop.Excel.AddIns addIns)
            : base(addIns)
        {
        }
        #endregion

        /// <summary>
        /// Adds an AddIn file to the collection
        /// </summary>
        public AddIn Add(string fullPathName)
        {
            return AddIn.CreateWrapper(WrappedObject.Add(fullPathName, System.Type.Missing));
        }

        public int Count { get { return WrappedObject.Count; } }

        public AddIn this[int index]
        {
            get
            {
                // Valid indexes run from 0 to Count-1, so an empty collection rejects every index;
                // index 0 maps to COM item 1 because the interop collection counts from one.
                if (index < 0 || index > (Count - 1))
                    throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Addins));
                return AddIn.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public new IEnumerator<AddIn> GetEnumerator()
        {
            return new ComWrapperEnumerator<AddIn>(this);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

    }
}
