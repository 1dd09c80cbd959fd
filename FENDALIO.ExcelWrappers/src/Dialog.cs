/*
 * Wraps an Excel built-in dialog so it can be shown and its result read as a bool; CreateWrapper
 * reuses a pooled wrapper from WrapperPoolsManager when available, otherwise it builds one.
 */
using System;
using FENDALIO.ComWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	public class Dialog: ComWrapper<Excel.Dialog>
	{

		public static Dialog CreateWrapper(Excel.Dialog wrappedObject)
		{
			Dialog wrapper = WrapperPoolsManager.GetWrapper(typeof(Dialog)) as Dialog;
			if(wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
				return wrapper;
			}
			return new Dialog(wrappedObject);
		}
		
		private Dialog(Excel.Dialog wrappedObject): base(wrappedObject) { }

		public bool Show(object arg = null)
		{
			// Only the first argument is supplied, and every remaining argument is Type.Missing so
			// Excel treats it as omitted. The object Excel returns goes through Convert.ToBoolean,
			// so a null return gives false.
			return Convert.ToBoolean(WrappedObject.Show(arg, System.Type.Missing, System.Type.Missing, 
				System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing, 
				System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
				System.Type.Missing, System.Type.Missing));
		}
	}
}
