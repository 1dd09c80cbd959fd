/*
 * Sizing modes with implicit values 0 to 11 in declaration order, so inserting a member shifts
 * every later value.
 */
namespace FENDALIO.Interfaces
{

	public enum LinkingChartSizeModes
	{
		FitToPowerPoint,
		Source,
		Destination,
		SourceAspectRatio,
		KeepOriginalSize,
		OriginalSizeFitToSlideAspectRatio,
		ExistingSize,
		SourceSizeAdaptToAllottedSpace,
		MaintainAspectRatio,
		ExcelSize,
		FromExistingImage,
		Matched
	}
}
