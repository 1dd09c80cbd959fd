namespace FENDALIO.Utilities.Enums
{
	public enum OfficeApplicationId
	{
		/// <summary>
		/// Values are implicit from 0 in this order; new members go at the end to keep existing
		/// numbers.
		/// </summary>
		Excel,
		PowerPoint,
		Word,
		Outlook,
	}
}
