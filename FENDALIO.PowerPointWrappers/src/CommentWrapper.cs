/*
 * Wraps a single PowerPoint comment and exposes only its text, read-only. Instances come from the
 * pooled CreateWrapper factory.
 */
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   public class CommentWrapper : ComWrapper<Comment>
   {
      public static CommentWrapper CreateWrapper(Comment wrappedObject)
      {
         CommentWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(CommentWrapper)) as CommentWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new CommentWrapper(wrappedObject);
         }
         return wrapper;
      }

      private CommentWrapper(Comment wrappedObject)
         : base(wrappedObject)
      {}

      /// <summary>
      /// Reads straight through to the COM object on every access; nothing is cached.
      /// </summary>
      public string Text
      {
         get{ return WrappedObject.Text; }
      }
   }
}
