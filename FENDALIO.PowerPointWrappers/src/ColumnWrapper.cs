/*
 * Wraps one column of a PowerPoint table, giving access to its cells and width and a way to delete
 * it.
 */
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   public class ColumnWrapper : ComWrapper<Column>
   {
      public static ColumnWrapper CreateWrapper(Column wrappedObject)
      {
         ColumnWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ColumnWrapper)) as ColumnWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new ColumnWrapper(wrappedObject);
         }
         return wrapper;
      }

      private ColumnWrapper(Column wrappedObject)
         : base(wrappedObject)
      { }
  
      /// <summary>
      /// Each read builds a new CellRangeWrapper over the column's Cells, so every one taken should
      /// be disposed.
      /// </summary>
      public CellRangeWrapper Cells
      {
         get
         {
            return CellRangeWrapper.CreateWrapper(_wrappedObject.Cells);
         }
      }

      public float Width
      {
         get
         {
            return WrappedObject.Width;
         }
         set
         {
            WrappedObject.Width = value;
         }
      }

      /// <summary>
      /// Removes the column from its table through the COM object. The wrapper itself is not
      /// disposed here.
      /// </summary>
      public void Delete()
      {
         _wrappedObject.Delete();
      }
   }
}
