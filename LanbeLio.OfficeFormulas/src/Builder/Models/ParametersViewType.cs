namespace LanbeLio.OfficeFormulas.Builder.Models
{
	/// <summary>
	/// Defines the set of all Parameters View Types
	/// </summary>
	public enum ParametersViewType
	{
		/// <summary>
		/// Specifies a List or Reference parameter type
		/// </summary>
		ListOrCellReference = 0,

		/// <summary>
		/// Specifies a Relative or Absolute period type
		/// </summary>
		AbsoluteOrRelativePeriodType = 1,

		/// <summary>
		/// Specifies a Relative period type
		/// </summary>
		RelativePeriodType = 2,

		/// <summary>
		/// Specifies a Date parameter type
		/// </summary>
		Date = 3,

		/// <summary>
		/// Specifies a start/end Date parameter type
		/// </summary>
		DateRange = 4,

		/// <summary>
		/// Specifies a Contributor type
		/// </summary>
		Contributor = 5,

		/// <summary>
		/// Specifies a Rank type
		/// </summary>
		Rank = 6,

		/// <summary>
		/// Specifies a List type
		/// </summary>
		List = 7,

		/// <summary>
		/// Specifies a Text type
		/// </summary>
		Text = 8,

		/// <summary>
		/// Specifies a Range Reference type
		/// </summary>
		RangeReference = 9,

		/// <summary>
		/// Specifies a Absolute Period parameter types
		/// </summary>
		AbsolutePeriodType = 10,

		/// <summary>
		/// Specifies a absolute date-range (MinDate, MaxDate)
		/// </summary>
		AbsoluteDateRange = 11,

		/// <summary>
		/// Specifies a start/end Absolute Period range type
		/// </summary>
		AbsolutePeriodTypeRange = 12
	}
}
