/*
 * Wraps a chart's down bars and exposes only their formatting. Each read returns a fresh
 * ChartFormat wrapper taken from the pool.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	public class DownBars : ComWrapper<Excel.DownBars>
	{
		/// <summary>
		/// A pooled instance is rebound with Initialize. Otherwise a new wrapper is built.
		/// </summary>
		public static DownBars CreateWrapper(Excel.DownBars wrappedObject)
		{
			DownBars wrapper = WrapperPoolsManager.GetWrapper(typeof(DownBars)) as DownBars;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}

			return new DownBars(wrappedObject);
		}

        private DownBars(Excel.DownBars wrappedObject): base(wrappedObject) { }

        public ChartFormat Format
        {
            // Every read returns a new wrapper that the caller must dispose.
            get { return ChartFormat.CreateWrapper(WrappedObject.Format); }
        }
	}
}
