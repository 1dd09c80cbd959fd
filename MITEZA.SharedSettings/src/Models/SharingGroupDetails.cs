/*
 * Holds one group name that is URL-decoded when set, as in GroupInfo.
 */
using System.Net;
namespace MITEZA.SharedSettings.Models
{
	public class SharingGroupDetails
	{
		private string groupName;
		public string SharingGroupName
		{
			get
			{
				return this.groupName;
			}
			set
			{
				this.groupName = WebUtility.UrlDecode(value);
			}
		}
	}
}
