namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// Defines the layout for array functions
	/// </summary>
	public enum ArrayLayout
	{
		/// <summary>
		/// Down = 0
		/// </summary>
		Down = 0,

		/// <summary>
		/// Across = 1
		/// </summary>
		Across = 1
	}
}
