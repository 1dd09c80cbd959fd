/*
 * Carries four independent boolean flags; nothing keeps them mutually exclusive, so several may be
 * true.
 */
namespace MITEZA.SharedSettings.Models
{
	public class CreateSharedItemResponse
	{
		public bool CreateSuccess
		{
			get;
			set;
		}
		public bool DeleteSuccess
		{
			get;
			set;
		}
		public bool AccessDenied
		{
			get;
			set;
		}
		public bool AlreadyExist
		{
			get;
			set;
		}
	}
}
