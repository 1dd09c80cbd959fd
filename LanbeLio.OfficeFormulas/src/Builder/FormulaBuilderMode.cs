namespace LanbeLio.OfficeFormulas.Builder
{
	/// <summary>
	/// Represents the mode in which the formula builder was called
	/// </summary>
	public enum FormulaBuilderMode
	{
		/// <summary>
		/// Creating a new group of formulas
		/// </summary>
		Create = 0,

		/// <summary>
		/// Editing a single iq function
		/// </summary>
		Edit = 1
	}
}
