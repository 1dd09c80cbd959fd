/*
 * Publishes and reads shared Office settings over HTTP, against a storage service and a sharing
 * service whose URIs are resolved from one base URI. To publish, the code uploads a settings
 * object to storage, strips the returned key, and then grants access to a group or to company
 * accounts through the sharing service. To read, it lists items shared with the user, resolves
 * group names, and downloads and converts a setting by its oid. One singleton holds the base URI,
 * a cached group list and a cache of downloaded settings keyed by oid. Initialize must run with a
 * non-null URI before any method that builds a request URI, because resolving against a null base
 * throws.
 */
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ProgressDialogue;
using FENDALIO.Notification.ToastNotification;
using FENDALIO.Settings;
using FENDALIO.Utilities;
using Newtonsoft.Json;
using MITEZA.Localization;
using MITEZA.OfficeUi.Core;
using MITEZA.SharedSettings.Models;
using MITEZA.SharedSettingsUi.ImportExportSettings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.SharedSettings
{
    public class SharedSettingsManager
    {
        /// <summary>
        /// Set only by Initialize. Relative paths are resolved against it by standard URI rules, so
        /// a base without a trailing slash loses its last path segment.
        /// </summary>
        private Uri baseURI;
        /// <summary>
        /// The constructor is private, so this field is the only instance, and all callers share
        /// its caches and base URI.
        /// </summary>
        public static SharedSettingsManager Instance = new SharedSettingsManager();
        /// <summary>
        /// Null means not fetched yet or the last fetch got no response. An empty list is cached
        /// like any other until ResetCachedGroups clears it.
        /// </summary>
        protected List<GroupInfo> MySharingGroups;

        /// <summary>
        /// Filled only by GetServerSettingsConfigDetails. Each fetch of an oid replaces the earlier
        /// entry, so it holds the latest converted copy per oid.
        /// </summary>
        private Dictionary<string, SettingsInformation> sharedSettings = new Dictionary<string, SettingsInformation>();

        private SharedSettingsManager()
        {
        }

        /// <summary>
        /// A null argument keeps whatever base URI was set before and only logs an error. A second
        /// call with a non-null URI replaces the first.
        /// </summary>
        public void Initialize(Uri environment)
        {
            if (environment != null)
            {
                this.baseURI = environment;
                FENDALIO.Logging.Logger.Default.Info("SharedSettingService Initialize Environment Uri :" + environment);
            }
            else
                FENDALIO.Logging.Logger.Default.Error("Error getting environmentURI.");
        }

        private bool HasValidMiVersion()
        {
            // Version compares component by component, so for example 1.0.18999.5 is below this
            // minimum and 1.0.19000.0 meets it.
            return (CoreSettings.Instance.ObleViaClientVersion >= new Version("1.0.19000.0"));
        }

        public bool CanPublishToGroup()
        {
            // Each failed precondition logs its own reason and leaves the result false. The user's
            // sharing flag decides only once the profile, base URI and version checks all pass.
            bool publishingIsEnabled = false;
            var user = CoreSettings.Instance.CurrentUserProfile;
            if (user == null)
                Logger.Default.Error("Settings cannot be published to the Group : User Profile is null.");
            else if (baseURI == null)
                Logger.Default.Error("Settings cannot be published to the Group : Base environment URI is null");
            else if (!HasValidMiVersion())
                Logger.Default.Error("Settings cannot be published to the Group : Oblevia version is not compatible");
            else
                publishingIsEnabled = user.SharingIsEnabled;

            return publishingIsEnabled;
        }

        public bool CanPublishToCompany()
        {
            // The checks here run in a different order from CanPublishToGroup, with the sharing
            // flag tested before the base URI. The reason logged for a failure can therefore
            // differ between the two methods for the same state.
            bool canPublishToCompany = false;

            var user = CoreSettings.Instance.CurrentUserProfile;
            if (user == null)
                Logger.Default.Error("Settings cannot be published to the Company : User Profile is null.");
            else if (!user.SharingIsEnabled)
                Logger.Default.Error("Settings cannot be published to the Company : Sharing is not enabled.");
            else if (baseURI == null)
                Logger.Default.Error("Settings cannot be published to the Company : Base environment URI is null");
            else if (!HasValidMiVersion())
                Logger.Default.Error("Settings cannot be published to the Company : Oblevia version is not compatible");
            else
            {
                foreach (var account in user.OnlineAccounts)
                {
                    // Needs one online account with these two flag values, the same pair
                    // GetCompanyKeyOnlineAccounts later requires from the storage profile. The
                    // loop stops at the first match.
                    if (account.SharingEnabledOnAccount == 1 && account.SharingEnabledOnUserAccount == 2)
                    {
                        canPublishToCompany = true;
                        break;
                    }
                }
            }
            return canPublishToCompany;
        }

        public void GetMyGroups()
        {
            // Throws if Initialize never set a base URI. The query string is part of the relative
            // path and is kept when it is resolved.
            var url = new Uri(baseURI, @"MITEZA.Services.Sharing.Service/sharinggroup/getMySharingGroup?groupType=0");
            String response = null;
            response = HTTPWebRequestClient.Get(url);
            // A null response leaves MySharingGroups as it was, so a cached list survives a failed
            // refresh. When the cache was null, the next read retries.
            if (response != null)
                MySharingGroups = JsonConvert.DeserializeObject<List<GroupInfo>>(response);
        }

        /// <summary>
        /// Drops the cached sharing groups, so the next read asks the service again.
        /// </summary>
        public void ResetCachedGroups()
        {
            MySharingGroups = null;
        }

        public List<GroupInfo> GetMyGroupWithNotification()
        {
            // The toast is shown only on the call that fetches. Later calls return the cached
            // list, even an empty one, without notifying again.
            if (MySharingGroups == null)
            {
                GetMyGroups();
                if (MySharingGroups != null)
                {
                    // An empty list and a failed fetch get the same error toast. They differ in
                    // the return value: an empty list, or null.
                    if (MySharingGroups.Count == 0)
                        ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_NoSharingGroupsError, ToastNotificationType.Error);
                }
                else
                    ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_NoSharingGroupsError, ToastNotificationType.Error);
            }
            return MySharingGroups;
        }

        public List<string> GetMyGroupNames()
        {
            // Fetches without any toast, unlike GetMyGroupWithNotification, and returns an empty
            // list rather than null when nothing is available.
            if (MySharingGroups == null)
                GetMyGroups();
            List<string> groupNames = new List<string>();

            if (MySharingGroups != null && MySharingGroups.Count > 0)
            {
                foreach (GroupInfo group in MySharingGroups)
                {
                    groupNames.Add(group.OnlineSharingGroup);
                }
            }
            return groupNames;
        }

        public bool PublishGroupSettings(Guid keyOnlineSharingGroup, String sharedSettingsModelJson)
        {
            // Exceptions from parsing the input JSON or building the values are not caught here,
            // and this method shows no progress dialog.
            var sharedSettingsModel = JsonConvert.DeserializeObject<SharedSettingsModel>(sharedSettingsModelJson);
            var settingsValues = ExportSettingsBuilderHelper.CreateSettingsValuesForSharedSettings(sharedSettingsModel);
            var settingsInfo = new SettingsInformation(settingsValues);
            // Null means both upload attempts failed or the response could not be read. That falls
            // through to the error toast at the end of the method.
            string createdOffice365Key = CreateSharedOfficeSetting(sharedSettingsModel, settingsInfo);
            if (createdOffice365Key != null)
            {
                List<SharedItemAccess> sharedItemAccess = new List<SharedItemAccess>();
                // A single access entry grants the group edit and reshare rights on the uploaded
                // setting.
                var sharedItemGroup = new SharedItemAccess();
                sharedItemGroup.KeyOnlineSharingGroup = keyOnlineSharingGroup.ToString();
                sharedItemGroup.OnlineSharedItemEditable = true;
                sharedItemGroup.OnlineSharedItemShareable = true;
                sharedItemAccess.Add(sharedItemGroup);

                var success = CreateSharedItemAccess(sharedItemAccess, createdOffice365Key, sharedSettingsModel);
                if (success)
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UploadSuccessMessage, ToastNotificationType.Success);
                    return success;
                }
                else
                {
                    ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UploadErrorMessage, ToastNotificationType.Error);
                    return success;
                }
            }

            ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UploadErrorMessage, ToastNotificationType.Error);
            return false;
        }

        public bool PublishCompanySettings(String sharedSettingsModelJson)
        {
            // The status is set before Start so the dialog opens already showing the publishing
            // message.
            ProgressDialogueManager.Instance.SetStatus(ResourceStrings.SharedSettings_PublishingToCompany);
            ProgressDialogueManager.Instance.Start();
            try
            {
                // Inside the try, so an exception here still stops the progress dialog.
                var companyKeyOnlineAccounts = GetCompanyKeyOnlineAccounts();
                // Null covers both a missing sharing profile and a profile with no qualifying
                // account. Either way nothing is uploaded and the error toast is shown.
                if (companyKeyOnlineAccounts != null)
                {
                    var sharedSettingsModel = JsonConvert.DeserializeObject<SharedSettingsModel>(sharedSettingsModelJson);
                    var settingsValues = ExportSettingsBuilderHelper.CreateSettingsValuesForSharedSettings(sharedSettingsModel);
                    var settingsInfo = new SettingsInformation(settingsValues);
                    string createdOffice365Key = CreateSharedOfficeSetting(sharedSettingsModel, settingsInfo);
                    if (createdOffice365Key != null)
                    {
                        List<SharedItemAccess> sharedItemAccess = new List<SharedItemAccess>();
                        // One access entry per qualifying account, so a profile with three
                        // qualifying accounts sends three entries in one request.
                        foreach (var keyOnlineAccount in companyKeyOnlineAccounts)
                        {
                            var sharedItemCompany = new SharedItemAccess();
                            sharedItemCompany.KeyOnlineAccount = keyOnlineAccount.ToString();
                            sharedItemCompany.OnlineSharedItemEditable = true;
                            sharedItemCompany.OnlineSharedItemShareable = true;
                            sharedItemAccess.Add(sharedItemCompany);
                        }
                        var success = CreateSharedItemAccess(sharedItemAccess, createdOffice365Key, sharedSettingsModel);
                        if (success)
                            ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UploadSuccessMessage, ToastNotificationType.Success);
                        else
                            ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UploadErrorMessage, ToastNotificationType.Error);
                        return success;
                    }
                }
                ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UploadErrorMessage, ToastNotificationType.Error);
                return false;
            }
            finally
            {
                ProgressDialogueManager.Instance.Stop();
            }
        }

        private List<int> GetCompanyKeyOnlineAccounts()
        {
            var companyKeyOnlineAccounts = new List<int>();
            bool successUserProfile = false;
            // The storage object key is the fixed prefix with nothing after the underscore. Unlike
            // the group and setting lookups, no id is appended.
            var url = new Uri(baseURI, @"WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsUserSharingProfile_')");
            String response = HTTPWebRequestClient.Get(url);
            if (response != null)
            {
                UserSharingProfile responseObject = JsonConvert.DeserializeObject<UserSharingProfile>(response);
                // Both lists must be non-empty for the profile to count as found. A response
                // missing either list throws here on null, and PublishCompanySettings stops its
                // progress dialog before passing that on.
                if (responseObject.UserAccountLevel.Count > 0 && responseObject.AccountLevel.Count > 0)
                {
                    successUserProfile = true;
                    // Only accounts whose user-level flag is 2 pass the filter. Each of them must
                    // also have an account-level entry with flag 1. For example, user level {5:2,
                    // 7:0} and account level {5:1, 7:1} yields [5].
                    var filteredAccountLevels = FilterUserAccountsForCompanySharing(responseObject.UserAccountLevel);
                    if (filteredAccountLevels.Count > 0)
                    {
                        foreach (var accountlevel in responseObject.AccountLevel)
                        {
                            if (accountlevel.SharingEnabled == 1 && filteredAccountLevels.Contains(accountlevel.KeyOnlineAccount))
                                companyKeyOnlineAccounts.Add(accountlevel.KeyOnlineAccount);
                        }
                    }
                }
            }
            // Null is returned instead of an empty list in both failure cases, so callers need to
            // check only for null. The log message tells the two cases apart.
            if (!successUserProfile || companyKeyOnlineAccounts.Count == 0)
            {
                if (!successUserProfile)
                    Logger.Default.Error("Unable to get User Sharing Profile.");
                else
                    Logger.Default.Error("No accounts with Company level sharing.");
                return null;
            }
            else
                return companyKeyOnlineAccounts;
        }

        private HashSet<int> FilterUserAccountsForCompanySharing(List<AccountToSharingEnabled> userAccounts)
        {
            // A HashSet keeps the Contains checks in GetCompanyKeyOnlineAccounts cheap and drops
            // duplicate account keys.
            var filteredAccountLevels = new HashSet<int>();
            foreach (var useracclevel in userAccounts)
            {
                if (useracclevel.SharingEnabled == 2)
                    filteredAccountLevels.Add(useracclevel.KeyOnlineAccount);
            }
            return filteredAccountLevels;
        }

        private string CreateSharedOfficeSetting(SharedSettingsModel sharedSettingsModel, SettingsInformation settingsInfo)
        {
            try
            {
                // A null response triggers exactly one more upload. Each attempt posts a new
                // object stamped with a fresh time, so the two attempts can have different names.
                var response = UploadSettingToDatabase(sharedSettingsModel, settingsInfo);
                if (response != null)
                {
                    var settingsCreationResponse = JsonConvert.DeserializeObject<OfficeSetingsCreationResponse>(response);
                    return RemoveKeyPrefix(settingsCreationResponse.Key);
                }

                response = UploadSettingToDatabase(sharedSettingsModel, settingsInfo);
                if (response != null)
                {
                    var settingsCreationResponse = JsonConvert.DeserializeObject<OfficeSetingsCreationResponse>(response);
                    return RemoveKeyPrefix(settingsCreationResponse.Key);
                }
                Logger.Default.Error("Unable to upload settings to database.");
            }
            catch (Exception e)
            {
                Logger.Default.Error(e, "Unable to upload settings to storage service");
            }

            return null;
        }

        private string UploadSettingToDatabase(SharedSettingsModel sharedSettingsModel, SettingsInformation settingsInfo)
        {
            var officeSetting = new OfficeSettingsObject();
            officeSetting.OdataType = "#StorageService.OfficeSettingsObject";
            officeSetting.StoredObjectType = "OfficeToolsSharing";
            var dateTime = DateTime.Now;
            officeSetting.Created = dateTime;
            // The description keeps the plain name, while the name gets a minutes-and-seconds
            // suffix from GenerateSettingsFileName.
            officeSetting.OfficeSettingDescription = sharedSettingsModel.Name;
            officeSetting.OfficeSettingName = GenerateSettingsFileName(sharedSettingsModel.Name, dateTime);
            // The settings are serialized to a JSON string that sits inside the posted object. The
            // whole object is serialized again on the next lines.
            officeSetting.OfficeSettingsJson = JsonUtilities.ToJson(settingsInfo);
            officeSetting.AutoBackup = false;
            var uri = new Uri(baseURI, "WELRINIX.Services.Storage.Service/v1/StoredObjects");
            var data = JsonConvert.SerializeObject(officeSetting);
            return HTTPWebRequestClient.Post(uri, data);
        }

        private String GenerateSettingsFileName(String fileName, DateTime createdTime)
        {
            // Only minutes and seconds are used. A name of "Brand" created at 14:05:09 becomes
            // "Brand0509", so two uploads in the same minute and second of different hours get the
            // same name.
            string time = createdTime.ToString("mmss");
            return fileName + time;
        }

        private bool CreateSharedItem(String officeSettingKey)
        {
            var uri = new Uri(baseURI, "MITEZA.Services.Sharing.Service/shareditem/CreateSharedItem");
            // Uses the same category value 6 that CreateSharedItemAccess sends and the shared-item
            // filters keep.
            var newSharedItem = new SharedItem()
            {
                KeyProdQueryItem = 6,
                Oid = officeSettingKey,
                SharingBegun = DateTime.Now
            };
            var json = JsonConvert.SerializeObject(newSharedItem);
            var response = HTTPWebRequestClient.Post(uri, json);
            return HandleCreateSharedItemResponse(response);
        }

        private bool HandleCreateSharedItemResponse(String response)
        {
            var responseObject = false;
            if (response != null)
            {
                var createSharedItemResponse = JsonConvert.DeserializeObject<CreateSharedItemResponse>(response);
                // An item that already exists counts as success, so creating it twice for one key
                // is reported as success.
                if (createSharedItemResponse.CreateSuccess || createSharedItemResponse.AlreadyExist)
                    responseObject = true;
            }

            if (!responseObject)
                Logger.Default.Error("Unable to create shared item.");

            return responseObject;
        }

        private bool CreateSharedItemAccess(List<SharedItemAccess> sharedItemAccess, String key, SharedSettingsModel sharedSettingsModel)
        {
            var uri = new Uri(baseURI, "MITEZA.Services.Sharing.Service/shareditemaccess/CreateSharedItemAccess");
            // OID is the stripped key from CreateSharedOfficeSetting, and the item is labelled
            // with the model's plain name rather than the timestamped one.
            var json = JsonUtilities.ToJson(new SharedItemAccessRequest
            {
                SharedItemAccess = sharedItemAccess,
                OID = key,
                OnlineSharedItem = sharedSettingsModel.Name,
                KeyOnlineSharingCategory = 6,
                IsEmailNotify = false,
                SourceObjectType = "OfficeToolsSharing"
            });
            var response = HTTPWebRequestClient.Post(uri, json);
            return HandleCreateSharedItemAccessResponse(response);
        }

        private bool HandleCreateSharedItemAccessResponse(String response)
        {
            var responseObject = false;
            if (response != null)
            {
                var createSharedItemAccessResponse = JsonConvert.DeserializeObject<CreateSharedItemAccessResponse>(response);
                // Success depends only on ErrorMsg being null. When the service sends a message,
                // it is logged between two general error lines.
                if (createSharedItemAccessResponse.ErrorMsg == null)
                {
                    responseObject = true;
                }
                else
                {
                    Logger.Default.Error("Unable to create shared item access.");
                    Logger.Default.Error(createSharedItemAccessResponse.ErrorMsg);
                }
            }
            if (!responseObject)
                Logger.Default.Error("Unable to create shared item access.");

            return responseObject;
        }

        public string GetSharedItemWithMe()
        {
            // The status is set outside the try and the dialog is started inside it, so the
            // finally only stops a dialog once the code has reached Start.
            ProgressDialogueManager.Instance.SetStatus(ResourceStrings.SharedSettings_AcquiringSharedSettings_Progress);

            try
            {
                ProgressDialogueManager.Instance.Start();
                List<SharedItemWithMe> sharedItemListResponse = new List<SharedItemWithMe>();
                // With no base URI or too old a version, no request is made and the method returns
                // "[]" from the empty list.
                if (baseURI != null && HasValidMiVersion())
                {
                    var url = new Uri(baseURI, "MITEZA.Services.Sharing.Service/shareditem/getManageSharedItemWithMe?sharedBy=SharedWithMe");
                    String response = HTTPWebRequestClient.Get(url);
                    if (response != null)
                    {
                        sharedItemListResponse = JsonUtilities.ParseJson<List<SharedItemWithMe>>(response);
                    }
                    //Filter for Office Settings
                    sharedItemListResponse.RemoveAll(x => x.KeyOnlineSharingCategory != 6);

                    foreach (var sharedItem in sharedItemListResponse)
                    {
                        // Group items get a name lookup per item. A failed lookup only logs, and
                        // the item is still returned without a group name.
                        if (sharedItem.GetShareType() == "group")
                        {
                            PopulateGroupName(sharedItem);
                        }
                    }
                }

                return JsonConvert.SerializeObject(sharedItemListResponse);
            }
            finally
            {
                ProgressDialogueManager.Instance.Stop();
            }
        }

        public bool CheckForNewConfigurations(out string newConfigModelJson)
        {
            ProgressDialogueManager.Instance.SetStatus(ResourceStrings.Shared_SettingsCheckingNewConfiguration);
            try
            {
                ProgressDialogueManager.Instance.Start();
                // Unlike GetSharedItemWithMe, this does not check the base URI or the version
                // first.
                var url = new Uri(baseURI, "MITEZA.Services.Sharing.Service/shareditem/getManageSharedItemWithMe?sharedBy=SharedWithMe");
                String response = HTTPWebRequestClient.Get(url);
                if (response != null)
                {
                    List<SharedItemWithMe> sharedItemListResponse = new List<SharedItemWithMe>();
                    sharedItemListResponse = JsonUtilities.ParseJson<List<SharedItemWithMe>>(response);
                    if (sharedItemListResponse.Count > 0)
                    {
                        //Filter for Office Settings
                        sharedItemListResponse.RemoveAll(x => x.KeyOnlineSharingCategory != 6);
                        // The comparison has y and x swapped, which sorts newest first. An item
                        // modified later therefore ends up at index 0.
                        sharedItemListResponse.Sort(delegate (SharedItemWithMe x, SharedItemWithMe y)
                        {
                            return DateTime.Compare(DateTime.Parse(y.OnlineSharedItemDateModified), DateTime.Parse(x.OnlineSharedItemDateModified));
                        });

                        // If the category filter emptied the list, this is null, and reading Oid
                        // below throws inside the inner try. That is logged, and the method
                        // returns false.
                        var latestSharedItem = sharedItemListResponse.FirstOrDefault();

                        try
                        {
                            var lastSharedConfiguration = CoreSettings.Instance.LastSharedConfiguration;
                            var latestSharedConfiguration = latestSharedItem.Oid;
                            // A change is reported only when the newest item's oid differs from
                            // the one remembered from the last success.
                            if (lastSharedConfiguration != latestSharedConfiguration)
                            {
                                var newConfigObj = InitializeNewConfigModel(latestSharedItem);
                                if (newConfigObj != null)
                                {
                                    newConfigModelJson = JsonUtilities.ToJson(newConfigObj);
                                    // The remembered oid is updated only after a model is built. A
                                    // failed group-name lookup therefore leaves it unchanged, and
                                    // the same item is offered again on the next check.
                                    CoreSettings.Instance.LastSharedConfiguration = latestSharedConfiguration;
                                    return true;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            Logger.Default.Error("Unable to get last shared configuration.");
                        }
                    }
                }
                // Every path that does not return true reaches this point, so the out value is
                // null whenever the result is false.
                newConfigModelJson = null;
                return false;
            }
            finally
            {
                ProgressDialogueManager.Instance.Stop();
            }
        }

        public void LaunchNewConfiguration(IAdapterFactory<IOfficeToolsManagerAdapter> adapterFactory, string configDetails)
        {
            var import = new ImportSettingsView(adapterFactory, configDetails);
            import.ShowOfficeDialog(null);
        }

        public NewConfigurationModel InitializeNewConfigModel(SharedItemWithMe sharedItem)
        {
            NewConfigurationModel model = new NewConfigurationModel();

            // Only "company" and "group" get specific labels. Any other share type gets the fixed
            // fallback text.
            model.ShareType = sharedItem.GetShareType();
            model.Oid = sharedItem.Oid;
            model.LastModifiedDate = DateTime.Parse(sharedItem.OnlineSharedItemDateModified);
            model.Name = sharedItem.ProductCaption;

            if (model.ShareType == "company")
                model.Type = ResourceStrings.OfficeToolsManager_SharedSettings_CompanySetting;
            else if (model.ShareType == "group")
            {
                // A group item with no resolvable name yields no model at all, and
                // CheckForNewConfigurations then reports no change.
                if (!PopulateGroupName(sharedItem))
                {
                    return null;
                }
                model.Type = sharedItem.GroupName + " " + ResourceStrings.OfficeToolsManager_Grid_SettingsTooltip;
            }
            else
            {
                model.Type = "Shared Setting";
            }

            return model;
        }

        private bool PopulateGroupName(SharedItemWithMe SharedItemWithMe)
        {
            bool success = false;
            String response = null;
            // The group key is formatted straight into the storage object key.
            string uri = string.Format("WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsSharingGroup_{0}')", SharedItemWithMe.KeyOnlineSharingGroup);
            var url = new Uri(baseURI, uri);
            response = HTTPWebRequestClient.Get(url);
            if (response != null)
            {
                var responseObject = JsonConvert.DeserializeObject<SharingGroupDetails>(response);
                // Writes the name onto the passed item, so callers read it back from that same
                // object.
                SharedItemWithMe.GroupName = responseObject.SharingGroupName;
                success = true;
            }
            else
            {
                Logger.Default.Error("Unable to get Group.");
            }
            return success;
        }

        public SettingsInformation GetSharedSettingByOid(string oid)
        {
            // Returns only what GetServerSettingsConfigDetails cached earlier. An oid that has not
            // been fetched, or whose fetch failed, gives null.
            if (sharedSettings.ContainsKey(oid))
            {
                return sharedSettings[oid];
            }
            return null;
        }
        public string GetServerSettingsConfigDetails(String oid, bool showProgress)
        {
            // With showProgress false, no dialog is touched, so this can run inside a caller that
            // already shows its own progress.
            if (showProgress)
            {
                ProgressDialogueManager.Instance.SetStatus(ResourceStrings.SharedSettings_AcquiringSettingDetails);
                ProgressDialogueManager.Instance.Start();
            }
            try
            {
                var sharedOfficeSetting = GetSharedOfficeSettingFromDatabase(oid);
                if (sharedOfficeSetting != null)
                {
                    // The stored JSON goes through the converter before use, so the cached and
                    // filtered values are in the converted form, not as stored.
                    var versionConverter = new VersionConverter(sharedOfficeSetting.OfficeSettingsJson);
                    SettingsInformation settingsInfo = versionConverter.Convert();

                    if (!sharedSettings.ContainsKey(oid))
                    {
                        sharedSettings.Add(oid, settingsInfo);
                    }
                    else
                    {
                        sharedSettings[oid] = settingsInfo;
                    }

                    // The result lists every setting key plus the Office applications those
                    // settings touch, serialized as JSON.
                    var result = FilterSettingConfigDetails(settingsInfo);

                    return result;
                }
                else
                {
                    // A missing setting gives an error toast and a null result. The finally still
                    // stops any dialog started above.
                    Logger.Default.Error("Unable to get Settings File from database");
                    ToastNotificationManager.Instance.Show(ResourceStrings.SharedSettings_UnableToGetConfigFileError, ToastNotificationType.Error);
                }
            }
            finally
            {
                if (showProgress)
                {
                    ProgressDialogueManager.Instance.Stop();
                }
            }
            return null;
        }

        private OfficeSettingsObject GetSharedOfficeSettingFromDatabase(String oid)
        {
            OfficeSettingsObject response = null;
            // Uses the same prefix that RemoveKeyPrefix strips, so an oid produced at publish time
            // finds its stored object again here.
            string uri = string.Format("WELRINIX.Services.Storage.Service/v1/StoredObjects('OfficeToolsSharing_{0}')", oid);
            var url = new Uri(baseURI, uri);
            var responseJson = HTTPWebRequestClient.Get(url);
            if (responseJson != null)
            {
                response = JsonConvert.DeserializeObject<OfficeSettingsObject>(responseJson);
            }

            return response;
        }

        private string FilterSettingConfigDetails(SettingsInformation settingsInfo)
        {
            var values = settingsInfo.Values;

            List<String> importedConfigItems = new List<String>();
            var officeApps = new HashSet<String>();
            foreach (var value in values)
            {
                // Every value's key is listed, including keys that do not affect the application
                // set.
                importedConfigItems.Add(value.Key);
                FilterApplicationConfigDetails(value, officeApps);
            }
            ImportingJsonInformation importInformation = new ImportingJsonInformation
            {
                ImportConfigurations = importedConfigItems
            };
            if (officeApps.Count == 0) //If no apps was found in existing settings then this is a subset of existing settings (css or image only) so it applies to all apps. Default to all
            {
                officeApps.Add("PowerPoint");
                officeApps.Add("Word");
                officeApps.Add("Excel");
            }
            importInformation.OfficeApplications = officeApps.ToList();
            return JsonUtilities.ToJson(importInformation);
        }

        private void FilterApplicationConfigDetails(SettingsJsonObject settingObject, HashSet<String> officeApps)
        {
            var settingValues = settingObject.Value;

            // Only these three setting keys mark applications. Any other key adds nothing to the
            // set, which can lead to the all-apps default in FilterSettingConfigDetails.
            switch (settingObject.Key)
            {
                case "QuickKeyBindingSettings":
                    // For example, a binding dictionary that contains any Excel item key adds
                    // "Excel". If it also has no PowerPoint or Word item keys, the set stays
                    // {Excel}.
                    SettingHasApplicationChecker(settingValues, QuickKeyBindingItems.ExcelItems, officeApps, "Excel");
                    SettingHasApplicationChecker(settingValues, QuickKeyBindingItems.PowerPointItems, officeApps, "PowerPoint");
                    SettingHasApplicationChecker(settingValues, QuickKeyBindingItems.WordItems, officeApps, "Word");
                    break;

                case "ToolConfigurationSettings":
                    SettingHasApplicationChecker(settingValues, ToolConfigurationItems.ExcelItems, officeApps, "Excel");
                    SettingHasApplicationChecker(settingValues, ToolConfigurationItems.PowerPointItems, officeApps, "PowerPoint");
                    SettingHasApplicationChecker(settingValues, ToolConfigurationItems.WordItems, officeApps, "Word");
                    break;

                case "FavoriteToolsSettings":
                    SettingHasApplicationChecker(settingValues, FavoriteToolsItems.ExcelItems, officeApps, "Excel");
                    SettingHasApplicationChecker(settingValues, FavoriteToolsItems.PowerPointItems, officeApps, "PowerPoint");
                    SettingHasApplicationChecker(settingValues, FavoriteToolsItems.WordItems, officeApps, "Word");
                    break;
            }
        }

        private void SettingHasApplicationChecker(Dictionary<string, string> settingValues, List<string> appItems, HashSet<String> officeApps, String application)
        {
            foreach (String item in appItems)
            {
                // The first matching item is enough, so the method returns right after adding.
                // Adding the same application again from another setting is harmless because the
                // set ignores duplicates.
                if (settingValues.ContainsKey(item))
                {
                    officeApps.Add(application);
                    return;
                }
            }
        }

        private string RemoveKeyPrefix(String key)
        {
            // Drops the prefix plus one following character. "OfficeToolsSharing" has 18
            // characters, so "OfficeToolsSharing_42" becomes "42", and a key shorter than 19
            // characters throws.
            return key.Substring(("OfficeToolsSharing").Length + 1);
        }
    }
}
