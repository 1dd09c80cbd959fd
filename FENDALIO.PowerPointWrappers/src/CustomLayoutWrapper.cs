/*
 * Wraps a PowerPoint custom slide layout, exposing its name and, for callers that need the COM
 * type, the raw layout object.
 */
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   public class CustomLayoutWrapper : ComWrapper<CustomLayout>
   {
      public static CustomLayoutWrapper CreateWrapper(CustomLayout wrappedObject)
      {
         CustomLayoutWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(CustomLayoutWrapper)) as CustomLayoutWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new CustomLayoutWrapper(wrappedObject);
         }
         return wrapper;

      }

      private CustomLayoutWrapper(CustomLayout wrappedObject)
         : base(wrappedObject)
      { }

      /// <summary>
      /// Returns the wrapped COM layout itself, for APIs that take a CustomLayout rather than a
      /// wrapper.
      /// </summary>
      public CustomLayout GetUnsafeCustomLayout()
      {
         return WrappedObject;
      }
 
      /// <summary>
      /// Reads and writes go straight to the COM layout. CustomLayoutsWrapper.TryGetItemByName
      /// matches against this getter.
      /// </summary>
      public string Name
      {
         get
         {
            return WrappedObject.Name;
         }
         set
         {
            WrappedObject.Name = value;
         }
      }
   }
}
