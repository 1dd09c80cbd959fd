/*
 * Wraps Word's table Cells collection with zero-based indexed access, enumeration, merging and
 * splitting. The indexer checks the index against Count before Word sees it, and enumeration goes
 * through ComWrapperEnumerator over this collection.
 */
namespace FENDALIO.WordWrappers
{
   using System;
   using System.Collections;
   using System.Collections.Generic;

   using FENDALIO.ComWrappers;
   using MITEZA.Localization;

   using Word = Microsoft.Office.Interop.Word;

   public class CellsWrapper : ComWrapper<Word.Cells>, IEnumerable<CellWrapper>, IEnumerableComWrapper<CellWrapper>
   {
      #region Factory Method

      public static CellsWrapper CreateWrapper(Word.Cells wrappedObject)
      {
         CellsWrapper result = WrapperPoolsManager.GetWrapper(typeof(CellsWrapper)) as CellsWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new CellsWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      #region Private constructors

      private CellsWrapper(Word.Cells wrappedObject)
         : base(wrappedObject)
      {
      }

      #endregion

      #region Public Properties

      public CellWrapper this[int index]
      {
         get
         {
            // Valid indexes run from 0 to Count - 1. With 3 cells, index 2 is accepted and index 3
            // throws; with no cells, every index throws. Count is read from Word again to build
            // the message.
            if (index < 0 || index > (Count - 1))
            {
               throw new IndexOutOfRangeException(string.Format(
                  ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Names));
            }

            // Even though this is a list of 0-based indices, apparently, Word still requires 1-based indices.
            return CellWrapper.CreateWrapper(WrappedObject[index + 1]);
         }
      }

      public int Count
      {
         get
         {
            return WrappedObject.Count;
         }
      }
      #endregion Public Properties

      #region IEnumerable<CellWrapper> Members

      public IEnumerator<CellWrapper> GetEnumerator()
      {
         return new ComWrapperEnumerator<CellWrapper>(this);
      }

      #endregion

      #region IEnumerable Members

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion

      #region Public Methods

      public void Merge()
      {
         // Word merges the cells of this collection into a single cell.
         WrappedObject.Merge();
      }

      public void Split(int numRows, int numColumns, bool mergeBeforeSplit)
      {
         // Word's Split takes its arguments by reference as object, so each value is first boxed
         // into a local.
         object numRows1 = numRows;
         object numColumns1 = numColumns;
         object mergeBeforeSplit1 = mergeBeforeSplit;

         WrappedObject.Split(ref numRows1, ref numColumns1, ref mergeBeforeSplit1);
      }

      #endregion Public Methods
   }
}
