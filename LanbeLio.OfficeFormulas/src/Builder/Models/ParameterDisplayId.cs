namespace LanbeLio.OfficeFormulas.Builder.Models
{
	/// <summary>
	/// Defines the set of parameter display ids
	/// </summary>
	public enum ParameterDisplayId
	{
		/// <summary>
		/// Selects which parameter display a value belongs to; Start and End are the two ends of a
		/// range.
		/// </summary>
		General = 0,
		Start = 1,
		End = 2
	}
}
