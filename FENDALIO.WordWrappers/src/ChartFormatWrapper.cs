/*
 * Exposes the fill, line and text-frame parts of a Word chart format. Each getter wraps the COM
 * sub-object anew through that part's CreateWrapper, so two reads return two wrappers. Only
 * TextFrame2 is typed as an interface.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using System;
using Word = Microsoft.Office.Interop.Word;

namespace FENDALIO.WordWrappers
{
    /// <summary>
    /// Class wrapping Word.ChartFormat interop class
    /// </summary>
    public class ChartFormatWrapper : ComWrapper<Microsoft.Office.Interop.Word.ChartFormat>, IChartFormat, IDisposable
    {
        /// <summary>
        /// Create <see cref="ChartFormatWrapper"/>
        /// </summary>
        /// <param name="wrappedObject"></param>
        /// <returns><see cref="ChartFormatWrapper"/> wrapper</returns>
        public static ChartFormatWrapper CreateWrapper(Microsoft.Office.Interop.Word.ChartFormat wrappedObject)
        {
            // A pooled instance is reused and rebound when GetWrapper supplies one of this type;
            // otherwise the private constructor runs.
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(ChartFormatWrapper)) as ChartFormatWrapper;

            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new ChartFormatWrapper(wrappedObject);
            }

            return wrapper;
        }

        private ChartFormatWrapper(Microsoft.Office.Interop.Word.ChartFormat wrappedObject)
            : base(wrappedObject)
        {
        }

        public FillFormatWrapper Fill
        {
            // Nothing is cached: Fill, Line and TextFrame2 each query COM again on every access.
            get { return FillFormatWrapper.CreateWrapper(WrappedObject.Fill); }
        }

        public LineFormatWrapper Line
        {
            get { return LineFormatWrapper.CreateWrapper(this.WrappedObject.Line); }
        }

        public ITextFrame2 TextFrame2
        {
            get { return TextFrame2Wrapper.CreateWrapper(WrappedObject.TextFrame2); }
        }

    }
}
