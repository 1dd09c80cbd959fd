/*
 * Collects the content types, header formats, storage, profile and feature-flag request paths, and
 * the limits used for web calls.
 */
namespace MITEZA.Settings
{
    public class WebRequestConstants
    {
        public const string JSON_CONTENT_TYPE = "application/json";

        public const string AUTHORIZATION_HEADER = "Authorization";

        /// <summary>
        /// A format string: string.Format(BEARER_HEADER, token) places the token after "Bearer " to
        /// form the Authorization header value.
        /// </summary>
        public const string BEARER_HEADER = "Bearer {0}";

        public const string POST = "POST";

        public const string DOWNLOAD_CONTENTTYPE = "application/download";

        public const string ODATA_TYPE = "#StorageService.OfficeSettingsObject";

        public const string STORED_OBJECT_TYPE = "OfficeToolsSharing";

        #region API requests
        #region KeyStore Enabled
        public const string CREATE_OFFICE_SETTINGS_REQUEST = "apisv3/storage-service/v1/StoredObjects";

        public const string LATEST_AUTOBACKUP_SETTINGS_REQUEST = "apisv3/storage-service/v1/StoredObjects?$filter=StoredObjectType eq StorageService.StoredObjectType'37'";

        #endregion

        #region KeyStore Not Enabled
        /// <summary>
        /// These two paths repeat the KeyStore-enabled requests above under a different service
        /// prefix, with an identical filter query.
        /// </summary>
        public const string CREATE_OFFICE_SETTINGS_REQUEST_NONEKS = "WELRINIX.Services.Storage.Service/v1/StoredObjects";
        public const string LATEST_AUTOBACKUP_SETTINGS_REQUEST_NONEKS = "WELRINIX.Services.Storage.Service/v1/StoredObjects?$filter=StoredObjectType eq StorageService.StoredObjectType'37'";
        #endregion

        public const string GET_USER_PROFILE_REQUEST = "apisv3/security-service/v1/Context/UserProfiles/Context.GetCurrent";

        /// <summary>
        /// The $select list names exactly the six properties that UserProfileV2 declares, in the
        /// same order.
        /// </summary>
        public const string GET_USER_PROFILE_REQUEST_V2 = "apisv3/userprofile-service/v2/UP?$select=keyOnlineUser,email,firstName,lastName,clientIPAddress,sharingFlags";

        public const string FEATURE_FLAG_USER_PROFILE_V2 = "fflag_mios_enable_UserProfileV2";

        public const string AUTOBACKUP_OBJECT_TYPE = "OfficeToolsAutobackup";

        #endregion

        /// <summary>
        /// This value is separate from the 6000 that WebClientExtender hard-codes, and nothing
        /// links the two.
        /// </summary>
        public const int TIMEOUT_INTERVAL = 3000;

        public const string DEV_ENVIRONMENT_URI = "https://www.devportal.example";

        public const int DEFAULT_CONNECTION_LIMIT = 200;
    }
}
