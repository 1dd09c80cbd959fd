namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// String value format for display and formula functions.
	/// </summary>
	public enum StringDisplayFormat
	{
		/// <summary>
		/// No quotes.
		/// </summary>
		Unquoted = 0,

		/// <summary>
		/// Surround by double quotes
		/// </summary>
		DoubleQuoted = 1
	}
}
