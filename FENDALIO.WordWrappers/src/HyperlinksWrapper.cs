/*
 * Wraps Word's hyperlink collection in a pooled wrapper that exposes a count, a zero-based indexer
 * and enumeration. CreateWrapper reuses an instance from WrapperPoolsManager when one is available
 * and builds a new one otherwise. Enumeration hands this collection to ComWrapperEnumerator, which
 * yields HyperlinkWrapper items.
 */
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers;
using MITEZA.Utilities;

namespace FENDALIO.WordWrappers
{
   /// <summary>
   /// Wraps a Word hyperlink collection for enumeration. It has no indexer, so items are reached
   /// only by enumerating.
   /// </summary>
   public class HyperlinksWrapper : ComWrapper<DocWord.Hyperlinks>, IEnumerable<HyperlinkWrapper>, IEnumerableComWrapper<HyperlinkWrapper>
   {
      public static HyperlinksWrapper CreateWrapper(DocWord.Hyperlinks wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(HyperlinksWrapper)) as HyperlinksWrapper;
         // A null here means the pool had no instance to reuse, so a new wrapper is constructed
         // below.
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new HyperlinksWrapper(wrappedObject);
         }

         return wrapper;
      }

      private HyperlinksWrapper(DocWord.Hyperlinks wrappedObject)
         : base(wrappedObject)
      {
      }

      public int Count { get { return WrappedObject.Count; } }

      #region Implementation of IEnumerable

      /// <summary>
      /// Takes a zero-based index and adds one for Word's one-based collection, so index 0 reads
      /// Word's item 1.
      /// </summary>
      public HyperlinkWrapper this[int index]
      {
         get { return HyperlinkWrapper.CreateWrapper(WrappedObject[index + 1]); }
      }

      public IEnumerator<HyperlinkWrapper> GetEnumerator()
      {
         // The items come from ComWrapperEnumerator, which is given this collection.
         return new ComWrapperEnumerator<HyperlinkWrapper>(this);
      }

      /// <summary>
      /// The non-generic path delegates to the generic enumerator, so both yield the same items.
      /// </summary>
      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      #endregion
   }
}
