/*
 * Wraps Word chart axes and their titles behind the IAxis and IAxisTitle interfaces so callers
 * never touch the interop objects directly. Both wrappers come from pooled factories that rebind a
 * reused instance or allocate a new one. Getters forward to the COM object, and enum members
 * convert by plain numeric casts between wrapper and interop enums. Many setters read the current
 * value first and write only on a difference. Child objects such as the title, tick labels and
 * hosting application are handed out as freshly created wrappers that the caller is expected to
 * dispose.
 */
namespace FENDALIO.WordWrappers
{
   using System;
   using System.Linq;

   using FENDALIO.ComWrappers;
   using FENDALIO.OfficeWrappers;
   using FENDALIO.SystemConfiguration;
   using MITEZA.Localization;

   using Office = Microsoft.Office.Core;
   using Word = Microsoft.Office.Interop.Word;
   using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

   /// <summary>
   /// Wraps a chart axis title. Setters write only when the value changes, which avoids needless
   /// COM writes.
   /// </summary>
   public class AxisTitleWrapper : ComWrapper<Word.AxisTitle>, IAxisTitle
   {
      #region Factory Method

      /// <summary>
      /// Pooled instances are rebound through Initialize, so a caller must not keep using a wrapper
      /// after disposing it, because the same instance may then be serving another axis title.
      /// </summary>
      public static AxisTitleWrapper CreateWrapper(Word.AxisTitle wrappedObject)
      {
         AxisTitleWrapper result = WrapperPoolsManager.GetWrapper(typeof(AxisTitleWrapper)) as AxisTitleWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new AxisTitleWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      private AxisTitleWrapper(Word.AxisTitle obj)
         : base(obj)
      {
      }

      #region Workmate Properties

      /// <summary>
      /// Gets the hosting application object for the specified Application object.
      /// </summary>
      public ApplicationWrapper Application
      {
         get
         {
            // Each access creates a new application wrapper, so callers should dispose the result,
            // as Width2010 does with its using block.
            return ApplicationWrapper.CreateWrapper((Word.Application)WrappedObject.Application);
         }
      }

      public string Text
      {
         get
         {
            return WrappedObject.Text;
         }
         set
         {
            // Comparing against the Text getter costs one COM read before any write. String
            // inequality compares by value, so assigning identical text, or null when the current
            // text is null, sends nothing to COM.
            if (value != Text)
            {
               WrappedObject.Text = value;
            }
         }
      }

      public double Left
      {
         get
         {
            return WrappedObject.Left;
         }
         set
         {
            // The comparison is exact double equality, so values that differ only by rounding
            // still cause a write. A NaN value never compares equal and is always written.
            if (value != Left)
            {
               WrappedObject.Left = value;
            }
         }
      }

      /// <summary>
      /// Width is read only when the application reports Office14 or later, and earlier versions
      /// throw. Each call creates and disposes an application wrapper.
      /// </summary>
      public double Width2010
      {
         get
         {
            using (ApplicationWrapper excelWrapper = Application)
            {
               // The version check happens on every read, because MsoVersion parses the
               // application's version string on each access.
               if (excelWrapper.MsoVersion >= MsoVersion.Office2010)
               {
                  return WrappedObject.Width;
               }
               else
               {
                  // The using block disposes the application wrapper before this exception reaches
                  // the caller. The exception is a plain System.Exception, so callers cannot catch
                  // it by a more specific type.
                  throw new Exception(ResourceStrings.Word_WidthPropertyDoesNotExist);
               }
            }
         }
      }

      public OfficeWrapperEnums.XlChartElementPosition Position
      {
         get
         {
            // Converts directly between the wrapper and Office enums, so both must keep the same
            // numeric values.
            return (OfficeWrapperEnums.XlChartElementPosition)WrappedObject.Position;
         }
         set
         {
            // The comparison happens on wrapper enum values after casting the current COM value,
            // so it relies on the numeric mapping described above.
            if (value != Position)
            {
               WrappedObject.Position = (Office.XlChartElementPosition)value;
            }
         }
      }

      #endregion Added Properties
   }

   /// <summary>
   /// Wraps a chart axis. Most setters skip the COM write when the value is unchanged, at the cost
   /// of one extra read.
   /// </summary>
   public class AxisWrapper : ComWrapper<Word.Axis>, IAxis
   {
      #region Factory Method

