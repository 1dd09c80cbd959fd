/*
 * Group record whose OnlineSharingGroup is URL-decoded on every set, so its getter returns decoded
 * text; the other members are plain auto-properties.
 */
using System;
using System.Net;
namespace MITEZA.SharedSettings.Models
{
	public class GroupInfo
	{
		private string groupName;
		public Guid KeyOnlineSharingGroup
		{
			get;
			set;
		}
		public int KeyOnlineUser
		{
			get;
			set;
		}
		public string OnlineSharingGroup
		{
			get
			{
				return this.groupName;
			}
			set
			{
				// UrlDecode turns "Sales%20Team" or "Sales+Team" into "Sales Team"; a null value
				// stays null.
				this.groupName = WebUtility.UrlDecode(value);
			}
		}
		public bool OnlineSharingGroupPublic
		{
			get;
			set;
		}
		public string GroupSharingType
		{
			get;
			set;
		}
		public int UpdOperation
		{
			get;
			set;
		}
		public DateTime UpdDate
		{
			get;
			set;
		}
	}
}
