/*
 * Holds two lists of account-to-flag pairs, both null until assigned.
 */
using System.Collections.Generic;
namespace MITEZA.SharedSettings.Models
{
	public class UserSharingProfile
	{
		public List<AccountToSharingEnabled> AccountLevel
		{
			get;
			set;
		}
		public List<AccountToSharingEnabled> UserAccountLevel
		{
			get;
			set;
		}
	}
}
