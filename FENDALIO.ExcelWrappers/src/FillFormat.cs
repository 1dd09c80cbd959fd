/*
 * Wraps an Excel interop FillFormat behind the IFill interface, taking instances from a wrapper
 * pool when one is available. The color properties read and write RGB values through ColorFormat
 * wrappers that are created and disposed on each access. The enum properties cast directly between
 * the interop and wrapper enums.
 */
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
  public class FillFormat : ComWrapper<Microsoft.Office.Interop.Excel.FillFormat>, FENDALIO.OfficeWrappers.IFill
  {
    public static FillFormat CreateWrapper(Microsoft.Office.Interop.Excel.FillFormat wrappedObject)
    {
      // A pooled instance is reinitialised with the new COM object. A new wrapper is made only
      // when the pool returns none.
      FillFormat wrapper = WrapperPoolsManager.GetWrapper(typeof(FillFormat)) as FillFormat;
      if (wrapper != null)
        wrapper.Initialize(wrappedObject);
      else
        wrapper = new FillFormat(wrappedObject);
      return wrapper;
    }

    private FillFormat(Microsoft.Office.Interop.Excel.FillFormat wrappedObject)
      : base(wrappedObject)
    { }

    #region IFill Members

    /// <summary>
    /// Returns a new ColorFormat wrapper that the caller owns and must dispose. ColorInt, by
    /// contrast, disposes its own wrapper.
    /// </summary>
    public ColorFormat ForeColor
    {
      get { return ColorFormat.CreateWrapper(WrappedObject.ForeColor); }
    }

    public int ColorInt
    {
      get
      {
        using ( ColorFormat color = ColorFormat.CreateWrapper(WrappedObject.ForeColor) )
          return color.RGB;
      }
      set
      {
        using ( ColorFormat color = FENDALIO.ExcelWrappers.ColorFormat.CreateWrapper(WrappedObject.ForeColor) )
          color.RGB = value;
      }
    }

    public int BackColorInt
    {
      get
      {
        using ( ColorFormat color = ColorFormat.CreateWrapper(WrappedObject.BackColor) )
          return color.RGB;
      }
      set
      {
        using ( ColorFormat color = ColorFormat.CreateWrapper(WrappedObject.BackColor) )
          color.RGB = value;
      }
    }



    public float Transparency
    {
      get { return WrappedObject.Transparency; }
      set { WrappedObject.Transparency = value; }
    }

    public FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState Visible
    {
      get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.Visible; }
      // The casts rely on TriState sharing MsoTriState's numbers.
      set { WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value; }
    }

    public void Solid()
    {
      WrappedObject.Solid();
    }

    public FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoFillType Type
    {
      get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.MsoFillType)WrappedObject.Type; }
    }

    public Microsoft.Office.Core.MsoPatternType Pattern
    {
      get { return (Microsoft.Office.Core.MsoPatternType)WrappedObject.Pattern; }
    }

    public void Patterned(Microsoft.Office.Core.MsoPatternType pattern)
    {
      WrappedObject.Patterned(pattern);
    }

    #endregion
  }
}
