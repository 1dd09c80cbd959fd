/*
 * Wraps PowerPoint's DocumentWindows collection so open document windows can be counted, read by
 * zero-based index and enumerated as DocumentWindowWrapper objects. The indexer creates each item
 * through the pooled DocumentWindowWrapper factory, so the caller must dispose what it receives.
 */
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;

using System.Collections;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
   public class DocumentWindowsWrapper : ComWrapper<DocumentWindows> ,IEnumerable<DocumentWindowWrapper>, IEnumerableComWrapper<DocumentWindowWrapper>
   {
      public static DocumentWindowsWrapper CreateWrapper(DocumentWindows wrappedObject)
      {
         DocumentWindowsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(DocumentWindowsWrapper)) as DocumentWindowsWrapper ;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new DocumentWindowsWrapper(wrappedObject);
         }            
         return wrapper;
      }

      private DocumentWindowsWrapper(DocumentWindows wrappedObject)
         : base(wrappedObject)
      {}

      public int Count
      {
         get
         {
            return WrappedObject.Count;
         }
      }

      public DocumentWindowWrapper this[int index]
      {
         get
         {
            // Count is read from COM on every check, so with two windows only 0 and 1 pass. A
            // failure carries a localized message naming the windows collection.
            if (index < 0 || index > Count - 1)
            {
               throw new System.IndexOutOfRangeException(
                  string.Format(
                     ResourceStrings.IndexOutOfRangeExceptionMessage, 
                     index, 
                     Count, 
                     ResourceStrings.Windows));
            }

            // Adding 1 converts to the COM collection's 1-based numbering.
            return DocumentWindowWrapper.CreateWrapper(WrappedObject[index + 1]);
         }
      }

      #region IEnumerable Implementation

      /// <summary>
      /// Enumeration goes through ComWrapperEnumerator built over this collection. The explicit
      /// non-generic GetEnumerator forwards here.
      /// </summary>
      public IEnumerator<DocumentWindowWrapper> GetEnumerator()
      {
         return new ComWrapperEnumerator<DocumentWindowWrapper>(this);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }
}
