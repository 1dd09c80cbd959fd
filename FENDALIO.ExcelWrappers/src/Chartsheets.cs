/*
 * Wraps a host sheets collection of chart sheets, taken from either a workbook or the
 * application's Charts. It indexes by zero-based position after a range check, or by name, where
 * the host's not-found error becomes IndexOutOfRangeException. It also adds empty chart sheets and
 * enumerates through ComWrapperEnumerator.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class Chartsheets : ComWrapper<Excel.Sheets>, IEnumerable<Chartsheet>, IEnumerableComWrapper<Chartsheet>
	{
		public static Chartsheets CreateWrapper(Excel.Sheets wrappedObject)
		{
			Chartsheets wrapper = WrapperPoolsManager.GetWrapper(typeof (Chartsheets)) as Chartsheets;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new Chartsheets(wrappedObject);
			}

			return wrapper;
		}
		private Chartsheets(Excel.Sheets wrappedObject) : base(wrappedObject)
		{
		}

		public static Chartsheets GetChartsheets(Workbook workbook)
		{
			// Delegates entirely to the workbook wrapper's GetChartsheets.
			return workbook.GetChartsheets();
		}

		public static Chartsheets GetChartsheets(Excel._Application app)
		{
			return CreateWrapper(app.Charts);
		}
		
		public int Count => WrappedObject.Count;

		public Chartsheet this[int index]
		{
			get
			{
				if (index < 0 || index > Count - 1) { throw new System.IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Charts)); }
				// The host indexer returns an object, so it is cast to a chart; index 0 reads
				// element 1.
				return Chartsheet.CreateWrapper((Excel.Chart)WrappedObject[index + 1]);
			}
		}

		public Chartsheet this[string name] 
		{ 
			get
			{
				try
				{
					return Chartsheet.CreateWrapper((Excel.Chart)WrappedObject[name]);
				}
				catch (COMException e)
				{
					// Only this one error code becomes an IndexOutOfRangeException naming the
					// missing sheet; any other COMException is rethrown with its original stack
					// trace.
					if (e.ErrorCode == -2147352565) // Caused if (string name) is not an item within the collection
					{
						throw new System.IndexOutOfRangeException(name + " is not a chartsheet in the collection");
					}
					else
					{
						throw;
					}
					
				}
			}
		}

		public void Select()
		{
			WrappedObject.Select();
		}

		public Chartsheet AddEmptySheet()
		{
			// The as cast yields null when Add returns something other than a chart, and that null
			// is what reaches CreateWrapper.
			return Chartsheet.CreateWrapper(WrappedObject.Add() as Excel.Chart);
		}
		#region IEnumerable_Members

		public IEnumerator<Chartsheet> GetEnumerator()
		{
			return new ComWrapperEnumerator<Chartsheet>(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}
}
