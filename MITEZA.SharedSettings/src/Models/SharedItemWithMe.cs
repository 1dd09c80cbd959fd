/*
 * Data holder for a shared item whose ShareType is derived from its key fields rather than stored.
 */
namespace MITEZA.SharedSettings.Models
{
	public class SharedItemWithMe
	{
		public string KeyOnlineSharedItem
		{
			get;
			set;
		}
		public int KeyOnlineSharingCategory
		{
			get;
			set;
		}
		public string Oid
		{
			get;
			set;
		}
		public string KeyOnlineSharingGroup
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
		public string OwnerName
		{
			get;
			set;
		}
		public string ProductCaption
		{
			get;
			set;
		}
		public string OnlineSharedItemDate
		{
			get;
			set;
		}
		public string OnlineSharedItemDateModified
		{
			get;
			set;
		}
		/// <summary>
		/// Computed on each read; it has no setter, so it cannot be filled by assignment.
		/// </summary>
		public string ShareType
		{
			get
			{
				return this.GetShareType();
			}
		}
		/// <summary>
		/// Checks in a fixed order and returns at the first match: account first, then group, then
		/// user. For example, account "0", a non-empty group GUID and user "12" give "group". The
		/// comparisons are ordinal, so a null KeyOnlineAccount counts as different from "0" and
		/// yields "company".
		/// </summary>
		public string GetShareType()
		{
			if (this.KeyOnlineAccount != "0")
			{
				return "company";
			}
			if (this.KeyOnlineSharingGroup != "00000000-0000-0000-0000-000000000000")
			{
				return "group";
			}
			if (this.KeyOnlineUser != "0")
			{
				return "user";
			}
			return "";
		}
		public string GroupName
		{
			get;
			set;
		}
	}
}
