/*
 * Wraps a Word table's column collection and provides zero-based indexing, counting, inserting a
 * column before another, deleting a run of columns, the preferred-width type, and enumeration
 * through ComWrapperEnumerator. Each ColumnWrapper it returns is made by
 * ColumnWrapper.CreateWrapper. ColumnWrapper.GetUnsafeColumn supplies the raw column that Add
 * passes to Word.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using System.Collections;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using static FENDALIO.WordWrappers.WordEnums;

namespace FENDALIO.WordWrappers
{
  public class ColumnsWrapper : FENDALIO.ComWrappers.ComWrapper<Word.Columns>, IEnumerable<ColumnWrapper>, IEnumerableComWrapper<ColumnWrapper>
  {
    public static ColumnsWrapper CreateWrapper(Columns wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(ColumnsWrapper)) as ColumnsWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new ColumnsWrapper(wrappedObject);
    }

    private ColumnsWrapper(Columns wrappedObject)
      : base(wrappedObject)
    { }

    public ColumnWrapper this[int index]
    {
      get
      {
        if (index < 0 || index > Count - 1)
        {
          throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Names));
        }

        // Word numbers columns from 1, so position 0 reads WrappedObject[1].
        return ColumnWrapper.CreateWrapper(WrappedObject[index + 1]);
      }
    }

    public int Count
    {
      get { return WrappedObject.Count; }
    }

    public ColumnWrapper Add(ColumnWrapper beforeColumn)
    {
      // beforeColumn must be non-null, since its raw column is read directly.
      return ColumnWrapper.CreateWrapper(WrappedObject.Add(beforeColumn.GetUnsafeColumn()));
    }

    public void DeleteColumns(int start, int columns)
    {
      // WrappedObject[start] is read on every pass, without a +1 shift and without the loop
      // counter. After each delete the following column moves into that position, so start 2 with
      // columns 3 removes the columns that stood at Word positions 2, 3 and 4. Each temporary
      // wrapper is disposed by its using block.
      for (int index = 0; index < columns; ++index)
      {
        using (ColumnWrapper column = ColumnWrapper.CreateWrapper(WrappedObject[start]))
        {
          column.Delete();
        }
      }
    }

    public WordPreferredWidthType PreferredWidthType
    {
      get
      {
        // Both directions cast by numeric value between WordPreferredWidthType and
        // WdPreferredWidthType.
        return (WordEnums.WordPreferredWidthType)WrappedObject.PreferredWidthType;
      }
      set
      {
        WrappedObject.PreferredWidthType = (Microsoft.Office.Interop.Word.WdPreferredWidthType)value;
      }
    }

    public IEnumerator<ColumnWrapper> GetEnumerator()
    {
      return new ComWrapperEnumerator<ColumnWrapper>(this);
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
