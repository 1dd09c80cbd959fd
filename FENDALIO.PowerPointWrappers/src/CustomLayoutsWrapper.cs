/*
 * Wraps a PowerPoint CustomLayouts collection as a zero-based, enumerable list of layout wrappers
 * and adds lookup by name. TryGetItemByName walks the collection through this class's enumerator
 * and keeps only the matching wrapper, disposing the others as it goes.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   public class CustomLayoutsWrapper : ComWrapper<CustomLayouts>, IEnumerable<CustomLayoutWrapper>, IEnumerableComWrapper<CustomLayoutWrapper>
   {
      public static CustomLayoutsWrapper CreateWrapper(CustomLayouts wrappedObject)
      {
         CustomLayoutsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(CustomLayoutsWrapper)) as CustomLayoutsWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new CustomLayoutsWrapper(wrappedObject);
         }
         return wrapper;
      }

      private CustomLayoutsWrapper(CustomLayouts wrappedObject)
         : base(wrappedObject)
      {}

      public CustomLayoutWrapper this[int index]
      {
         get
         {
            // Unlike the other collection wrappers here, the message is a fixed, unlocalized
            // string. An accepted index 0 maps to COM item 1.
            if ((index < 0) || (index > (Count - 1)))
            {
               throw new System.IndexOutOfRangeException("Index " + index.ToString() + " is out of range.");
            }
            return CustomLayoutWrapper.CreateWrapper(_wrappedObject[index + 1]);
         }
      }

      public int Count
      {
         get
         {
            return WrappedObject.Count;
         }
      }

      /// <summary>
      /// Returns the first layout whose name matches. On success the caller owns the returned
      /// wrapper and must dispose it; on failure customLayout is null.
      /// </summary>
      public bool TryGetItemByName(string name, out CustomLayoutWrapper customLayout)
      {
         customLayout = null;
         foreach (CustomLayoutWrapper curLayout in this)
         {
            // string.Equals is an ordinal, case-sensitive comparison, so "Title" does not match
            // "title", and a null name matches nothing.
            if (curLayout.Name.Equals(name))
            {
               customLayout = curLayout;
               return true;
            }
            // A wrapper that does not match is disposed at once. The matching one never reaches
            // this line because it is returned to the caller.
            curLayout.Dispose();
         }
         return false;
      }

      #region IEnumerable Implementation

      public IEnumerator<CustomLayoutWrapper> GetEnumerator()
      {
         return new ComWrapperEnumerator<CustomLayoutWrapper>(this);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }
}
