/*
 * Plain data holder for one access entry; its keys are strings here, unlike the integer keys in
 * AccountToSharingEnabled and GroupInfo, and its two booleans are independent flags.
 */
namespace MITEZA.SharedSettings.Models
{
	public class SharedItemAccess
	{
		public string KeyOnlineSharedItemAccess
		{
			get;
			set;
		}
		public string KeyOnlineSharedItem
		{
			get;
			set;
		}
		public string KeyOnlineAccount
		{
			get;
			set;
		}
		public string KeyOnlineUser
		{
			get;
			set;
		}
		public string KeyOnlineSharingGroup
		{
			get;
			set;
		}
		public bool OnlineSharedItemEditable
		{
			get;
			set;
		}
		public bool OnlineSharedItemShareable
		{
			get;
			set;
		}
		public string KeyOnlineUserReshare
		{
			get;
			set;
		}
		public string OnlineSharingGroup
		{
			get;
			set;
		}
		public string OnlineSharingGroupMembers
		{
			get;
			set;
		}
	}
}
