/*
 * Implements a function mode renderer that computes one date from three arguments during
 * Initialize and returns it from GetResult. Initialize must run first, because the shifted date is
 * stored only in a field there. The error, dependency and temporary-result members return null,
 * and PreProcess does nothing.
 */
using System;
using System.Runtime.InteropServices;
using WELRINIX.Clients.Office.Common.Models.Dependencies;

namespace WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IFunctionResponseRenderer))]
	[Guid("406F7F89-A56A-4034-97F3-11AD9713CB0A")]
	[ComVisible(true)]
	public class ExcelFunctionModeDateAddRenderer : IFunctionResponseRenderer, IFunctionResponseRendererModeInitialize
	{
		/// <summary>
		/// Stays null until Initialize succeeds; GetResult throws while it is null.
		/// </summary>
		private DateTime? dtResult;

		/// <summary>
		/// This function requirest three arguments:
		///		0: A valid date string. Any standard date representation should work.
		///		1: The increment to apply to the date: D=Days, M=Months,Y=Years
		///		2: The number specifying the increment to apply to the date.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="modeContext"></param>
		public void Initialize(string id, IFunctionModeContext modeContext)
		{
            var args = modeContext.Mode.GetArgumentGroup(id);
			// A missing group or one with fewer than three arguments is rejected before any
			// argument is read.
			if ((args?.Count ?? 0) < 3)
			{
				throw new ArgumentException();
				
			}
            var arg = args.GetArgument(modeContext, 0);
			
			//Initialize dt
			DateTime dt;
			// A string is first parsed as a date; if that fails, a numeric string such as
			// "45000.5" is read as an OLE Automation date. A double is always taken as an OLE
			// Automation date, and any other type goes through Convert.ToDateTime.
			if (arg is string)
			{
				if (!DateTime.TryParse((string)arg, out dt))
				{
					double oaDate;
					if (double.TryParse((string)arg, out oaDate))
					{
						dt = DateTime.FromOADate(oaDate);
					}
					else
					{
						throw new ArgumentException();
					}
				}
			}
			else if (arg is double)
			{
				dt = DateTime.FromOADate((double)arg);
			}
			else
			{
				dt = Convert.ToDateTime(arg);
			}
			

			//Define period and interval
			var period = Convert.ToString(args.GetArgument(modeContext, 1)).ToUpperInvariant();
			// Upper-casing lets "d", "m" and "y" work. The interval is read as a double so that
			// days can be fractional: "D" with 1.5 adds a day and a half.
			var interval = Convert.ToDouble(args.GetArgument(modeContext, 2));
			switch (period)
			{
				case "D":
					dtResult = dt.AddDays(interval);
					break;
				case "M":
					// Months and years need whole numbers; Convert.ToInt32 rounds half to even, so
					// 2.5 months adds 2 and 3.5 adds 4.
					dtResult = dt.AddMonths(Convert.ToInt32(interval));
					break;
				case "Y":
					dtResult = dt.AddYears(Convert.ToInt32(interval));
					break;
				default:
					throw new ArgumentException();				
			}
		}

		public object GetResult(object[] response, object site, object renderingState)
		{
			// Returns the date computed in Initialize and ignores the response, site and rendering
			// state.
			if (dtResult != null)
			{
				return (dtResult.Value);
			}
			throw new ArgumentException();
		}

		public void PreProcess(object[] response, object site, object renderingState){}

		#region IFunctionResponseRenderer Members

		public object GetError(IFunctionMetadata metadata, object[] response, int dispId, object site,object renderingState)
		{
			return null;
		}

		public DependencyRegion[] GetOutputDependencyRegions(IFunctionRequestContext requestContext)
		{
			return null;
		}

		public object GetTemporaryResult()
		{
			return null;
		}

		#endregion

	}
}
