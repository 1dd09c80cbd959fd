using Microsoft.Office.Interop.PowerPoint;
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   /// <summary>
   /// A DestinationShape is the object found on the target (i.e. PowerPoint) side of an Office Link.  
   /// On the source (i.e. Excel) side of the link, the relationship is shape to range like:
   /// 
   /// Excel.ChartObject -> Excel.Chart -> Excel.Application.Window[inDocumentWindow].Selection.
   /// 
   /// Because the Selection property of the Excel.Application.Window object 
   /// returns a single object type that is the union of all possible selection types, we use it
   /// to select embedded charts, images, tables, etc.  On the target side, this corresponds to 
   /// a DestinationShape marches the corresponding selection wrapper.
   /// </summary>
   public class DestinationShapeWrapper : ShapeWrapper
   {
      #region Factory method.
      /// <summary>
      /// Pooled factory, just like the base ShapeWrapper, but it returns the derived type.
      /// </summary>
      public static DestinationShapeWrapper CreateWrapper(Shape shape)
      {
         DestinationShapeWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(DestinationShapeWrapper)) as DestinationShapeWrapper;
         if(null != wrapper)
         {
            wrapper.Initialize(shape);
         }
         else
         {
            wrapper=new DestinationShapeWrapper(shape);
         }
         return wrapper;
      }
      #endregion

      public override void Dispose()
      {
         base.Dispose();
      }

      private DestinationShapeWrapper(Shape wrappedObject)
         : base(wrappedObject)
      {}

      /// <summary>
      /// Same as Increment refence count, cast it to a Shape and return the wrapper directly
      /// </summary>
      public static DestinationShapeWrapper GetTopLevelDestinationShapeWrapperFromShapeWrapper(ShapeWrapper shape)
      {
         Shape wrappedObject = (Shape)ComWrapperHelperFunctions.IncrementRuntimeCallableWrapperReferenceCount(shape.GetUnsafeShape());
         return CreateWrapper(wrappedObject);
      }

      /// <summary>
      /// Returns a new Table wrapper on each call, and throws when the shape holds no table.
      /// </summary>
      public TableWrapper getReloadedTable()
      {
         if(HasTable)
         {
            return Table;
         }
         throw new Exception("This shape doesn't contain a table.");
      }
   }
}
