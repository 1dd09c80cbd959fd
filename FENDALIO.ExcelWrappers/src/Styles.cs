/*
 * Wraps Excel's Styles collection. Styles can be read by 0-based index or enumerated, and each one
 * comes back as a Style wrapper from the pooled factory. Clone re-wraps the same collection after
 * incrementing the reference count of its runtime callable wrapper.
 */
using System;
using MITEZA.Localization;
using FENDALIO.ComWrappers;
using System.Collections.Generic;

namespace FENDALIO.ExcelWrappers
{
    using Excel = Microsoft.Office.Interop.Excel;
    /// <summary>
    /// COM Styles wrapper. 
    /// </summary>
    public class Styles : ComWrapper<Excel.Styles>, IEnumerable<Style>, IEnumerableComWrapper<Style>
    {
        /// <summary> Creates a wrapper over Styles COM/Interop object. Reuses a wrapper instance
        /// from a pool, if an instance is available. 
        /// </summary>
        /// <param name="wrappedObject">Styles Interop object.</param>
        /// <returns> Styles wrapper.</returns>
        public static Styles CreateWrapper(Excel.Styles wrappedObject)
        {
            Styles wrapper = WrapperPoolsManager.GetWrapper(typeof(Styles)) as Styles;
            if (wrapper != null)
                wrapper.Initialize(wrappedObject);
            else
                wrapper = new Styles(wrappedObject);
            return wrapper;
        }

        private Styles(Excel.Styles styles)
            : base(styles)
        {
        }
        public Styles Clone()
        {
            // The COM object is the same one, not a copy, so changes made through either wrapper
            // show up in both.
            return Styles.CreateWrapper((Excel.Styles)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(WrappedObject));
        }
        public int Count
        {
            get { return WrappedObject.Count; }
        }
        public IEnumerator<Style> GetEnumerator()
        {
            return new ComWrapperEnumerator<Style>(this);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public Style this[int index]
        {
            get
            {
                // The index is 0-based and is checked against the live Count. For 3 styles, 0 to 2
                // pass and 3 throws before any COM access.
                if ((index < 0) || (index > (Count - 1)))
                    throw new IndexOutOfRangeException(
                        String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Styles));
                // Shifts the index to Excel's 1-based indexing, so index 0 reads the first style.
                return Style.CreateWrapper(WrappedObject[index + 1]);
            }
        }
    }
}
