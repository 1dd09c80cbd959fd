/*
 * Identifies each kind of control display and serves as the key in ControlDisplayContext.Items.
 * The numbering skips 4 and 8.
 */
namespace LanbeLio.OfficeFormulas.Builder.Models.Controls
{
	public enum ControlDisplayId
	{
		RelativePeriodList = 0,
		RelativePeriodOffsetList = 1,
		AbsolutePeriodPrefixList = 2,
		AbsolutePeriodYearList = 3,
		DatePicker = 5,
		StartDateOffsetList = 6,
		StartDateUnitsList = 7,

		GeneralList = 9,
		GeneralText = 10,
		ContributorList = 11
	}
}
