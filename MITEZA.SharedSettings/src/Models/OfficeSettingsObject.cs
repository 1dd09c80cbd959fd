/*
 * Data shape for a stored object, written and read with Newtonsoft.Json.
 */
using System;
using Newtonsoft.Json;
namespace MITEZA.SharedSettings.Models
{
	public class OfficeSettingsObject
	{
		[JsonProperty("@odata.type")]
		public string OdataType
		{
			get;
			set;
		}
		public string StoredObjectType
		{
			get;
			set;
		}
		public DateTimeOffset Created
		{
			get;
			set;
		}
		public string OfficeSettingName
		{
			get;
			set;
		}
		public string OfficeSettingDescription
		{
			get;
			set;
		}
		public string OfficeSettingsJson
		{
			get;
			set;
		}
		public bool AutoBackup
		{
			get;
			set;
		}
	}
}
