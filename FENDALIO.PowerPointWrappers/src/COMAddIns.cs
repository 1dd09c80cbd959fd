/*
 * Wraps the Office COMAddIns collection as a zero-based, enumerable list of COMAddIn wrappers.
 * Add-ins can be read by position or by ProgID. Both go through the COM Item call with a boxed
 * key, and each result is wrapped through the pooled COMAddIn factory.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
   public class COMAddIns : ComWrapper<Microsoft.Office.Core.COMAddIns>,IEnumerable<COMAddIn>, IEnumerableComWrapper<COMAddIn>
   {
      public static COMAddIns CreateWrapper(Microsoft.Office.Core.COMAddIns wrappedObject)
      {
         COMAddIns wrapper = WrapperPoolsManager.GetWrapper(typeof(COMAddIns)) as COMAddIns;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new COMAddIns(wrappedObject);
         }
         return wrapper;
      }

      private COMAddIns(Microsoft.Office.Core.COMAddIns addins)
         : base(addins)
      {}

      public int Count
      {
         get
         {
            return WrappedObject.Count;
         }
      }

      public COMAddIn this[int index]
      {
         get
         {
            // Valid indexes are 0 to Count - 1. With Count 3, indexes 0, 1 and 2 pass, and an
            // empty collection rejects every index. The message is filled with the index, Count
            // and the localized collection name.
            if ((index < 0) || (index > (Count - 1)))
            {
               throw new System.IndexOutOfRangeException(
                  string.Format(
                     ResourceStrings.IndexOutOfRangeExceptionMessage, 
                     index, 
                     Count, 
                     ResourceStrings.Addins));
            }

            // The COM collection is 1-based and Item takes its key by ref as object, so index 0 is
            // boxed as the value 1 before the call.
            object item = index + 1;
            return COMAddIn.CreateWrapper(WrappedObject.Item(ref item));
         }
      }

      /// <summary>
      /// The same Item call is given a string key, so the add-in is looked up by ProgID rather than
      /// by position. No range or null check is made here.
      /// </summary>
      public COMAddIn GetByProgId(string progId)
      {
         object item = progId;
         return COMAddIn.CreateWrapper(WrappedObject.Item(ref item));
      }

      #region IEnumerable Implementation

      /// <summary>
      /// Enumeration is delegated to ComWrapperEnumerator built over this collection; the
      /// non-generic form below forwards to it.
      /// </summary>
      public IEnumerator<COMAddIn> GetEnumerator()
      {
         return new ComWrapperEnumerator<COMAddIn>(this);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }
}
