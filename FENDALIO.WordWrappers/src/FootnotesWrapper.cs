/*
 * Wraps Word's Footnotes collection and presents it as zero-based and enumerable over
 * FootnoteWrapper items. The indexer checks the index against Count and then shifts it by one
 * before asking Word. GetEnumerator hands this collection to ComWrapperEnumerator, which walks it
 * through the IEnumerableComWrapper contract.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.WordWrappers
{
   public class FootnotesWrapper : ComWrapper<DocWord.Footnotes>, IEnumerable<FootnoteWrapper>, IEnumerableComWrapper<FootnoteWrapper>
   {
      public static FootnotesWrapper CreateWrapper(DocWord.Footnotes wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(FootnotesWrapper)) as FootnotesWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new FootnotesWrapper(wrappedObject);
         }

         return wrapper;
      }

      private FootnotesWrapper(DocWord.Footnotes wrappedObject)
         : base(wrappedObject)
      {
      }

      public FootnoteWrapper this[int index]
      {
         get
         {
            // Valid indexes run from 0 to Count - 1. With 3 footnotes, index 3 throws. In an empty
            // collection every index throws, because Count - 1 is -1.
            if (index < 0 || index > this.Count - 1)
            {
               throw new IndexOutOfRangeException(string.Format(MITEZA.Localization.ResourceStrings.IndexOutOfRangeExceptionMessage,
                  index, this.Count, MITEZA.Localization.ResourceStrings.Names));
            }
            // Word specific: first element has the index 1
            return FootnoteWrapper.CreateWrapper(this.WrappedObject[index+1]);
         }
      }

      /// <summary>
      /// Read live from Word on each call, so it reflects footnotes added or removed since the
      /// wrapper was made.
      /// </summary>
      public int Count { get { return WrappedObject.Count; } }

      #region Implementation of IEnumerable

      public IEnumerator<FootnoteWrapper> GetEnumerator()
      {
         return new ComWrapperEnumerator<FootnoteWrapper>(this);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      #endregion
   }
}
