/*
 * Pairs an integer account key with an integer sharing flag, with no logic.
 */
namespace MITEZA.SharedSettings.Models
{
	public class AccountToSharingEnabled
	{
		public int KeyOnlineAccount
		{
			get;
			set;
		}
		public int SharingEnabled
		{
			get;
			set;
		}
	}
}
