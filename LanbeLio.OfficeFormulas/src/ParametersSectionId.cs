namespace LanbeLio.OfficeFormulas
{
	/// <summary>
	/// Represents the various parameters sections.
	/// </summary>
	public enum ParametersSectionId
	{
		/// <summary>
		/// Represents standard parameters.
		/// </summary>
		Standard = 0,

		/// <summary>
		/// Represents the advanced parameters.
		/// </summary>
		Advanced = 1
	}
}
