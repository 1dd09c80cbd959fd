/*
 * Wraps a PowerPoint chart data label behind the shared IDataLabel interface, so chart code can
 * read and change a label's text, position, border, font, fill and interior without PowerPoint
 * types. Sub-objects are handed out as new wrappers that the caller disposes. The extra members
 * reach deeper into the label's format: FillTransparency goes through the format's fill, and
 * FontSize walks the format's text frame down to its font, disposing each intermediate object
 * before returning.
 */
using Microsoft.Office.Interop.PowerPoint;

using FENDALIO.ComWrappers;
using FENDALIO.Logging;

using System;

using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.PowerPointWrappers
{
   public class DataLabelWrapper : ComWrapper<DataLabel>, IDataLabel
   {
      #region Creater function.

      public static DataLabelWrapper CreateWrapper(DataLabel wrappedObject)
      {
         DataLabelWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(DataLabelWrapper)) as DataLabelWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new DataLabelWrapper(wrappedObject);
         }
         return wrapper;
      }

      private DataLabelWrapper(DataLabel wrappedObject)
         : base(wrappedObject)
      { }
      #endregion
  
      #region IDataLabel Members

      public String Text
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

      public Boolean AutoText
      {
         get
         {
            return WrappedObject.AutoText;
         }
         set
         {
            WrappedObject.AutoText = value;
         }
      }

      public IBorder Border
      {
         get
         {
            return ChartBorderWrapper.CreateWrapper(WrappedObject.Border);
         }
      }

      public IFont Font
      {
         get
         {
            return ChartFontWrapper.CreateWrapper(WrappedObject.Font);
         }
      }

      /// <summary>
      /// Takes Format.Fill straight from the COM object without first wrapping Format, unlike
      /// FillTransparency below.
      /// </summary>
      public IFill Fill
      {
         get
         {
            return FillFormatWrapper.CreateWrapper(WrappedObject.Format.Fill);
         }
      }

      /// <summary>
      /// Both directions are plain numeric casts, so ExcelDataLabelPosition must keep the same
      /// values as the Office XlDataLabelPosition enum for a position to survive the round trip.
      /// </summary>
      public OfficeWrapperEnums.ExcelDataLabelPosition Position
      {
         get
         {
            return (OfficeWrapperEnums.ExcelDataLabelPosition)WrappedObject.Position;
         }

         set 
         {
            WrappedObject.Position = (Microsoft.Office.Core.XlDataLabelPosition)value;
         }
      }

      public IInterior Interior
      {
         get
         {
            return InteriorWrapper.CreateWrapper(WrappedObject.Interior);
         }
      }
      #endregion

      #region My properties
      public Single FillTransparency
      {
         get
         {
            // Format is wrapped so that it is disposed together with its Fill when the block ends;
            // only the fill's Transparency is read.
            using (ChartFormatWrapper format = ChartFormatWrapper.CreateWrapper(WrappedObject.Format))
            using (FillFormatWrapper fillFormat = format.Fill)
            {
               return fillFormat.Transparency;
            }

         }
         set
         {
            using (ChartFormatWrapper format = ChartFormatWrapper.CreateWrapper(WrappedObject.Format))
            using (FillFormatWrapper fillFormat = format.Fill)
            {
               fillFormat.Transparency = value;
            }

         }

      }

      public Single FontSize
      {
         get
         {
            // The chain runs from Format to TextFrame2, then to its TextRange and that range's
            // Font. The using blocks release them in reverse order after the size has been read.
            using (ChartFormatWrapper format = ChartFormatWrapper.CreateWrapper(WrappedObject.Format))
            using (ITextFrame2 textFrame2 = format.TextFrame2)
            using (TextRange2 textRange = textFrame2.TextRange)
            using (Font2 font = textRange.Font)
            {
               return font.Size;
            }
         }
         set
         {
            using (ChartFormatWrapper format = ChartFormatWrapper.CreateWrapper(WrappedObject.Format))
            using (ITextFrame2 textFrame2 = format.TextFrame2)
            using (TextRange2 textRange = textFrame2.TextRange)
            using (Font2 font = textRange.Font)
            {
               // The size is set on the font of the whole text range, so one size applies to all
               // of the label's text.
               font.Size = value;
            }
         }
      }

      /// <summary>
      /// Left and Top are passed through as doubles in both directions, with no conversion done
      /// here.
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
      #endregion
   }
}
