/*
 * Plain data holder for a name, modification time, type, share type and Oid, with no logic.
 */
using System;
namespace MITEZA.SharedSettings.Models
{
	public class NewConfigurationModel
	{
		public string Name
		{
			get;
			set;
		}
		public DateTime LastModifiedDate
		{
			get;
			set;
		}
		public string Type
		{
			get;
			set;
		}
		public string ShareType
		{
			get;
			set;
		}
		public string Oid
		{
			get;
			set;
		}
	}
}
