/*
 * Adapts a Word chart title to IChartTitle. It passes Caption reads and writes straight to COM and
 * wraps Format in a new ChartFormatWrapper on each read. ChartWrapper creates one of these only
 * when the chart reports a title.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class wrapping Word.ChartTitle interop class
    /// </summary>
    public class ChartTitleWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartTitle>, IChartTitle, IDisposable
    {
        /// <summary>
        /// Create <see cref="ChartTitleWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartTitleWrapper"/> wrapper</returns>
        public static ChartTitleWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartTitle wrappedObject)
        {
            // Reuses a pooled instance if GetWrapper returns one, rebinding it to this title.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartTitleWrapper)) as ChartTitleWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartTitleWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartTitleWrapper(Microsoft.Office.Interop.Word.ChartTitle wrappedObject)
            : base(wrappedObject)
        {
        }

        public string Caption
        {
            get { return WrappedObject.Caption; }
            set { WrappedObject.Caption = value; }
        }

        public IChartFormat Format
        {
            // Each read creates its own ChartFormatWrapper around the COM Format object.
            get { return ChartFormatWrapper.CreateWrapper(WrappedObject.Format); }
        }
    }
}
