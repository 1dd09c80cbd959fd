/*
 * Holds the destination chart for a chart link; it adds no checks beyond the DestinationValidator
 * base.
 */
using FENDALIO.Linking.Validators;
using FENDALIO.PowerPointWrappers;

namespace FENDALIO.PowerPointLinking.Validators
{
	public class PowerPointChartDestinationValidator : DestinationValidator
	{
		ChartWrapper _destinationChart = null;

		public PowerPointChartDestinationValidator( ChartWrapper _destinationChart)
		{
			this._destinationChart = _destinationChart;
		}
	}
}
