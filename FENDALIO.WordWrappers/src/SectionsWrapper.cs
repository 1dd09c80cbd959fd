/*
 * Presents a Word Sections collection as a zero-based, enumerable list of SectionWrapper objects.
 * The indexer checks bounds against Count and converts to Word's one-based numbering. Enumeration
 * is built on ComWrapperEnumerator.
 */
using System.Collections;
using System.Collections.Generic;

using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
    public class SectionsWrapper : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Interop.Word.Sections>, IEnumerable<SectionWrapper>, IEnumerableComWrapper<SectionWrapper>
    {
        #region Methods
        /// <summary>
        /// Takes a pooled SectionsWrapper and re-initializes it when one is available, and builds
        /// one otherwise.
        /// </summary>
        public static SectionsWrapper CreateWrapper(Microsoft.Office.Interop.Word.Sections wrappedObject)
        {
            var wrapper
                = FENDALIO.ComWrappers.WrapperPoolsManager.GetWrapper(typeof(SectionsWrapper)) as SectionsWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new SectionsWrapper(wrappedObject);
            }
            return wrapper;
        }

        private SectionsWrapper(Microsoft.Office.Interop.Word.Sections wrappedObject)
            : base(wrappedObject)
        {
        }
        #endregion

        #region Properties
        public SectionWrapper this[int index]
        {
            get
            {
                // Valid indexes are 0 to Count - 1. For example, with 3 sections, index 3 throws
                // and index 2 returns Word's section 3.
                if (index < 0 || index > Count - 1)
                {
                    throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,
                                                                            index, Count, ResourceStrings.Names));
                }
                return SectionWrapper.CreateWrapper(WrappedObject[index + 1]);
            }
        }

        public int Count { get { return WrappedObject.Count; } }
        #endregion

        #region IEnumerable

        public IEnumerator<SectionWrapper> GetEnumerator()
        {
            return new ComWrapperEnumerator<SectionWrapper>(this);
        }

        /// <summary>
        /// Non-generic enumeration forwards to the generic method, so both use the same
        /// ComWrapperEnumerator.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
        #endregion
    }
}
