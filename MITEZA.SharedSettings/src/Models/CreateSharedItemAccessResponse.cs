/*
 * Holds a single error message string, with no other state or behavior.
 */
namespace MITEZA.SharedSettings.Models
{
	public class CreateSharedItemAccessResponse
	{
		public string ErrorMsg
		{
			get;
			set;
		}
	}
}
