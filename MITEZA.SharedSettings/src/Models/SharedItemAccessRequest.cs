/*
 * Request shape wrapping a list of SharedItemAccess entries with the item's key, name, OID and
 * category; the list stays null until assigned, and
 * SharedSettingsConstants.KEY_ONLINE_SHARING_CATEGORY is 6.
 */
using MITEZA.SharedSettings.Models;
using System.Collections.Generic;
namespace MITEZA.SharedSettings.Models
{
	public class SharedItemAccessRequest
	{
		public List<SharedItemAccess> SharedItemAccess
		{
			get;
			set;
		}
		public string KeyOnlineSharedItem
		{
			get;
			set;
		}
		public string OnlineSharedItem
		{
			get;
			set;
		}
		public string OID
		{
			get;
			set;
		}
		public int KeyOnlineSharingCategory
		{
			get;
			set;
		}
		public string OptionalText
		{
			get;
			set;
		}
		public string SourceObjectType
		{
			get;
			set;
		}
		public bool IsEmailNotify
		{
			get;
			set;
		}
	}
}
