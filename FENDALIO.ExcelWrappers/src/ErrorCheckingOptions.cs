/*
 * Wraps Excel's ErrorCheckingOptions object and exposes only the background error-checking flag.
 * Instances come from the wrapper pool when one is available.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	public class ErrorCheckingOptions: ComWrapper<Excel.ErrorCheckingOptions>
	{
		/// <summary>
		/// A pooled instance is rebound to the given COM object with Initialize. A new wrapper is
		/// built only when the pool returns none.
		/// </summary>
		public static ErrorCheckingOptions CreateWrapper(Excel.ErrorCheckingOptions wrappedObject)
		{
			ErrorCheckingOptions wrapper = WrapperPoolsManager.GetWrapper(typeof(ErrorCheckingOptions)) as ErrorCheckingOptions;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}
			return new ErrorCheckingOptions(wrappedObject);
		}
		
        private ErrorCheckingOptions(Excel.ErrorCheckingOptions wrappedObject): base(wrappedObject) { }

        /// <summary>
        /// Both accessors go straight through to Excel's application-wide option.
        /// </summary>
        public bool BackgroundChecking
		{
			get { return WrappedObject.BackgroundChecking;}
			set { WrappedObject.BackgroundChecking = value; }
		}
	}
}
