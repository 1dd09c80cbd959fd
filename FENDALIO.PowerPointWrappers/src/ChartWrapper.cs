using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;
using FENDALIO.ExcelWrappers;
using FENDALIO.Logging;
using System.Text;

using EnumsWrapper = FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using Chart = Microsoft.Office.Interop.PowerPoint.Chart;

namespace FENDALIO.PowerPointWrappers
{
   /// <summary>
   /// Wraps a PowerPoint chart. Instances come from the wrapper pool, so callers dispose them when
   /// done instead of keeping references.
   /// </summary>
   public class ChartWrapper : ComWrapper<Chart>,IChart
   {
      /// <summary>
      /// A pooled instance is reused when one is free and re-pointed at the new chart; otherwise a
      /// new wrapper is built.
      /// </summary>
      public static ChartWrapper CreateWrapper(Chart wrappedObject)
      {
         ChartWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartWrapper)) as ChartWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new ChartWrapper(wrappedObject);
         }
         return wrapper;
      }

      private ChartWrapper(Chart wrappedObject)
         : base(wrappedObject)
      {}

      #region Properties

      public ChartDataWrapper ChartData
      {
         get
         {
            // Each read returns a new wrapper that the caller must dispose.
            return ChartDataWrapper.CreateWrapper(_wrappedObject.ChartData);
         }
      }

      /// <summary>
      /// Sets the Chart title.
      /// </summary>
      /// <param name="title"></param>
      public void SetChartTitle(string title)
      {
         TitleText = title;
      }

      /// <summary>
      /// Sets the Chart type.
      /// </summary>
      /// <param name="type"></param>
      public void SetChartType(Microsoft.Office.Interop.Excel.XlChartType type)
      {
         // The Excel and Office chart type enums are cast by numeric value, so this relies on both
         // sharing the same numbering.
         ChartType = (Microsoft.Office.Core.XlChartType)type;
      }
   

      public void SetElement(MsoChartElementType type)
      {
         _wrappedObject.SetElement(type);
      }

      public void Refresh()
      {
         _wrappedObject.Refresh();
      }

      #endregion

      #region IChart Members

      /// <summary>
      /// Returns null when the chart has no title, so callers must check before using the result.
      /// </summary>
      public IChartTitle ChartTitle
      {
         get
         {
            // The title must be hidden during some PPT operations (e.g. adding new series),
            // otherwise PPT will crash
            if (!_wrappedObject.HasTitle)
            {
               return null;
            }

            return ChartTitleWrapper.CreateWrapper(_wrappedObject.ChartTitle);
         }
      }

      public IChartArea ChartArea
      {
         get
         {
            return ChartAreaWrapper.CreateWrapper(_wrappedObject.ChartArea);
         }
      }

      public IPlotArea PlotArea
      {
         get
         {
            return PlotAreaWrapper.CreateWrapper(_wrappedObject.PlotArea);
         }
      }

      public bool HasTitle
      {
         get
         {
            return _wrappedObject.HasTitle;
         }
         set
         {
            _wrappedObject.HasTitle = value;
         }
      }

      public string TitleText
      {
         get
         {
            // The title wrapper is disposed here, so only the caption string leaves this getter.
            using (IChartTitle chartTitle =ChartTitle)
            {
               return (null == chartTitle) ? null : chartTitle.Caption;
            }
         }
         set
         {
            // A null or empty title removes the title entirely rather than leaving an empty
            // caption.
            if (null == value || value == string.Empty)
            {
               _wrappedObject.HasTitle = false;
            }
            else
            {
               // HasTitle must be turned on first; otherwise ChartTitle returns null and setting
               // the caption would throw.
               _wrappedObject.HasTitle = true;
               using (IChartTitle chartTitle = ChartTitle)
               {
                  chartTitle.Caption = value;
               }
            }
         }
      }

      public string Name
      {
         get
         {
            return _wrappedObject.Name;
         }
         set
         {
            _wrappedObject.Name = value;
         }
      }

      public Workbook DataWorkBook 
      {
         get 
         {
            // The ChartData wrapper is disposed on return, but the workbook reference itself is
            // handed back to the caller.
            using (ChartDataWrapper chartData = ChartData)
            {
               return chartData.Workbook;
            }
         }
      }

      public ExcelChartType XlChartType
      {
         get
         {
            return (ExcelChartType)_wrappedObject.ChartType;
         }

         set
         {
            _wrappedObject.ChartType = (Microsoft.Office.Core.XlChartType)value;
         }
      }

      public void SetSourceData(string address)
      {
         _wrappedObject.SetSourceData(address);
      }

      public void SetSourceData(Range chartRange)
      {
         // Passes the range address without the external workbook prefix (second argument false),
         // so the chart gets a sheet-local address.
         SetSourceData(chartRange.Address.ToString(null, false));
      }

      public ApplicationWrapper Application
      {
         get
         {
            return ApplicationWrapper.CreateWrapper(_wrappedObject.Application);
         }
      }

      public IOfficeApplication OfficeApplication
      {
         get
         {
            return Application;
         }
      }

      public string AlternativeText
      {
         get
         {
            return _wrappedObject.AlternativeText;
         }
         set
         {
            _wrappedObject.AlternativeText = value;
         }
      }

      public Microsoft.Office.Core.XlChartType ChartType
      {
         get
         {
            return _wrappedObject.ChartType;
         }
         set
         {
            _wrappedObject.ChartType = value;
         }
      }

      public IAxis Axes(ExcelAxisType xlAxisType, ExcelAxisGroup xlAxisGroup)
      {
         // Returns a wrapper around null if the axis object is not a PowerPoint Axis.
         return AxisWrapper.CreateWrapper(_wrappedObject.Axes((Microsoft.Office.Core.XlAxisType)xlAxisType, (Microsoft.Office.Core.XlAxisGroup)xlAxisGroup) as Microsoft.Office.Interop.PowerPoint.Axis);
      }

      public bool HasAxis(ExcelAxisType xlAxisType, ExcelAxisGroup xlAxisGroup)
      {
         return Convert.ToBoolean(_wrappedObject.get_HasAxis((Microsoft.Office.Core.XlAxisType)xlAxisType, (Microsoft.Office.Core.XlAxisGroup)xlAxisGroup));
      }

      public ILegend Legend
      {
         get
         {
            return LegendWrapper.CreateWrapper(_wrappedObject.Legend);
         }
      }

      public bool HasLegend
      {
         get
         {
            return _wrappedObject.HasLegend;
         }
         set
         {
            _wrappedObject.HasLegend = value;
         }
      }

      public void SaveChartTemplate(string templateName)
      {
         _wrappedObject.SaveChartTemplate(templateName);
      }

      public void ApplyChartTemplate(string templateName)
      {
         _wrappedObject.ApplyChartTemplate(templateName);
      }

      public ISeriesCollection SeriesCollection
      {
         get
         {
            return SeriesCollectionWrapper.CreateWrapper(_wrappedObject.SeriesCollection());
         }
      }

      public ExcelRowCol PlotBy
      {
         get
         {
            return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelRowCol)_wrappedObject.PlotBy;
         }

         set
         {
            // A COM failure here is logged and swallowed, so the setter can silently leave PlotBy
            // unchanged.
            try
            {
               _wrappedObject.PlotBy = (Microsoft.Office.Core.XlRowCol)value;
            }
            catch (System.Runtime.InteropServices.COMException exp)
            {
               // NOTE: An exception gets thrown (depending on the atribute of PlotVisibleOnly property)
               // if the ChartData is not activated and we try to set PlotBy property
               // In this case the corresponding values will be set automatically in the function ActivateChartDataFile
               Logger.Default.Error("PltoBy setting exception (possibly ChartData is not activated)" + exp);
            }
         }
      }

      public ExcelCategoryType XAxisCategoryType
      {
         get
         {
            // Only the primary category axis is read and written.
            using (AxisWrapper axis = (AxisWrapper)Axes(ExcelAxisType.xlCategory, ExcelAxisGroup.xlPrimary))
            {
               return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelCategoryType)axis.CategoryType;
            }
         }
         set
         {
            using (AxisWrapper axis = (AxisWrapper)Axes(ExcelAxisType.xlCategory, ExcelAxisGroup.xlPrimary))
            {
               axis.CategoryType = (EnumsWrapper.ExcelCategoryType)value;
            }
         }
      }

      public ChartGroupsWrapper ChartGroups
      {
         get { return ChartGroupsWrapper.CreateWrapper(_wrappedObject.ChartGroups()); }
      }

      /// <summary>
      /// Try to get color of up/down bars. Returns false if chart has no bars.
      /// </summary>
      /// <param name="upColor"></param>
      /// <param name="downColor"></param>
      /// <returns></returns>
      public bool TryGetUpDownBarsColor(out int upColor, out int downColor)
      {
         // In mfile, the Excel line chart has the both "Line" and "Hi-Low Lines" chart groups, and these 
         // chart groups combine to represent a single Excel chart. However, since native charts are split into 
         // two different generic charts, there will be one generic chart that contains the "Line" group, and one that 
         // contains the "Hi-Low Lines" groups.  So we must search through the available chart groups until 
         // If have HasUpDownBars property, then GetUpDownBarsColor should work.
         using (ChartGroupsWrapper chartGroups = ChartGroups)
         {
            // Every chart group is scanned because the bars may sit in any group, not just the
            // first.
            for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; chartGroupIndex++)
            {
               using (ChartGroupWrapper chartGroup = chartGroups[chartGroupIndex])
               {
                  if (chartGroup.HasUpDownBars)
                  {
                     // Ok, get the bars color form the found chart-group.
                     upColor = chartGroup.UpBarsGetFillColor();
                     downColor = chartGroup.DownBarsGetFillColor();
                     return true;
                  }
               }
            }
         }
         // The out parameters must be assigned on every path, so 0 is used when nothing is found.
         upColor = downColor = 0;
         return false;
      }

      /// <summary>
      /// Try to get HiLo lines color.
      /// </summary>
      /// <param name="color"></param>
      /// <returns></returns>
      public bool TryGetHiLoLinesColor(out int color)
      {
         // In mfile, the Excel line chart has the both "Line" and "Hi-Low Lines" chart groups, and these 
         // chart groups combine to represent a single Excel chart. However, since native charts are split into 
         // two different generic charts, there will be one generic chart that contains the "Line" group, and one that 
         // contains the "Hi-Low Lines" groups.  So we must search through the available chart groups until 
         // If has HasHiLoLines property, then GetHiLoLinesColor should work.
         using (ChartGroupsWrapper chartGroups = ChartGroups)
         {
            for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; chartGroupIndex++)
            {
               using (ChartGroupWrapper chartGroup = chartGroups[chartGroupIndex])
               {
                  if (chartGroup.HasHiLoLines)
                  {
                     // Ok, get the bars color form the found chart-group.
                     using (HiLoLinesWrapper hiLoLines = chartGroup.HiLoLines)
                     using (ChartBorderWrapper border = hiLoLines.Border)
                     {
                        color = border.Color;
                        // Stop iteration.
                        return true;
                     }
                  }
               }
            }
         }

         color = 0;
         return false;
      }

      /// <summary>
      /// Formula is e.g.: =Sheet1!$C$4:$C$7
      /// NOTE: If chart doesn't have at least one series, then it should throw an exception.
      /// </summary>
      public string TryGetFormulas(bool isAnyDummySeries)
      {
         try
         {
            StringBuilder formulas = new StringBuilder(4096);
            using (ISeriesCollection seriesCollection = SeriesCollection)
            {
               int numberOfSeries = seriesCollection.Count;

               // if a chart has dummy series, the count needs to be reduced to ignore it
               if (isAnyDummySeries)
               {
                  // Only the last series is dropped, so any dummy series must be the final one.
                  numberOfSeries -= 1;
               }
              // With zero series and a dummy flag, the count becomes -1 and the loop simply does
              // not run.
              for (int index = 0; index < numberOfSeries; ++index)
               {
                  using (ISeries series = seriesCollection.Item(index))
                  {
                     if (series != null)
                     {
                        // The separator is still added for a series with an empty formula, so
                        // positions stay aligned, for example "A||C".
                        if (index != 0)
                           formulas.Append("|");
                        string seriesFormula = series.Formula;
                        if (!string.IsNullOrEmpty(seriesFormula))
                        {
                           formulas.Append(seriesFormula);
                        }
                     }
                  }
               }

            }

            if (formulas.Length > 0)
               return formulas.ToString();

            return ""; // return empty string on failure to get formulas.
         }
         catch (System.Runtime.InteropServices.COMException)
         {
            return "";
         }
      }

      /// <summary>
      /// Before calling this, make sure if chart has up/down bars, otherwise will get exception.
      /// </summary>
      /// <param name="upColor"></param>
      /// <param name="downColor"></param>
      public void SetUpDownBarsColor(int upColor, int downColor)
      {
         using (ChartGroupsWrapper chartGroups = ChartGroups)
         {
            for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; chartGroupIndex++)
            {
               using (ChartGroupWrapper chartGroup = chartGroups[chartGroupIndex])
               {
                  if (chartGroup.HasUpDownBars)
                  {
                     // Ok, Set the bars color form the found chart-group.
                     chartGroup.UpBarsSetFillColor(upColor);
                     chartGroup.DownBarsSetFillColor(downColor);
                     return;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Before calling this, make sure if chart has Hilo lines,
      /// otherwise will get exception.
      /// </summary>
      /// <param name="color"></param>
      public void SetHiLoLinesColor(int color)
      {
         using (ChartGroupsWrapper chartGroups = ChartGroups)
         {
            for (int chartGroupIndex = 0; chartGroupIndex < chartGroups.Count; chartGroupIndex++)
            {
               using (ChartGroupWrapper chartGroup = chartGroups[chartGroupIndex])
               {
                  if (chartGroup.HasHiLoLines)
                  {
                     // Ok, set the bars color form the found chart-group.
                     using (HiLoLinesWrapper hiLoLines = chartGroup.HiLoLines)
                     using (ChartBorderWrapper border = hiLoLines.Border)
                     {
                        border.Color = color;
                        break;
                     }
                  }
               }
            }
         }
      }


      // The Pare  shape of Shape object
      public ShapeWrapper ParentShape
      {
         // The parent is cast with "as", so a parent that is not a Shape produces a wrapper around
         // null.
         get { return ShapeWrapper.CreateWrapper(_wrappedObject.Parent as Microsoft.Office.Interop.PowerPoint.Shape);}
      }

      #region PlotVisibleOnly flags(hidden rows/cols)

     /// <summary>
     /// Controls whether hidden rows and columns of the data sheet are plotted.
     /// </summary>
     public bool PlotVisibleOnly
      {
         get { return _wrappedObject.PlotVisibleOnly; }
         set { _wrappedObject.PlotVisibleOnly = value; }
      }

      #endregion

      #endregion
    }
}
