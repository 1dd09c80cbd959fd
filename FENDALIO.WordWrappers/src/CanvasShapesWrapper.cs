/*
 * Wraps the shape collection of a Word drawing canvas as an enumerable of FloatingShapeWrapper
 * items with zero-based indexes. The indexer adds one before calling Word, and GetEnumerator hands
 * this collection to ComWrapperEnumerator for iteration.
 */
namespace FENDALIO.WordWrappers
{
   using System.Collections.Generic;

   using FENDALIO.ComWrappers;
   using FENDALIO.PlatformInvoke;

   using Word = Microsoft.Office.Interop.Word;

   public class CanvasShapesWrapper : ComWrapper<Word.CanvasShapes>, IEnumerable<FloatingShapeWrapper>, IEnumerableComWrapper<FloatingShapeWrapper>
   {
      #region Factory Method

      public static CanvasShapesWrapper CreateWrapper(Word.CanvasShapes wrappedObject)
      {
         CanvasShapesWrapper result = WrapperPoolsManager.GetWrapper(typeof(CanvasShapesWrapper)) as CanvasShapesWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new CanvasShapesWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      #region Constructors

      private CanvasShapesWrapper(Word.CanvasShapes wrappedObject)
         : base(wrappedObject)
      {
      }

      #endregion

      #region Public Properties

      public int Count
      {
         get { return WrappedObject.Count; }
      }

      #endregion Public Properties

      #region IEnumerable<FloatingShapeWrapper> Members

      public FloatingShapeWrapper this[int index]
      {
         // Index 0 maps to Word's item 1. No range check is made here, so an out-of-range index
         // reaches Word unchanged.
         get { return FloatingShapeWrapper.CreateWrapper(WrappedObject[index + 1]); }
      }

      public IEnumerator<FloatingShapeWrapper> GetEnumerator()
      {
         // Each call returns a new enumerator over this same wrapper.
         return new ComWrapperEnumerator<FloatingShapeWrapper>(this);
      }

      #endregion

      #region IEnumerable Members

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }
}
