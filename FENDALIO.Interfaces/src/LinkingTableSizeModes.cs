/*
 * Implicit values 0 to 8. MaintainAspectRatio is 6 here but 8 in LinkingChartSizeModes.
 */
namespace FENDALIO.Interfaces
{
	public enum LinkingTableSizeModes
	{
		Ratio,
		Source,
		Destination,
		Adaptive,
		SourceSize,
		TargetSize,
		MaintainAspectRatio,
		ExcelSize,
		FromExistingImage
	}
}
