namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// The value type for formula function parameters.
	/// </summary>
	public enum ParameterValueType
	{
		/// <summary>
		/// Unset
		/// </summary>
		Unset = 0,

		/// <summary>
		/// General input text.
		/// </summary>
		General = 1,

		/// <summary>
		/// An absolute date
		/// </summary>
		Absolute = 2,

		/// <summary>
		/// A relative date
		/// </summary>
		Relative = 3,

		/// <summary>
		/// A cell reference
		/// </summary>
		Reference = 4
	}
}
