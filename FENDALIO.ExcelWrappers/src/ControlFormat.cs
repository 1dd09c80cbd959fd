/*
 * Wraps an Excel ControlFormat so its print setting can be read and changed; CreateWrapper reuses
 * a pooled wrapper from WrapperPoolsManager when one is available and otherwise builds a new one.
 */
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	public class ControlFormat: ComWrapper<Excel.ControlFormat>
	{

		public static ControlFormat CreateWrapper(Excel.ControlFormat wrappedObject)
		{
			ControlFormat wrapper = WrapperPoolsManager.GetWrapper(typeof(ControlFormat)) as ControlFormat;
			if(wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}
			return new ControlFormat(wrappedObject);
		}
		
		private ControlFormat(Excel.ControlFormat wrappedObject): base(wrappedObject) { }

		/// <summary>
		/// printable or not
		/// </summary>
		public bool PrintObject 
		{
			get { return WrappedObject.PrintObject; }
			set { WrappedObject.PrintObject = value; }
		}
	}
}
