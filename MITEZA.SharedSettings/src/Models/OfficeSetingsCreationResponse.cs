/*
 * Holds a single Key string, with no logic.
 */
namespace MITEZA.SharedSettings.Models
{
	public class OfficeSetingsCreationResponse
	{
		public string Key
		{
			get;
			set;
		}
	}
}
