// Stand-in for Word's chart object model (Microsoft.Office.Interop.Word): a chart keeps its series,
// axes, chart groups, points and labels as objects that keep the values set on them.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Word
{
    public partial class ChartImpl
    {
        public object Application => App;

        /// <summary>
        /// Type and AxisGroup are read as numbers, and every pair gets an axis of its own. No check
        /// is made that the chart has that axis, whereas Word raises an error for an axis the chart
        /// lacks.
        /// </summary>
        public object Axes(object Type = null, object AxisGroup = null)
        {
            return Child<AxisImpl>("Axis " + System.Convert.ToInt32(Type ?? 1) + " " + System.Convert.ToInt32(AxisGroup ?? 1));
        }

        /// <summary>Whether the chart shows the axis: a pie has none; other charts have the primary category and value axes.</summary>
        public object get_HasAxis(object Index1 = null, object Index2 = null)
        {
            int type = System.Convert.ToInt32(Index1 ?? 1), group = System.Convert.ToInt32(Index2 ?? 1);
            return Get("HasAxis " + type + " " + group, ChartType != Microsoft.Office.Core.XlChartType.xlPie && group == 1 && type != 3);
        }

        /// <summary>
        /// Index is ignored and the whole collection comes back; Word returns the single series
        /// that Index names.
        /// </summary>
        public SeriesCollection SeriesCollection(object Index = null) => (SeriesCollection)Child<SeriesCollectionImpl>(nameof(SeriesCollection));

        /// <summary>
        /// Index is ignored here as well; Word returns one chart group when an index is given.
        /// </summary>
        public object get_ChartGroups(object Index = null) => Child<ChartGroupsImpl>("ChartGroups");

        public void Refresh()
        {
            // The stand-in draws nothing, so there is nothing to redraw.
        }

        public void SetElement(MsoChartElementType Element)
        {
            Set(nameof(SetElement), Element);
        }

        public void SetSourceData(string Source, object PlotBy = null)
        {
            Set(nameof(SetSourceData), Source);
            if (PlotBy != null)
            {
                this.PlotBy = (XlRowCol)System.Convert.ToInt32(PlotBy);
            }
        }

        public void SaveChartTemplate(string FileName)
        {
            // Only the chart type is written, as a number. Word writes a full chart template that
            // keeps the chart's formatting.
            File.WriteAllText(FileName, ((int)ChartType).ToString());
        }

        public void ApplyChartTemplate(string FileName)
        {
            ChartType = (Microsoft.Office.Core.XlChartType)int.Parse(File.ReadAllText(FileName));
        }
    }

    public partial class SeriesCollectionImpl
    {
        private readonly List<SeriesImpl> items = new List<SeriesImpl>();

        public int Count => items.Count;

        public Series this[int Index] => items[Index - 1];

        public Series NewSeries()
        {
            SeriesImpl series = New<SeriesImpl>();
            series.Name = "Series" + (items.Count + 1);
            items.Add(series);
            return series;
        }

        internal void Remove(SeriesImpl series) => items.Remove(series);

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }

    public partial class SeriesImpl
    {
        public object Points(object Index = null)
        {
            return Child<PointImpl>("Point " + System.Convert.ToInt32(Index));
        }

        public object DataLabels(object Index = null)
        {
            if (Index == null || Index == System.Type.Missing)
            {
                return Child<DataLabelsImpl>(nameof(DataLabels));
            }
            return Child<DataLabelImpl>("DataLabel " + System.Convert.ToInt32(Index));
        }

        public void Delete()
        {
            ((SeriesCollectionImpl)Owner).Remove(this);
        }
    }

    public partial class DataLabelsImpl
    {
        public int Count => (((SeriesImpl)Owner).Values as System.Array)?.Length ?? 0;

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
            {
                yield return ((SeriesImpl)Owner).DataLabels(i);
            }
        }
    }

    public partial class LegendImpl
    {
        public object LegendEntries(object Index = null)
        {
            if (Index == null || Index == System.Type.Missing)
            {
                return Child<LegendEntriesImpl>(nameof(LegendEntries));
            }
            return Child<LegendEntryImpl>("LegendEntry " + System.Convert.ToInt32(Index));
        }
    }

    public partial class LegendEntriesImpl
    {
        private ChartImpl Chart => (ChartImpl)((LegendImpl)Owner).Owner;

        public int Count => Chart.SeriesCollection().Count;

        public IEnumerator GetEnumerator()
        {
            for (int i = 1; i <= Count; i++)
            {
                yield return ((LegendImpl)Owner).LegendEntries(i);
            }
        }
    }

    public partial class LegendEntryImpl
    {
        public void Delete()
        {
            Set("Deleted", true);
        }
    }

    public partial class AxisImpl
    {
        public void Delete()
        {
            Set("Deleted", true);
        }
    }

    public partial class PointImpl
    {
        public void Select()
        {
            Set("Selected", true);
        }
    }

    public partial class ChartGroupsImpl
    {
        /// <summary>
        /// Always one group. In Word, a chart that mixes chart types has one group per type.
        /// </summary>
        public int Count => 1;

        public ChartGroup this[int Index]
        {
            get
            {
                if (Index != 1)
                {
                    throw Fail("ChartGroups.Item : Integer out of range.");
                }
                return (ChartGroup)Child<ChartGroupImpl>("ChartGroup");
            }
        }

        public IEnumerator GetEnumerator()
        {
            yield return this[1];
        }
    }

    public partial class ChartFormatImpl
    {
        public TextFrame2 TextFrame2
        {
            get
            {
                TextFrame2 frame = Get<TextFrame2>(nameof(TextFrame2));
                if (frame == null)
                {
                    frame = new Microsoft.Office.Core.StandIn.TextFrame2StandIn(App);
                    Set(nameof(TextFrame2), frame);
                }
                return frame;
            }
        }
    }

    /// <summary>
    /// The data of a chart lives in an Excel workbook, which opens (in an Excel stand-in) when the data is
    /// activated; before that the workbook cannot be had, as in Office.
    /// </summary>
    public partial class ChartDataImpl
    {
        private Microsoft.Office.Interop.Excel.Workbook workbook;

        public void Activate()
        {
            if (workbook == null)
            {
                workbook = new Microsoft.Office.Interop.Excel.Application().Workbooks.Add();
            }
        }

        public object Workbook => workbook ?? throw Fail("ChartData.Workbook : The chart data is not activated.");
    }
}
