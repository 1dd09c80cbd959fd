/*
 * Shared constants: service paths without scheme or host, OData identifiers, header names, content
 * types and format strings.
 */
namespace MITEZA.SharedSettings
{
	public class SharedSettingsConstants
	{
		public const int KEY_ONLINE_SHARING_CATEGORY = 6;
		public const string ODATA_TYPE = "#StorageService.OfficeSettingsObject";
		/// <summary>
		/// Matches the "OfficeToolsSharing_" prefix inside GET_OFFICE_SETTINGS_REQUEST.
		/// </summary>
		public const string STORED_OBJECT_TYPE = "OfficeToolsSharing";
		public const string SHARED_ITEM_REQUEST = "MITEZA.Services.Sharing.Service/shareditem/CreateSharedItem";
		public const string SHARED_ITEM_ACCESS_REQUEST = "MITEZA.Services.Sharing.Service/shareditemaccess/CreateSharedItemAccess";
		public const string GET_MY_GROUPS_REQUEST = "MITEZA.Services.Sharing.Service/sharinggroup/getMySharingGroup?groupType=0";
		public const string GET_SHARED_ITEMS_REQUEST = "MITEZA.Services.Sharing.Service/shareditem/getManageSharedItemWithMe?sharedBy=SharedWithMe";
		/// <summary>
		/// The {0} is filled by string.Format; with 42 the path ends in
		/// StoredObjects('OfficeToolsSharing_42').
		/// </summary>
		public const string GET_OFFICE_SETTINGS_REQUEST = "WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsSharing_{0}')";
		public const string GET = "GET";
		/// <summary>
		/// A custom DateTime format of minutes and seconds, so 14:05:09 formats as "0509".
		/// </summary>
		public const string SETTING_NAME_FORMAT = "mmss";
		/// <summary>
		/// Unlike the paths on either side, this one has no placeholder and is used as it stands.
		/// </summary>
		public const string GET_USER_SHARING_PROFILE = "WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsUserSharingProfile_')";
		public const string GET_SHARING_GROUP_NAME = "WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsSharingGroup_{0}')";
		public const string CREATE_OFFICE_SETTINGS_REQUEST = "WELRINIX.Services.Storage.Service/v1/StoredObjects";
		public const string JSON_CONTENT_TYPE = "application/json";
		public const string AUTHORIZATION_HEADER = "Authorization";
		/// <summary>
		/// The same pattern HTTPWebRequestClient writes inline when it builds its Authorization
		/// headers.
		/// </summary>
		public const string BEARER_HEADER = "Bearer {0}";
		public const string POST = "POST";
		public const string DOWNLOAD_CONTENTTYPE = "application/download";
	}
}
