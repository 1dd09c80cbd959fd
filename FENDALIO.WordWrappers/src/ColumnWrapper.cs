/*
 * Wraps one Word table column and forwards selection, deletion, width changes and cell access to
 * the COM object. Instances are obtained through the pooled CreateWrapper factory.
 */
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using static FENDALIO.WordWrappers.WordEnums;

namespace FENDALIO.WordWrappers
{
  public class ColumnWrapper : FENDALIO.ComWrappers.ComWrapper<Word.Column>
  {
    public static ColumnWrapper CreateWrapper(Column wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(ColumnWrapper)) as ColumnWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new ColumnWrapper(wrappedObject);
    }

    private ColumnWrapper(Column wrappedObject)
      : base(wrappedObject)
    { }

    public void Select()
    {
      WrappedObject.Select();
    }

    public void Delete()
    {
      WrappedObject.Delete();
    }

    /// <summary>
    /// Hands out the raw interop column, which ColumnsWrapper.Add needs as its insertion point.
    /// </summary>
    public Column GetUnsafeColumn()
    {
      return WrappedObject;
    }

    public CellsWrapper Cells
    {
      get
      {
        // Each read builds a new CellsWrapper rather than reusing one.
        return CellsWrapper.CreateWrapper(WrappedObject.Cells);
      }
    }

    public void SetWidth(float columnWidth, WordRulerStyle rulerStyle)
    {
      // Converted by numeric value, so WordRulerStyle members must keep the same numbers as
      // WdRulerStyle.
      WrappedObject.SetWidth(columnWidth, (Microsoft.Office.Interop.Word.WdRulerStyle)rulerStyle);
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
  }
}
