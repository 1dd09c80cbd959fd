/*
 * Holds the settings of a border line as a serializable set of auto-properties with no logic: dash
 * style, colour, line style, transparency, visibility and weight.
 */
using System;

using FENDALIO.Automation;
using FENDALIO.Collections;
using FENDALIO.Interfaces;
using FENDALIO.IO;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Logging;
using FENDALIO.OfficeAutomation;
using FENDALIO.OfficeWrappers;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities;

namespace MITEZA.Linking
{
	[Serializable]
	public class BorderInfo
	{
		public OfficeWrapperEnums.LineDashStyle DashStyle { get; set; }

		public Int32 ForeColor { get; set; }

		public OfficeWrapperEnums.LineStyle LineStyle { get; set; }

		public Single Transparency { get; set; }

		/// <summary>
		/// Visibility is a TriState value, not a bool.
		/// </summary>
		public OfficeWrapperEnums.TriState Visible { get; set; }

		public Single Weight { get; set; }

	}
}
