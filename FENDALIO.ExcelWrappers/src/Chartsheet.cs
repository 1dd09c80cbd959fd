/*
 * Wraps a chart that sits on its own sheet and exposes it as an ISheet with a name, activation and
 * selection. It also gives access to a Chart wrapper over the same host object.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;

namespace FENDALIO.ExcelWrappers
{
	using Excel = Microsoft.Office.Interop.Excel;
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public class Chartsheet : ComWrapper<Excel.Chart>, ISheet
	{
		public static Chartsheet CreateWrapper(Excel.Chart wrappedObject)
		{
			Chartsheet wrapper = WrapperPoolsManager.GetWrapper(typeof (Chartsheet)) as Chartsheet;
			if (wrapper != null)
			{
				wrapper.Initialize(wrappedObject);
			}
			else
			{
				wrapper = new Chartsheet(wrappedObject);
			}

			return wrapper;
		}
		private Chartsheet(Excel.Chart wrappedObject) : base(wrappedObject)
		{
			// A null chart is rejected with NotWorksheetTypeException when a new wrapper is
			// constructed; when CreateWrapper reuses a pooled wrapper, it goes through Initialize
			// instead.
			if (wrappedObject == null) { throw new NotWorksheetTypeException(); }
		}

		public Chart Chart()
		{
			// The same host chart is wrapped again, this time as a Chart rather than as a sheet.
			return FENDALIO.ExcelWrappers.Chart.CreateWrapper(WrappedObject);
		}

		public string Name
		{
			get
			{
// ReSharper disable SuspiciousTypeConversion.Global
				return ((Excel._Chart) WrappedObject).Name;
// ReSharper restore SuspiciousTypeConversion.Global
			}
			set
			{
// ReSharper disable SuspiciousTypeConversion.Global
				((Excel._Chart) WrappedObject).Name = value;
// ReSharper restore SuspiciousTypeConversion.Global
			}
		}

		public void Activate()
		{
			var chartSheet = WrappedObject;
			// Does nothing when no chart is wrapped.
			chartSheet?.Activate();
		}

		public void Select()
		{
// ReSharper disable SuspiciousTypeConversion.Global
			((Excel._Chart) WrappedObject).Select();
// ReSharper restore SuspiciousTypeConversion.Global
		}
	}
}
