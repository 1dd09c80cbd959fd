/*
 * Wraps an Office COM add-in for PowerPoint code, exposing its description, GUID, ProgID,
 * connection state and automation object as read-only properties. Instances come only from
 * CreateWrapper, which reuses a pooled wrapper when the pool has one. The three string getters
 * turn a null or empty COM value into string.Empty.
 */
using Microsoft.Office.Core;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   public class COMAddIn : ComWrapper<Microsoft.Office.Core.COMAddIn>
   {
      /// <summary>
      /// Asks WrapperPoolsManager for a spare wrapper of this exact type. A returned one is rebound
      /// to the new COM object through Initialize; otherwise a new wrapper is constructed. Either
      /// way the caller gets a wrapper it must dispose.
      /// </summary>
      public static COMAddIn CreateWrapper(Microsoft.Office.Core.COMAddIn wrappedObject)
      {
         COMAddIn wrapper = WrapperPoolsManager.GetWrapper(typeof(COMAddIn)) as COMAddIn;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new COMAddIn(wrappedObject);
         }
         return wrapper;
      }

      private COMAddIn(Microsoft.Office.Core.COMAddIn addin)
         : base(addin)
      {}

      public string Desciption
      {
         get
         {
            // Each string getter reads the COM property twice, once to test it and once to return
            // it, so null and "" both come back as string.Empty and callers need no null check.
            if (!string.IsNullOrEmpty(_wrappedObject.Description))
            {
               return _wrappedObject.Description;
            }

            return string.Empty;
         }
      }

      public string Guid
      {
         get
         {
            if (!string.IsNullOrEmpty(_wrappedObject.Guid))
            {
               return _wrappedObject.Guid;
            }

            return string.Empty;
         }
      }

      public string Progid
      {
         get
         {
            if (!string.IsNullOrEmpty(_wrappedObject.ProgId))
            {
               return _wrappedObject.ProgId;
            }

            return string.Empty;
         }

      }

      public bool Connected
      {
         get
         {
            return _wrappedObject.Connect;
         }
      }

      /// <summary>
      /// Passed through unwrapped, so unlike the other members no wrapper is created for the
      /// returned object.
      /// </summary>
      public object Object
      {
         get 
         {
            return _wrappedObject.Object; 
         }
      }
   }
}
