/*
 * Adapts a Word chart data label to the shared IDataLabel interface. Simple values such as text,
 * position and coordinates pass straight to the COM object, while border, font, fill and interior
 * come back as interface-typed wrappers. FillTransparency and FontSize walk a chain of temporary
 * wrappers: format to fill, or format to TextFrame2, TextRange and Font. Each is released by a
 * using block once the value is read or written.
 */
using Microsoft.Office.Interop.Word;
using Word = Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Excel = Microsoft.Office.Interop.Excel;
using MITEZA.Localization;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
  public class DataLabelWrapper : FENDALIO.ComWrappers.ComWrapper<Word.DataLabel>, FENDALIO.OfficeWrappers.IDataLabel
  {
    public static DataLabelWrapper CreateWrapper(Word.DataLabel wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(DataLabelWrapper)) as DataLabelWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new DataLabelWrapper(wrappedObject);
    }

    private DataLabelWrapper(Word.DataLabel wrappedObject)
      : base(wrappedObject)
    { }

    public string Text
    {
      get
      {
        return WrappedObject.Text;
      }
      set
      {
        WrappedObject.Text = value;
      }
    }

    public bool AutoText
    {
      get
      {
        return this.WrappedObject.AutoText;
      }
      set
      {
        this.WrappedObject.AutoText = value;
      }
    }

    /// <summary>
    /// Border, Font, Fill and Interior return a new wrapper on every read and leave it undisposed,
    /// unlike the temporary wrappers in FillTransparency and FontSize.
    /// </summary>
    public IBorder Border
    {
      get
      {
        return ChartBorderWrapper.CreateWrapper(this.WrappedObject.Border);
      }
    }

    public IFont Font
    {
      get
      {
        return ChartFontWrapper.CreateWrapper(this.WrappedObject.Font);
      }
    }

    public IFill Fill
    {
      get
      {
        return FillFormatWrapper.CreateWrapper(this.WrappedObject.Format.Fill);
      }
    }

    public OfficeWrapperEnums.ExcelDataLabelPosition Position
    {
      get
      {
        // The getter casts the Word value straight to ExcelDataLabelPosition. The setter first
        // casts to WordDataLabelPosition and then to the interop enum. Both directions convert by
        // numeric value, so the three enums must agree on the numbers they share.
        return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelDataLabelPosition)this.WrappedObject.Position;
      }
      set
      {
        this.WrappedObject.Position = (Microsoft.Office.Interop.Word.XlDataLabelPosition)(OfficeWrapperEnums.WordDataLabelPosition)value;
      }
    }

    public IInterior Interior
    {
      get
      {
        return InteriorWrapper.CreateWrapper(this.WrappedObject.Interior);
      }
    }

    public float FillTransparency
    {
      get
      {
        // Each using level disposes its wrapper even when the COM read throws.
        using (var chartFormatWrapper = ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format))
        {
          using (var fillFormatWrapper = chartFormatWrapper.Fill)
          {
            return fillFormatWrapper.Transparency;
          }
        }
      }
      set
      {
        using (var chartFormatWrapper = ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format))
        {
          using (var fillFormatWrapper = chartFormatWrapper.Fill)
          {
            fillFormatWrapper.Transparency = value;
          }
        }
      }
    }

    public float FontSize
    {
      get
      {
        using (var chartFormatWrapper = ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format))
        {
          using (var chartTextFrame2 = chartFormatWrapper.TextFrame2)
          {
            // The size comes from the TextFrame2 text range's font, not from the Font property
            // above.
            using (var chartTextRange2 = chartTextFrame2.TextRange)
            {
              using (var font2 = chartTextRange2.Font)
              {
                return font2.Size;
              }
            }
          }
        }
      }
      set
      {
        using (var chartFormatWrapper = ChartFormatWrapper.CreateWrapper(this.WrappedObject.Format))
        {
          using (var chartTextFrame2 = chartFormatWrapper.TextFrame2)
          {
            using (var chartTextRange2 = chartTextFrame2.TextRange)
            {
              using (var font2 = chartTextRange2.Font)
              {
                font2.Size = value;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Left and Top are the label's position within the chart as Word reports it, in points.
    /// </summary>
    public double Left
    {
      get
      {
        return WrappedObject.Left;
      }
      set
      {
        WrappedObject.Left = value;
      }
    }

    public double Top
    {
      get
      {
        return WrappedObject.Top;
      }
      set
      {
        WrappedObject.Top = value;
      }
    }
  }
}
