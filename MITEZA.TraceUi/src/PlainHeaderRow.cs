/*
 * Supplies the fixed column header row for a three-column trace layout: localized header and value
 * text, root status, indentation 10, black text on light gray, and column dividers on. Every
 * property is constant except TraceViewModel, which is set once in the constructor.
 */
using MITEZA.Localization;
using System.Windows;
using System.Windows.Media;

namespace MITEZA.TraceUi
{
    public class PlainHeaderRow : IThreeColRowProvider
    {
        public string Header
        {
            get { return ResourceStrings.Trace_PlainHeaderRow_Header; }
        }

        public string Value
        {
            get { return ResourceStrings.Trace_PlainHeaderRow_Value; }
        }

        public bool IsRoot
        {
            get { return true; }
        }

        public int IndentationValue
        {
            get { return 10; }
        }

        public ITraceViewModel TraceViewModel { get; private set; }

        public PlainHeaderRow(ITraceViewModel ui)
        {
            TraceViewModel = ui;
        }

        public Brush PlainTextColor
        {
            get { return Brushes.Black; }
        }

        public Brush BackgroundColor
        {
            get { return ColorManager.LightGray_f2f2f2; }
        }

        public System.Windows.FontWeight FontWeight
        {
            get { return System.Windows.FontWeights.Normal; }
        }


        public bool ShowColumnDividers
        {
            get { return true; }
        }
    }
}
