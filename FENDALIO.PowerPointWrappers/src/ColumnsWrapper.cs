using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
   /// <summary>
   /// Wraps a table's column collection. The indexer is 0-based while the COM collection is
   /// 1-based.
   /// </summary>
   public class ColumnsWrapper : ComWrapper<Columns>
   {
      public static ColumnsWrapper CreateWrapper(Columns wrappedObject)
      {
         ColumnsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ColumnsWrapper)) as ColumnsWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new ColumnsWrapper(wrappedObject);
         }
         return wrapper;
      }

      private ColumnsWrapper(Columns wrappedObject)
         : base(wrappedObject)
      { }

      public ColumnWrapper this[int index]
      {
         get
         {
            // Valid indexes are 0 to Count-1. An index of Count throws before reaching COM.
            if (index < 0 || index > Count - 1)
            {
               throw new System.IndexOutOfRangeException(
                  string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,index, Count, ResourceStrings.Names));
            }

            // Adds 1 to convert to PowerPoint's 1-based index.
            return ColumnWrapper.CreateWrapper( _wrappedObject[index + 1]);
         }
      }

      /// <summary>
      /// Table column count.
      /// </summary>
      public int Count
      {
         get
         {
            return WrappedObject.Count;
         }
      }

      /// <summary>
      /// Adds a new column at the end.
      /// </summary>
      public void Add()
      {
         // -1 is passed as the position and is used here to mean "append at the end".
         _wrappedObject.Add(-1);
      }

      /// <summary>
      /// Adds a new column before column 'BeforeColumn'. 
      /// </summary>
      /// <param name="BeforeColumn">Column index to add before.</param>
      public  void Add(int BeforeColumn)
      {
         // BeforeColumn is handed to COM unchanged, so it uses PowerPoint's 1-based numbering,
         // unlike the indexer.
         _wrappedObject.Add(BeforeColumn);
      }

      /// <summary>
      /// Adds a number of columns at the end.
      /// </summary>
      /// <param name="columns">Number of columns to add.</param>
      public void AddColumns(int columns)
      {  
         for (int i = 0; i <columns; i++)         
         {
            _wrappedObject.Add(-1);
         }
      }

      /// <summary>
      /// Adds a number of columns before the column given by index.
      /// </summary>
      /// <param name="beforeColumn">index column index to add before</param>
      /// <param name="columns">Number of new columns to add.</param>
      public void AddColumns(int beforeColumn, int columns)
      {      
         for (int i = 0; i < columns; i++)         
         {
            // Inserting at the same position each time pushes earlier inserts right, so the new
            // columns end up together before the original column.
            _wrappedObject.Add(beforeColumn);
         }
      }

      /// <summary>
      /// Deletes a number of columns starting from column given by 'start' index.
      /// </summary>
      /// <param name="start">Index of first column to delete.</param>
      /// <param name="columns">Number of columns to delete.</param>
      public void DeleteColumns(int start,int columns)
      {
        // start is a raw 1-based COM index. Deleting shifts later columns left, so the same index
        // is deleted repeatedly; for example start 2 with 3 columns removes original columns 2, 3
        // and 4.
        for (int i = 0; i < columns; i++)
        {
           using (ColumnWrapper column = ColumnWrapper.CreateWrapper(_wrappedObject[start])) // return the same start repetitive because we have deleted the first column
           {
              column.Delete();
           }
        }
      }

      /// <summary>
      /// This function will cut and paste the text in the column 'source' to the 'dest'
      /// column, and then empties the cells in column 'source' but keeps the cells exist.
      /// </summary>
      /// <param name="dest">Index of column to cut contents to.</param>
      /// <param name="source">Index of column to cut contents from.</param>
      public void CutColumnTo(int dest , int source)
      {
         using(ColumnWrapper destination = ColumnWrapper.CreateWrapper(_wrappedObject[dest]))
         using(ColumnWrapper start = ColumnWrapper.CreateWrapper(_wrappedObject[source]))
         using (CellRangeWrapper cells = destination.Cells)
         {
            // Iterates over the destination's cell count, so the source column must have at least
            // as many cells.
            for (int i = 0; i < cells.Count; i++)
            {
               using (CellWrapper cellDest = destination.Cells[i])
               using (ShapeWrapper shapeDest = cellDest.Shape)
               using (TextFrameWrapper textFrameDest = shapeDest.TextFrame)
               using (TextRangeWrapper textRangeDest = textFrameDest.TextRange)

               using (CellWrapper cellStart = start.Cells[i])
               using (ShapeWrapper shapeStart = cellStart.Shape)
               using (TextFrameWrapper textFrameStart = shapeStart.TextFrame)
               using (TextRangeWrapper textRangeStart = textFrameStart.TextRange)
               {
                  // The source text is copied before being cleared; reversing these two lines
                  // would lose the text.
                  textRangeDest.Text = textRangeStart.Text;
                  textRangeStart.Text = "";
               }
            }
         }
      }
   }
}