      /// <summary>
      /// Same pooled factory pattern as the title wrapper: a pooled instance is rebound to the new
      /// axis, and otherwise a new wrapper is constructed.
      /// </summary>
      public static AxisWrapper CreateWrapper(Word.Axis wrappedObject)
      {
         AxisWrapper result = WrapperPoolsManager.GetWrapper(typeof(AxisWrapper)) as AxisWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new AxisWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      private AxisWrapper(Word.Axis wrappedObject)
         : base(wrappedObject)
      {
      }

      #region Workmate methods

      public Office.XlTimeUnit BaseUnit
      {
         get
         {
            return WrappedObject.BaseUnit;
         }
         set
         {
            // Unlike most setters in this class, BaseUnit and BaseUnitIsAuto write
            // unconditionally, so every assignment reaches COM even if the value is unchanged.
            WrappedObject.BaseUnit = value;
         }
      }

      public bool BaseUnitIsAuto
      {
         get
         {
            return WrappedObject.BaseUnitIsAuto;
         }
         set
         {
            WrappedObject.BaseUnitIsAuto = value;
         }
      }

      public bool HasTitle
      {
         get
         {
            return WrappedObject.HasTitle;
         }
         set
         {
            // Reads the COM property directly rather than through the getter; the effect is the
            // same single read before a conditional write.
            if (WrappedObject.HasTitle != value)
            {
               WrappedObject.HasTitle = value;
            }
         }
      }

      public bool MaximumScaleIsAuto
      {
         get
         {
            return WrappedObject.MaximumScaleIsAuto;
         }
         set
         {
            if (value != MaximumScaleIsAuto)
            {
               WrappedObject.MaximumScaleIsAuto = value;
            }
         }
      }

      public bool MinimumScaleIsAuto
      {
         get
         {
            return WrappedObject.MinimumScaleIsAuto;
         }
         set
         {
            if (value != MinimumScaleIsAuto)
            {
               WrappedObject.MinimumScaleIsAuto = value;
            }
         }
      }

      public IAxisTitle AxisTitle
      {
         get
         {
            // Checks HasTitle first so that callers receive an InvalidOperationException rather
            // than a COM error.
            if (!WrappedObject.HasTitle)
            {
               throw new InvalidOperationException(ResourceStrings.Word_AxisHasNoTitle);
            }
            else
            {
               // Each call returns a new wrapper around the axis title, so repeated reads yield
               // separate wrappers that each need disposing.
               return AxisTitleWrapper.CreateWrapper(WrappedObject.AxisTitle);
            }
         }
      }

      public string[] CategoryNames
      {
         get
         {
            // The COM property comes back as an object holding an array. Enumerating it through
            // System.Array visits every element regardless of its lower bound. A non-string
            // element makes Cast throw InvalidCastException when ToArray runs.
            return ((Array)WrappedObject.CategoryNames).Cast<string>().ToArray();
         }
      }

      public double MaximumScale
      {
         get
         {
            return WrappedObject.MaximumScale;
         }
         set
         {
            // Exact double comparison again: for example, setting 100.0 when the axis already
            // reports 100.0 skips the write, while 100.0000001 triggers it.
            if (value != MaximumScale)
            {
               WrappedObject.MaximumScale = value;
            }
         }
      }

      public double MinimumScale
      {
         get
         {
            return WrappedObject.MinimumScale;
         }
         set
         {
            if (value != MinimumScale)
            {
               WrappedObject.MinimumScale = value;
            }
         }
      }

      /// <summary>
      /// Deletes the specified object.
      /// </summary>
      public void Delete()
      {
         // After Delete the wrapper still refers to the removed axis, so further member calls on
         // it go to a deleted COM object.
         WrappedObject.Delete();
      }

      /// <summary>
      /// XlCategoryType and CategoryType both map onto the same CategoryType property through
      /// different wrapper enums. Only this one compares before writing.
      /// </summary>
      public OfficeWrapperEnums.ExcelCategoryType XlCategoryType
      {
         get
         {
            return (OfficeWrapperEnums.ExcelCategoryType)WrappedObject.CategoryType;
         }
         set
         {
            if (value != XlCategoryType)
            {
               // The wrapper enum value is cast straight to WdCategoryType, so its numbers must
               // match the interop enum for the right category type to be stored.
               WrappedObject.CategoryType = (Word.WdCategoryType)value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the XlDisplayUnit.
      /// </summary>
      public OfficeWrapperEnums.ExcelDisplayUnit XlDisplayUnit
      {
         get
         {
            return (OfficeWrapperEnums.ExcelDisplayUnit)WrappedObject.DisplayUnit;
         }
         set
         {
            if (value != XlDisplayUnit)
            {
               // Same conditional pattern as XlCategoryType; the ExcelDisplayUnit values are cast
               // straight to WdDisplayUnit.
               WrappedObject.DisplayUnit = (Word.WdDisplayUnit)value;
            }
         }
      }

      /// <summary>
      /// Gets or sets the DisplayUnitCustom.
      /// </summary>
      public double DisplayUnitCustom
      {
         get
         {
            return WrappedObject.DisplayUnitCustom;
         }
         set
         {
            // Written without comparing first, so every assignment reaches COM.
            WrappedObject.DisplayUnitCustom = value;
         }
      }

      public WordEnums.ExcelCategoryType CategoryType
      {
         get
         {
            return (WordEnums.ExcelCategoryType)WrappedObject.CategoryType;
         }
         set
         {
            // Unlike XlCategoryType, this setter writes without reading first, yet it changes the
            // same underlying CategoryType property.
            WrappedObject.CategoryType = (Word.WdCategoryType)value;
         }
      }

      /// <summary>
      /// Gets the TickLabels.
      /// </summary>
      public ITickLabels TickLabels
      {
         get
         {
            // A new tick labels wrapper is created per access, so callers should dispose each one
            // they obtain.
            return TickLabelsWrapper.CreateWrapper(WrappedObject.TickLabels);
         }
      }

      /// <summary>
      /// XlTickLabelPosition and TickLabelPosition both write the same TickLabelPosition property,
      /// so their enum values must line up.
      /// </summary>
      public OfficeWrapperEnums.ExcelTickLabelPosition XlTickLabelPosition
      {
         get
         {
            return (OfficeWrapperEnums.ExcelTickLabelPosition)WrappedObject.TickLabelPosition;
         }
         set
         {
            if (value != XlTickLabelPosition)
            {
               // Reading XlTickLabelPosition casts the current COM value into the wrapper enum, so
               // the skip check compares wrapper enum numbers rather than interop values.
               WrappedObject.TickLabelPosition = (Word.WdTickLabelPosition)value;
            }
         }
      }

      public WordEnums.ExcelTickLabelPosition TickLabelPosition
      {
         get
         {
            return (WordEnums.ExcelTickLabelPosition)WrappedObject.TickLabelPosition;
         }
         set
         {
            if (value != TickLabelPosition)
            {
               // Writes the same COM property as XlTickLabelPosition, so setting either one
               // changes what the other reports.
               WrappedObject.TickLabelPosition = (Word.WdTickLabelPosition)value;
            }
         }
      }



      public bool TickLabelSpacingIsAuto
      {
         get
         {
            return WrappedObject.TickLabelSpacingIsAuto;
         }
         set
         {
            if (value != TickLabelSpacingIsAuto)
            {
               // The remaining boolean setters in this group follow one pattern: read through the
               // getter, then write only when the new value differs.
               WrappedObject.TickLabelSpacingIsAuto = value;
            }
         }
      }

      public bool HasMajorGridlines
      {
         get
         {
            return WrappedObject.HasMajorGridlines;
         }
         set
         {
            if (value != HasMajorGridlines)
            {
               WrappedObject.HasMajorGridlines = value;
            }
         }
      }

      public bool HasMinorGridlines
      {
         get
         {
            return WrappedObject.HasMinorGridlines;
         }
         set
         {
            if (value != HasMinorGridlines)
            {
               WrappedObject.HasMinorGridlines = value;
            }
         }
      }

      public double MajorUnit
      {
         get
         {
            return WrappedObject.MajorUnit;
         }
         set
         {
            if (value != MajorUnit)
            {
               // A value equal to the current MajorUnit under exact double comparison is not
               // written.
               WrappedObject.MajorUnit = value;
            }
         }
      }

      public bool MajorUnitIsAuto
      {
         get
         {
            return WrappedObject.MajorUnitIsAuto;
         }
         set
         {
            if (value != MajorUnitIsAuto)
            {
               WrappedObject.MajorUnitIsAuto = value;
            }
         }
      }

      public bool HasDisplayUnitLabel
      {
         get
         {
            return WrappedObject.HasDisplayUnitLabel;
         }
         set
         {
            if (value != HasDisplayUnitLabel)
            {
               WrappedObject.HasDisplayUnitLabel = value;
            }
         }
      }

      /// <summary>
      /// Maps to CrossesAt, the value where the other axis crosses. Crosses controls whether this
      /// value applies.
      /// </summary>
      public double AxisCrossing
      {
         get
         {
            return WrappedObject.CrossesAt;
         }
         set
         {
            // Written unconditionally, with no check against Crosses; whether the stored value
            // takes effect depends on the Crosses setting.
            WrappedObject.CrossesAt = value;
         }
      }

      public OfficeWrapperEnums.XlAxisCrosses AxisCrosses
      {
         get
         {
            return (OfficeWrapperEnums.XlAxisCrosses)WrappedObject.Crosses;
         }
         set
         {
            // The wrapper XlAxisCrosses value is cast straight to WdAxisCrosses, so both enums
            // must share numeric values.
            WrappedObject.Crosses = (Word.WdAxisCrosses)value;
         }
      }

      public bool AxisBetweenCategories
      {
         get
         {
            return WrappedObject.AxisBetweenCategories;
         }
         set
         {
            // AxisBetweenCategories and ReversePlotOrder forward every assignment without a
            // comparison.
            WrappedObject.AxisBetweenCategories = value;
         }
      }

      public bool ReversePlotOrder
      {
         get
         {
            return WrappedObject.ReversePlotOrder;
         }
         set
         {
            WrappedObject.ReversePlotOrder = value;
         }
      }

      #endregion Added methods
   }
}
