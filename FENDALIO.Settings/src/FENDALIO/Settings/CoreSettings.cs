/*
 * Holds the add-in's user settings behind one process-wide CoreSettings object, which is created
 * lazily and takes its storage folders and security providers from the service locator. Most
 * properties read or write a named item through the static StorageFolderWrapper on every access,
 * while some keep the value in nullable fields that ClearCachedData or their own setters reset.
 * The login-session folder, the registry and embedded JSON resources supply other values, and
 * CurrentUserProfile falls back to an HTTP request against the URI given to Initialize when the
 * session has no profile. Classic MELMEFEN user validity lives in a field mirrored to storage; the
 * setter, the security folder's change handler and UpdateClassicFormulaBuilderStatus change it,
 * notify subscribers and invalidate Excel QuickKey bindings.
 */
namespace FENDALIO.Settings
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Threading;

    using Microsoft.Win32;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    using FENDALIO.Interfaces;
    using FENDALIO.Utilities;
    using FENDALIO.Utilities.Helper;
    using FENDALIO.Logging;

    using WELRINIX.Clients.Office.Common.Security;
    using WELRINIX.Clients.Office.Common.Storage.Folder;

    using MITEZA.Settings;
    using MITEZA.Settings.QuickKeySettings;
    using MITEZA.PubSub;

    using Microsoft.Practices.ServiceLocation;
    using RegistryView = Microsoft.Win32.RegistryView;
    using FENDALIO.OfficeWrappers;
    using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

    public class CoreSettings
    {
        #region Delegates/Events
        /// <summary>
        /// Signature of IsMELMEFENUserValidateEvent, which takes no arguments and is raised after a
        /// validity change has already been stored in the field and the cache.
        /// </summary>
        public delegate void IsMELMEFENUserValidateDelegate();
        public event IsMELMEFENUserValidateDelegate IsMELMEFENUserValidateEvent;
        /// <summary>
        /// Raised at the end of every SetCultureInfo call, whether or not either thread culture
        /// actually changed.
        /// </summary>
        public event EventHandler LanguageChangedEvent;
        #endregion

        #region CoreSettings Singleton Members
        
        #region Fields
        /// <summary>
        /// Backing field of Instance; it is null until the first get, or again after null is
        /// assigned through the setter.
        /// </summary>
        private static CoreSettings _instance;
        /// <summary>
        /// Guards singleton creation and is also taken by GetQuickKeyCommandID, so a lookup there
        /// waits while another thread is constructing the instance.
        /// </summary>
        private static readonly object _syncLock = new object();
        #endregion

        #region Singleton Properties
        public static CoreSettings Instance
        {
            get
            {
                // Double-checked creation: the unlocked test skips the lock once the instance
                // exists, and the second test inside the lock keeps two threads that both saw null
                // from each building one. The constructor runs under the lock and resolves
                // services, so the service locator must be configured before the first get.
                if (_instance == null)
                {
                    lock (_syncLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new CoreSettings();
                        }
                    }
                }
                return _instance;
            }
            // Replaces the shared instance without taking the lock; assigning null makes the next
            // get construct a fresh CoreSettings.
            set
            {
                _instance = value;
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Returned by ObleViaClientVersion and ObleViaFriendlyVersion when the stored version text
        /// cannot be parsed.
        /// </summary>
        private readonly Version VERSION_DEFAULT = new Version("1.0.0.0");
        /// <summary>
        /// Threshold for IsEmpowerVersion20_10_OrLater, which needs a client version strictly
        /// greater than this one.
        /// </summary>
        private readonly Version EMPOWER_20_7 = new Version("1.0.20238.1"); // The default version we get from the registry

        //Version is from 2022.05.12 on Hydra
        public static Version version_2205 = new Version("1.0.22067.0");

        #region Other Fields

        /// <summary>
        /// Login-session folder read by CurrentUserProfile, IsEKSFeatureFlagEnabled and
        /// GetLoginSessionStorageItemValue; it holds the cached profile and the switch between the
        /// v1 and v2 profile services.
        /// </summary>
        private readonly StorageFolder _loginSessionStorageFolder;
        /// <summary>
        /// Security session folder whose ItemChanged event drives the classic-user check; it also
        /// holds the melmefenExcelReleaseId item that both validity checks read.
        /// </summary>
        private readonly StorageFolder _securityStorageFolder;
        private SecurityProvider _securityProvider;
        /// <summary>
        /// Public and static, assigned again by every construction from the same service-locator
        /// call as _securityProvider; whether both refer to one object depends on the container
        /// registration.
        /// </summary>
        public static SecurityProvider _melmefenSecurityProvider;

        /// <summary>
        /// Seeded from storage in the constructor and kept in step by the IsUndoWarningDisabled
        /// setter, so reads never touch storage.
        /// </summary>
        private bool _isUndoWarningDisabled;
        /// <summary>
        /// Seeded from the persisted cache so that the setter's change test compares against the
        /// last stored validity rather than against false.
        /// </summary>
        private bool _isValidMELMEFENUser;

        /// <summary>
        /// Lazy caches for the three QuickKey switches: null means not read yet, and
        /// ClearCachedData nulls them so the next read goes back to the registry and storage.
        /// </summary>
        private bool? _enableExcelFENDALIOQuickKeys;
        private bool? _enableWordFENDALIOQuickKeys;
        private bool? _enablePptFENDALIOQuickKeys;

        private Uri _baseUri;
        /// <summary>
        /// Cached profile; it is null after ClearCachedData or when every source failed, and in
        /// both cases the next CurrentUserProfile read tries again.
        /// </summary>
        private UserProfile _userProfile;
        private OfficeToolsEnvironment _officeToolsEnvironment = OfficeToolsEnvironment.ALL;

        /// <summary>
        /// Lazy caches for the trace options; the setters null them instead of storing the new
        /// value, so the first read after a write comes from storage.
        /// </summary>
        private bool? _autoTrace;
        private bool? _traceCloseToOrigin;
        private bool? _autoRefresh;
        private bool? _traceGenerateHeaders;
        /// <summary>
        /// These page-size caches have no setter and ClearCachedData leaves them alone, so the
        /// first value read stays for the lifetime of the instance.
        /// </summary>
        private int? _traceDependentPageSize;
        private int? _traceDependentFirstpageSize;
        private string _quickKeyConflictRemindMe;
        private bool _onlyShowCusotmStyleEnabled;
        /// <summary>
        /// Kept only in memory and open to all callers; nothing in this class adds to it, clears it
        /// or persists it.
        /// </summary>
        public List<string> TooManyCustomStylesNotifiedWorkbooks = new List<string>();
        private bool _onlyShowCusotmCycleEnabled;

        /// <summary>
        /// TraceBigRangeContinueAnyway lives only in this field and is never persisted, while
        /// _traceToolMode caches a stored value once and is never reset.
        /// </summary>
        private bool? _traceBigRangeContinueAnyway;
        private TraceToolMode? _traceToolMode;
        #endregion

        /// <summary>
        /// Sets the base URI that CurrentUserProfile combines with a relative service path; if it
        /// is still null when that fallback runs, building the Uri throws inside the try, the error
        /// is logged and the profile stays null.
        /// </summary>
        public void Initialize(Uri environment)
        {
            this._baseUri = environment;
        }

        /// <summary>
        /// Resolves both storage folders and the security providers from the service locator, so
        /// construction fails if the container has not registered them. The undo flag and
        /// classic-user validity are read once into fields; afterwards only the setters and the
        /// ItemChanged handler change them.
        /// </summary>
        public CoreSettings()
        {
            _loginSessionStorageFolder = ServiceLocator.Current.GetInstance<StorageFolder>("security\\loginSession");
            _securityProvider = ServiceLocator.Current.GetInstance<SecurityProvider>();

            _securityStorageFolder = ServiceLocator.Current.GetInstance<StorageFolder>("security\\session");

            _securityStorageFolder.ItemChanged += _securityStorageFolder_ItemChanged;

            _melmefenSecurityProvider = ServiceLocator.Current.GetInstance<SecurityProvider>();

            _isUndoWarningDisabled = GetStorageItemOrDefault<bool>("undoWarningDisabled");
            _isValidMELMEFENUser = IsValidMELMEFENUserCache;
        }

        /// <summary>
        /// Virtual so a derived class can redirect storage; the constructor,
        /// IsValidMELMEFENUserCache, WrapIfError and TraceToolMode go through these adapters, while
        /// most other properties call StorageFolderWrapper directly.
        /// </summary>
        public virtual T GetStorageItemOrDefault<T>(string storageItemKey)
        {
            return StorageFolderWrapper.GetStorageItemOrDefault<T>(storageItemKey);
        }

        public virtual void SetStorageItemAdapter(string key, object value)
        {
            StorageFolderWrapper.SetStorageItem(key, value);
        }

        /// <summary>
        /// Reads from the login-session folder, passing default(T) (null, false or 0) as the
        /// fallback value.
        /// </summary>
        public virtual T GetLoginSessionStorageItemValue<T>(string key)
        {
            return StorageFolderUtilities.GetStoreItemValue<T>(_loginSessionStorageFolder, key, default(T));
        }
       
        /// <summary>
        /// Reacts only to changes of the "melmefenExcelReleaseId" item, and only ever upgrades the user
        /// to valid. A user who is already valid is never downgraded by this handler.
        /// </summary>
        private void _securityStorageFolder_ItemChanged(object sender, StorageFolderItemChangedEventArgs e)
        {
            // Items other than the release id are ignored. The id counts as valid when it is not
            // null, not empty and not the string "-1", so "-1" keeps the user invalid while "5"
            // asks the setter to mark the user valid, subject to the setter's own conditions.
            if (object.Equals(e.Item, "melmefenExcelReleaseId"))
            {
                if (!IsValidMELMEFENUser)
                {
                    IsValidMELMEFENUser = !string.IsNullOrEmpty(StorageFolderUtilities.GetStoreItemValue<string>(_securityStorageFolder, "melmefenExcelReleaseId")) && !StorageFolderUtilities.GetStoreItemValue<string>(_securityStorageFolder, "melmefenExcelReleaseId").Equals("-1");
                }
            }
        }

        /// <summary>
        /// The token checks below go through this property rather than the field, so a provider
        /// assigned here or an override in a derived class changes what IsLoggedIn and AccessToken
        /// see.
        /// </summary>
        public virtual SecurityProvider SecurityProvider
        {
            get
            {
                return _securityProvider;
            }

            set
            {
                _securityProvider = value;
            }
        }

        /// <summary>
        /// In-memory flags only; nothing in this class loads or stores them.
        /// </summary>
        public bool LegacyLanbeLioFormulasExpired { get; set; }
        public bool LegacyLanbeLioPropFormulasExpired { get; set; }

        public bool IsValidMELMEFENUserCache
        {
            // Persisted mirror of IsValidMELMEFENUser: the constructor seeds the field from it,
            // the setter writes it on every change, and UpdateClassicFormulaBuilderStatus also
            // clears it directly.
            get { return GetStorageItemOrDefault<bool>("IsValidMELMEFENUserCached"); }
            set { SetStorageItemAdapter("IsValidMELMEFENUserCached", value); }
        }

        /// <summary>
        /// The setter only acts when someone has subscribed to IsMELMEFENUserValidateEvent and the value
        /// actually changes. With no subscriber, the field, the cache and the access table are all
        /// left untouched.
        /// </summary>
        public bool IsValidMELMEFENUser
        {
            get
            {
                return _isValidMELMEFENUser;
            }
            set
            {
                // Field and cache are updated before the event, so handlers that read
                // IsValidMELMEFENUser already see the new value; the access table and the Excel
                // QuickKey bindings are refreshed only after the handlers have run.
                if (IsMELMEFENUserValidateEvent != null && _isValidMELMEFENUser != value)
                {
                    _isValidMELMEFENUser = value; 
                    IsValidMELMEFENUserCache = value;
                    IsMELMEFENUserValidateEvent();
                    // Only a change to true adds anything here, and that path reads
                    // CurrentUserProfile, which may make a network request on first use.
                    UpdateClassicMELMEFENUsersAccessTable(value);
                    MITEZA.Settings.QuickKeySettings.ExcelQuickKeyManager.Instance.InvalidateBindings();
                }
            }
        }

        public bool IsEKSFeatureFlagEnabled
        {
            get
            {
                // When the login session has no such item, the flag reads as false.
                return StorageFolderUtilities.GetStoreItemValue<bool>(_loginSessionStorageFolder, "IsEKSFeatureFlagEnabled", false);
            }
        }

        /// <summary>
        /// Records the current user's online key as a classic user when validity becomes true; a
        /// false value leaves the table as it is, so entries are never removed here. An existing
        /// key keeps its stored value, and the write back is needed because the getter hands out a
        /// freshly parsed copy.
        /// </summary>
        private void UpdateClassicMELMEFENUsersAccessTable(bool value)
        {
            if (value)
            {
                Dictionary<int, bool> dic = ClassicMELMEFENUsersCachedDic;
                if (!dic.ContainsKey(CurrentUserProfile.KeyOnlineUser))
                {
                    dic.Add(CurrentUserProfile.KeyOnlineUser, value);
                }
                ClassicMELMEFENUsersCachedDic = dic;
            }
        }

        public Dictionary<int, bool> ClassicMELMEFENUsersCachedDic
        {
            // Each get parses a new dictionary from the stored JSON, so editing the returned
            // object changes nothing until it is assigned back through the setter.
            get
            {                
                return JsonUtilities.ParseJson<Dictionary<int, bool>>(StorageFolderWrapper.GetStorageItemOrDefault<string>("ClassicMELMEFENUsers"));
            }
            set
            {            
                StorageFolderWrapper.SetStorageItem("ClassicMELMEFENUsers", value.DictionarySafeToJson());
            }
        }

        public bool EnableAutoBackupOfSettings
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<bool>("enableAutoBackUpOfSettings"); }
            set { StorageFolderWrapper.SetStorageItem("enableAutoBackUpOfSettings", value); }
        }
      
        /// <summary>
        /// Resets the three QuickKey caches and the user profile so the next read reloads them; the
        /// trace options, page sizes, remind-me value and trace mode keep their cached values.
        /// </summary>
        public void ClearCachedData()
        {
            _enableExcelFENDALIOQuickKeys = null;
            _enableWordFENDALIOQuickKeys = null;
            _enablePptFENDALIOQuickKeys = null;
            _userProfile = null;
        }

        public bool EnableFENDALIOQuickKeys
        {
            get
            {
                // The storage value is passed to the registry read as its fallback, and the result
                // is cached until ClearCachedData runs or the setter assigns a new value.
                if (!_enableExcelFENDALIOQuickKeys.HasValue)
                {
                    bool enableFENDALIOQuickKeysFromStorageAPI = StorageFolderWrapper.GetStorageItemOrDefault<bool>("enableFENDALIOQuickKeys");
                    _enableExcelFENDALIOQuickKeys = RegistryOfficeSettings.Default.GetEnableOTKeyboardShortcuts("EnableOTExcelKeyboardShortcuts", enableFENDALIOQuickKeysFromStorageAPI);
                }
                return _enableExcelFENDALIOQuickKeys.Value;
            }
            set
            {
                // The setter writes the cache and the registry only; the storage item used as the
                // fallback above is not updated.
                _enableExcelFENDALIOQuickKeys = value;
                RegistryOfficeSettings.Default.SetEnableOTKeyboardShortcuts("EnableOTExcelKeyboardShortcuts", value);
                // FENDALIO QuickKeys are fundamentally tied to the RangeBinding.OnChangedBinding which is only used for Undo/Redo for both the Excel app, so its sensitivity is compounded.
                // The consequences of one Office App getting out of sync with another are too dire to allow one Office App to alter the state of another.
                PubSubManager.NotifyBroadcast("ExcelUndoRedo:EnableFENDALIOQuickKeysUpdated", this, null);
            }
        }

        public bool EnableFENDALIOQuickKeysForWord
        {
            get
            {
                if (!_enableWordFENDALIOQuickKeys.HasValue)
                {
                    bool enableFENDALIOQuickKeysFromStorageAPI = StorageFolderWrapper.GetStorageItemOrDefault<bool>("enableFENDALIOQuickKeysWord");
                    _enableWordFENDALIOQuickKeys = RegistryOfficeSettings.Default.GetEnableOTKeyboardShortcuts("EnableOTWordKeyboardShortcuts", enableFENDALIOQuickKeysFromStorageAPI);
                }
                return _enableWordFENDALIOQuickKeys.Value;
            }
            set
            {
                // As for Excel, the cache and the registry are written but the storage item is
                // not.
                _enableWordFENDALIOQuickKeys = value;
                RegistryOfficeSettings.Default.SetEnableOTKeyboardShortcuts("EnableOTWordKeyboardShortcuts", value);
                // This toggling is handled by OfficeOtWordToolsFendalio.ResyncShortcuts(); therefore no PubSub with Undo/Redo.
            }
        }

        public bool EnableFENDALIOQuickKeysForPPT
        {
            get
            {
                if (!_enablePptFENDALIOQuickKeys.HasValue)
                {
                    bool enableFENDALIOQuickKeysFromStorageAPI = StorageFolderWrapper.GetStorageItemOrDefault<bool>("enableFENDALIOQuickKeysPPT");
                    _enablePptFENDALIOQuickKeys = RegistryOfficeSettings.Default.GetEnableOTKeyboardShortcuts("EnableOTPPTKeyboardShortcuts", enableFENDALIOQuickKeysFromStorageAPI);
                }
                return _enablePptFENDALIOQuickKeys.Value;
            }
            set
            {
                _enablePptFENDALIOQuickKeys = value;
                RegistryOfficeSettings.Default.SetEnableOTKeyboardShortcuts("EnableOTPPTKeyboardShortcuts", value);
                // This toggling is handled by OfficeOtPowerPointToolsFendalio.ResyncShortcuts(); therefore no PubSub with Undo/Redo.
            }
        }

        //keeping this because of PartialView_JsonConfigManagement.js 
        public UserProfile CurrentUserProfile
        {
            get
            {
                if (_userProfile == null)
                {
                    // A registry value of 1 at the test key skips the session store; any other
                    // value, or no value, keeps the normal lookup.
                    bool forceFallback = false;

                    // ForceUserProfileFallbackOfficeTools - Test setting, reads from HKCU program - DO NOT ADD TO THE LIVE INSTALLER
                    object forceSetting = RegistryOfficeSettings.ReadRegistryKey(Registry.CurrentUser, "Software\\ValvaLor\\ObleVia", "ForceUserProfileFallbackOfficeTools");
                    if (forceSetting != null && Convert.ToInt32(forceSetting) == 1)
                    {
                        forceFallback = true;
                    }

                    if (!forceFallback)
                    {
                        _userProfile = GetLoginSessionStorageItemValue<UserProfile>("userProfile");
                    }

                    // Reached both when the session store had no profile and when the test
                    // override skipped the store.
                    if (_userProfile == null )
                    {
                        // The version switch defaults to true when the item is absent, so the v2
                        // service is used unless the session stores false. Both endpoints are
                        // relative and are resolved against the URI passed to Initialize.
                        bool useV2 = StorageFolderUtilities.GetStoreItemValue<bool>(_loginSessionStorageFolder, "fflag_mios_enable_UserProfileV2", true);
                        string endpoint = useV2
                            ? "apisv3/userprofile-service/v2/UP?$select=keyOnlineUser,email,firstName,lastName,clientIPAddress,sharingFlags"
                            : "apisv3/security-service/v1/Context/UserProfiles/Context.GetCurrent";

                        Logger.Default.Warn($"Unable to pull UserProfile from LoginSessionStorage. Attempting to get it directly from {(useV2 ? "userprofile-service v2" : "security-service v1")} URL. (useV2: {useV2})");

                        // Any failure here, such as a network error, a null base URI or unreadable
                        // JSON, is logged and leaves _userProfile null, so the next read of the
                        // property repeats the whole lookup.
                        try
                        {
                            string mappingResponse = MITEZA.Settings.HTTPWebRequestClient.Get(new Uri(_baseUri, endpoint));
                            if (!string.IsNullOrEmpty(mappingResponse))
                            {
                                if (useV2)
                                {
                                    // The v2 payload has a different shape and is mapped onto
                                    // UserProfile by NormalizeUserProfileV2, while the v1 payload
                                    // deserializes straight into UserProfile.
                                    var userProfileV2 = JsonConvert.DeserializeObject<UserProfileV2>(mappingResponse);
                                    _userProfile = NormalizeUserProfileV2(userProfileV2);
                                }
                                else
                                {
                                    _userProfile = JsonConvert.DeserializeObject<UserProfile>(mappingResponse);
                                }
                                Logger.Default.Info("Successfully obtained UserProfile via backup URL");
                            }
                            else
                            {
                                Logger.Default.Error("Error getting UserProfile via backup URL");
                            }
                        } catch (Exception err)
                        {
                            Logger.Default.Error(err, "Error getting UserProfile from service URL");
                        }
                    }
                }
                return _userProfile;
            }
        }

        /// <summary>
        /// Converts a v2 profile into the UserProfile shape used elsewhere, with exactly one
        /// OnlineAccount built from the sharing flag list. A null source gives null, and a null
        /// flag list is treated as empty, which leaves every sharing value off.
        /// </summary>
        private static UserProfile NormalizeUserProfileV2(UserProfileV2 source)
        {
            if (source == null)
            {
                return null;
            }

            var sharingFlags = source.SharingFlags ?? new List<int>();

            return new UserProfile
            {
                KeyOnlineUser = source.KeyOnlineUser,
                Email = source.Email,
                FirstName = source.FirstName,
                LastName = source.LastName,
                ClientIPAddress = source.ClientIPAddress,
                SharingIsEnabled = sharingFlags.Contains(21),
                OnlineAccounts = new List<OnlineAccount>
                {
                    new OnlineAccount
                    {
                        // The user-account value is 2 when flag 7 is present, else 1 when flag 2
                        // is present, else 0. For flags [2, 7] the test for 7 wins and gives 2;
                        // for [1, 21] the result is SharingIsEnabled true, account value 1 and
                        // user-account value 0.
                        SharingEnabledOnAccount = sharingFlags.Contains(1) ? 1 : 0,
                        SharingEnabledOnUserAccount = sharingFlags.Contains(7) ? 2 : (sharingFlags.Contains(2) ? 1 : 0)
                    }
                }
            };
        }

        public string Currency
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<string>("currency"); }
        }

        public virtual bool IsLoggedIn
        {
            get
            {
                // A null or empty access token counts as logged out.
                return !string.IsNullOrEmpty(SecurityProvider.AccessToken);
            }
        }

        public bool IsMELMEFENLoggedIn
        {
            get
            {
                // Same emptiness test as IsLoggedIn, applied to the MELMEFEN token.
                return !string.IsNullOrEmpty(SecurityProvider.MelmefenAccessToken);
            }
        }

        public virtual string AccessToken
        {
            get
            {
                // An empty token becomes null, so callers get either a non-empty token or null;
                // MelmefenAccessToken below returns the provider's value unchanged.
                if (IsLoggedIn)
                {
                    return SecurityProvider.AccessToken;
                }
                return null;
            }
        }

        public virtual string MelmefenAccessToken
        {
            get
            {
                return SecurityProvider.MelmefenAccessToken;
            }
        }

        /// <summary>
        /// The zoom, font and shape step properties store under keys that differ from their names,
        /// such as decreaseZoomBy; the shape steps are floats and the others are ints.
        /// </summary>
        public int DecreaseZoomPercentage
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<int>("decreaseZoomBy"); }
            set { StorageFolderWrapper.SetStorageItem("decreaseZoomBy", value); }
        }

        public int IncreaseZoomPercentage
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<int>("increaseZoomBy"); }
            set { StorageFolderWrapper.SetStorageItem("increaseZoomBy", value); }
        }

        public int DecreaseFontSize
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<int>("decreaseFontBy"); }
            set { StorageFolderWrapper.SetStorageItem("decreaseFontBy", value); }
        }

        public int IncreaseFontSize
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<int>("increaseFontBy"); }
            set { StorageFolderWrapper.SetStorageItem("increaseFontBy", value); }
        }

        public float DecreaseShapeSize
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<float>("decreaseShapeBy"); }
            set { StorageFolderWrapper.SetStorageItem("decreaseShapeBy", value); }
        }

        public float IncreaseShapeSize
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<float>("increaseShapeBy"); }
            set { StorageFolderWrapper.SetStorageItem("increaseShapeBy", value); }
        }

        public LinkingChartSizeModes LinkingChartSizeMode
        {
            get
            {
                // A stored "Ratio" is migrated by rewriting it as the Matched name and saving it
                // back, so later reads skip this branch. Enum.Parse ignores case here, and a name
                // that is not in LinkingChartSizeModes throws ArgumentException.
                string value = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingChartSizeMode");
                if (value.Equals("Ratio"))
                {
                    value = LinkingChartSizeModes.Matched.ToString();
                    StorageFolderWrapper.SetStorageItem("linkingChartSizeMode", value);
                }
                return (LinkingChartSizeModes)Enum.Parse(typeof(LinkingChartSizeModes), value, true);
            }
        }

        public LinkingTableSizeModes LinkingTableSizeMode
        {
            get 
            {
                // Unlike the chart mode, no old value is migrated; the stored name is parsed
                // case-insensitively.
                string value = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingTableSizeMode");
                return (LinkingTableSizeModes)Enum.Parse(typeof(LinkingTableSizeModes), value, true);
            }
        }

        public LinkingFontColors RecolorFontColorsProperty
        {
            get
            {
                // Deserialized on each get, so every caller receives a new object, and there is no
                // setter to save changes made to it.
                return JsonConvert.DeserializeObject<LinkingFontColors>(StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingReColorFontColorsData"));
            }
        }

        public bool GridLinesEnabled
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("linkingExcelGridlinesEnabled");
            }
        }

        public bool GridLinesOn
        {
            get
            {
                // The stored state matters only while gridlines are enabled. The text is
                // upper-cased, so "Visible" and "visible" both give true; HIDDEN, any other text
                // and a disabled setting all give false.
                if (GridLinesEnabled == true)
                {
                    string retValue = StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingExcelGridlinesOn").ToUpper();
                    switch (retValue)
                    {
                        case "HIDDEN":
                            {
                                return false;
                            }
                        case "VISIBLE":
                            {
                                return true;
                            }
                    }
                }
                return false;
            }
        }

        public OfficeWrapperEnums.ExcelPictureAppearance CopyType
        {
            get
            {
                // Stored as "1" or "2"; any other text, for example "3", falls back to Screen,
                // which is also what the setter writes "1" for.
                switch (StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingCopyType").ToUpper())
                {
                    case "1":
                        return OfficeWrapperEnums.ExcelPictureAppearance.Screen;
                    case "2":
                        return OfficeWrapperEnums.ExcelPictureAppearance.Print;
                }
                return OfficeWrapperEnums.ExcelPictureAppearance.Screen;
            }

            set
            {
                // Every value other than Screen, Print included, is stored as "2".
                if (value.Equals(OfficeWrapperEnums.ExcelPictureAppearance.Screen))
                {
                    StorageFolderWrapper.SetStorageItem("linkingCopyType", "1");
                }
                else
                {
                    StorageFolderWrapper.SetStorageItem("linkingCopyType", "2");
                }
            }
        }

        public LinkingFillColors RecolorFillColorsProperty
        {
            get
            {
                return JsonConvert.DeserializeObject<LinkingFillColors>(StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingReColorFillColorsData"));
            }
        }

        /// <summary>
        /// True marks the user valid through the setter. False first clears the persisted cache,
        /// then recomputes validity from the release id with the same test as the ItemChanged
        /// handler; for example, id "-1" with a subscriber attached turns a valid user invalid,
        /// while with no subscriber only the cache changes.
        /// </summary>
        public void UpdateClassicFormulaBuilderStatus(bool value)
        {
            //value= true means that user plays as a valid Classic MELMEFEN User
            if (value)
            {
                IsValidMELMEFENUser = true;
            }
            else
            {
                IsValidMELMEFENUserCache = false;
                IsValidMELMEFENUser = !string.IsNullOrEmpty(StorageFolderUtilities.GetStoreItemValue<string>(_securityStorageFolder, "melmefenExcelReleaseId")) && !StorageFolderUtilities.GetStoreItemValue<string>(_securityStorageFolder, "melmefenExcelReleaseId").Equals("-1");
            }
        }

        public bool AutoColorOnEntryEnabled
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("autoColorOnEntryEnabled");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("autoColorOnEntryEnabled", value);
            }
        }

        public bool DontAutoColorDates
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("autoColorDatesCheckBox");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("autoColorDatesCheckBox", value);
            }
        }

        /// <summary>
        /// Reads a stored string under whatever key the caller passes, rather than a fixed key like
        /// the neighbouring properties.
        /// </summary>
        public string GetSizeAndPositionSettings(string key)
        {
            return StorageFolderWrapper.GetStorageItemOrDefault<string>(key);
        }

        public string SizeAndPositionConfigurationSettings
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("sizeAndPositionObjects");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("sizeAndPositionObjects", value);
            }
        }

        public string ApplySizeAndPositionSettings
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("applySizeAndPositionSettings");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("applySizeAndPositionSettings", value);
            }
        }

        public string ApplyTextFormatSettings
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("applyTextFormatSettings");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("applyTextFormatSettings", value);
            }
        }

        public Dictionary<string, FENDALIO.Interfaces.TextFormat> SavedWordTextFormatSettings
        {
            get
            {
                // Parsed anew on each get and written with DictionarySafeToJson on set, in the
                // same way as the classic users table.
                return JsonUtilities.ParseJson<Dictionary<string, FENDALIO.Interfaces.TextFormat>>(StorageFolderWrapper.GetStorageItemOrDefault<string>("savedWordTextFormatSettings"));
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("savedWordTextFormatSettings", value.DictionarySafeToJson());
            }
        }

        /// <summary>
        /// Must be assigned before ObleViaClientVersion or ObleViaFriendlyVersion is read, because
        /// both dereference it.
        /// </summary>
        public OfficeApiSettings OfficeApiSettings { get; set; }

        public Version ObleViaClientVersion
        {
            get
            {
                Version version;
                if(Version.TryParse(OfficeApiSettings.ClientVersion, out version))
                {
                    return version;
                }
                return VERSION_DEFAULT; // Provide a default version if the registry is corrupt
            }
        }

        public Version ObleViaFriendlyVersion
        {
            get
            {
                Version version;
                if (Version.TryParse(OfficeApiSettings.FriendlyClientVersion, out version))
                {
                    return version;
                }
                return VERSION_DEFAULT; // Provide a default version if the registry is corrupt
            }
        }

        #region Version Support

        public virtual bool IsEmpowerVersion20_10_OrLater
        {
            get
            {
                // Reads the singleton rather than this object. The comparison is strict and
                // component-wise: 1.0.20238.1 itself gives false, while 1.0.20238.2 or 1.0.22067.0
                // give true.
                if (Instance.ObleViaClientVersion > EMPOWER_20_7)
                {
                    return true;
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// This determines how we serialize files to JSON, but we need to know if we're loading an older version to fix our default positioning in the import process
        /// </summary>
        public float ImportExportVersion
        {
            // Version 2.0 determines that we have anchored positioned linking charts.
            // Version 1.6 determines that we have a compilation of iFrames (chart, tables, and appendixes) and that we might have anchored positioned linking charts.
            // Version 1.5 determines that we have left/top positioning in text boxes.
            get { return 2.0f; }
        }

        /// <summary>
        /// Enumerates the font families installed on the machine on every call and returns their
        /// names in the collection's order.
        /// </summary>
        public List<string> GetNativeFontNamesList()
        {
            List<string> fontList = new List<string>();
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection();
            foreach (var font in fonts.Families)
            {
                fontList.Add(font.Name);
            }
            return fontList;
        }

        public bool DontAutoColorText
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("autoColorTextCheckBox");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("autoColorTextCheckBox", value);
            }
        }

        public string GetDefaultSettings()
        {
            // Starts from the base defaults dictionary; if the resource is absent,
            // GetResourceAsString returns null before any keys are set.
            Dictionary<string, string> defaultSettings = JsonConvert.DeserializeObject<Dictionary<string, string>>(GetResourceAsString("Resources.DefaultSettings.json"));

            // Assigning by key adds the entry when the base file lacks it and replaces it
            // otherwise. The values are the raw text of separate JSON resources, so they end up as
            // JSON strings nested inside the serialized result rather than as objects.
            defaultSettings["excelKeyBindings"] = GetResourceAsString("Resources.DefaultExcelKeyBindings.json");
            defaultSettings["powerPointKeyBindings"] = GetResourceAsString("Resources.DefaultPowerPointKeyBindings.json");
            defaultSettings["wordKeyBindings"] = GetResourceAsString("Resources.DefaultWordKeyBindings.json");

            defaultSettings["excelQuickKeyCycleSettings"] = GetResourceAsString("Resources.DefaultExcelQuickKeyCycleSettings.json");
            defaultSettings["pptQuickKeyCycleSettings"] = GetResourceAsString("Resources.DefaultPowerPointQuickKeyCycleSettings.json");

            return JsonConvert.SerializeObject(defaultSettings, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
        }

        public event VoidEventHandler SettingsImported;

        /// <summary>
        /// Set when imported settings replace the stored ones; the QuickKey action maps rebuild
        /// their cycles and clear it.
        /// </summary>
        public bool IsQuickKeySettingsCacheOutdated { get; set; }

        /// <summary>
        /// The auto-colour cycle as the defaults resource holds it, for the settings UI to show.
        /// </summary>
        public string GetDefaultAutoColorCycleSettingsJsonForUI()
        {
            // Throws KeyNotFoundException if the defaults resource has no autoColorSettings entry.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(GetResourceAsString("Resources.DefaultSettings.json"))["autoColorSettings"];
        }

        /// <summary>
        /// A host's QuickKey bindings as the settings UI shows and edits them: every binding its
        /// QuickKey manager routes by, with its enabled state.
        /// </summary>
        public string GetExcelKeyBindingsJsonForUI()
        {
            return GetKeyBindingsJsonForUI(ExcelQuickKeyManager.Instance);
        }

        public string GetPowerPointKeyBindingsJsonForUI()
        {
            return GetKeyBindingsJsonForUI(PowerPointQuickKeyManager.Instance);
        }

        public string GetWordKeyBindingsJsonForUI()
        {
            return GetKeyBindingsJsonForUI(WordQuickKeyManager.Instance);
        }

        /// <summary>
        /// The bindings the settings UI saves (as it reads them) replace the host's bindings and are
        /// stored.
        /// </summary>
        public void UpdateExcelQuickKeyBindings(string keyBindingsJson)
        {
            UpdateQuickKeyBindings(ExcelQuickKeyManager.Instance, keyBindingsJson);
        }

        public void UpdatePowerPointQuickKeyBindings(string keyBindingsJson)
        {
            UpdateQuickKeyBindings(PowerPointQuickKeyManager.Instance, keyBindingsJson);
        }

        public void UpdateWordQuickKeyBindings(string keyBindingsJson)
        {
            UpdateQuickKeyBindings(WordQuickKeyManager.Instance, keyBindingsJson);
        }

        /// <summary>
        /// Wraps the manager's current bindings, taken from the dictionary values, in a
        /// QuickKeyBindings object; removeEmptyElements is passed so that empty members are dropped
        /// from the JSON.
        /// </summary>
        private static string GetKeyBindingsJsonForUI(QuickKeyManager manager)
        {
            return JsonUtilities.ToJson(new QuickKeyBindings { BindingsList = manager.KeyBindingsByCommandId.Values.ToList() }, removeEmptyElements: true);
        }

        /// <summary>
        /// The whole map is replaced, not merged, so a binding that is absent from the JSON is gone
        /// from the manager afterwards.
        /// </summary>
        private static void UpdateQuickKeyBindings(QuickKeyManager manager, string keyBindingsJson)
        {
            manager.KeyBindingsByCommandId = JsonConvert.DeserializeObject<QuickKeyBindings>(keyBindingsJson).ToCommandIdMap();
        }

        internal void OnSettingsImported()
        {
            // The outdated flag is set before the event fires, so handlers already see it; with no
            // subscriber only the flag changes.
            IsQuickKeySettingsCacheOutdated = true;
            if (SettingsImported != null)
            {
                SettingsImported();
            }
        }

        public int GetQuickKeyCommandID(IDictionary<int, QuickKeyBinding> quickKeyBindings, string keymask)
        {
            // Returns the command id of the first binding whose key mask equals keymask exactly,
            // with case-sensitive ordinal comparison. With no match, FirstOrDefault yields a
            // default pair, so the result is 0; an empty dictionary also gives 0. The lock is the
            // singleton lock, which is shared with instance creation.
            lock (_syncLock)
            {
                return quickKeyBindings.FirstOrDefault(quickKeyBinding => quickKeyBinding.Value.KeyMask == keymask).Key;
            }
        }

        public bool IsUndoWarningDisabled
        {
            get
            {
                return _isUndoWarningDisabled; 
            }
            set
            {
                // Yeah, this looks weird, but don't remove these 3 lines...  they're essential for this need.
                string jsonString = JsonConvert.SerializeObject(value, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
                _isUndoWarningDisabled = value;
                // The stored item is the JSON text of the flag, "true" or "false", while the field
                // keeps the bool; the constructor reads this item back with
                // GetStorageItemOrDefault<bool>.
                StorageFolderWrapper.SetStorageItem("undoWarningDisabled", jsonString);
            }
        }

        /// <summary>
        /// Resource names are prefixed with "MITEZA.Settings." and looked up in the executing
        /// assembly. A missing resource or an IOException gives null, and other exceptions
        /// propagate.
        /// </summary>
        public static string GetResourceAsString(string resourcePath)
        {
            try
            {
                // With the prefix, a call with "Resources.DefaultSettings.json" looks up
                // "MITEZA.Settings.Resources.DefaultSettings.json" in the assembly that contains
                // this code.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("MITEZA.Settings." + resourcePath))
                {
                    if (stream == null)
                    {
                        // Just return null, we shouldn't assume this resource is critical.
                        return null;
                    }
                    using (StreamReader sr = new StreamReader(stream))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }            
            catch (IOException)
            {             
                return null;
            }
        }
        #region Tracer Methods
        public bool TraceOptionAutoTrace
        {
            get
            {
                // Read once from storage and then cached; the setter clears the cache, so the next
                // get re-reads the value just stored.
                if (!_autoTrace.HasValue)
                {
                    _autoTrace = StorageFolderWrapper.GetStorageItemOrDefault<bool>("traceOptionAutoTrace");
                }
                return _autoTrace.Value;
            }
            set
            {
                _autoTrace = null;
                StorageFolderWrapper.SetStorageItem("traceOptionAutoTrace", value);
            }
        }

        public bool TraceOptionCloseToOrigin
        {
            get
            {
                // Same read-once, clear-on-write caching as TraceOptionAutoTrace.
                if (!_traceCloseToOrigin.HasValue)
                {
                    _traceCloseToOrigin = StorageFolderWrapper.GetStorageItemOrDefault<bool>("traceOptionCloseToOrigin");
                }
                return _traceCloseToOrigin.Value;
            }
            set
            {
                _traceCloseToOrigin = null;
                StorageFolderWrapper.SetStorageItem("traceOptionCloseToOrigin", value);
            }
        }

        public bool TraceOptionAutoRefresh
        {
            get
            {
                if (!_autoRefresh.HasValue)
                {
                    // Backed by the storage key traceOptionRefresh.
                    _autoRefresh = StorageFolderWrapper.GetStorageItemOrDefault<bool>("traceOptionRefresh");
                }
                return _autoRefresh.Value;
            }
            set
            {
                _autoRefresh = null;
                StorageFolderWrapper.SetStorageItem("traceOptionRefresh", value);
            }
        }

        public bool TraceOptionGenerateHeaders
        {
            get
            {
                if (!_traceGenerateHeaders.HasValue)
                {
                    _traceGenerateHeaders = StorageFolderWrapper.GetStorageItemOrDefault<bool>("traceOptionGenerateHeaders");
                }
                return _traceGenerateHeaders.Value;
            }
            set
            {
                _traceGenerateHeaders = null;
                StorageFolderWrapper.SetStorageItem("traceOptionGenerateHeaders", value);
            }
        }

        public int TraceDependentPageSize
        {
            get
            {
                if (!_traceDependentPageSize.HasValue)
                {
                    // Cached on first read, with no setter and no reset in this class.
                    _traceDependentPageSize = StorageFolderWrapper.GetStorageItemOrDefault<int>("traceDependentPageSize");
                }
                return _traceDependentPageSize.Value;
            }
        }

        public int TraceDependentFirstPageSize
        {
            get
            {
                if (!_traceDependentFirstpageSize.HasValue)
                {
                    _traceDependentFirstpageSize = StorageFolderWrapper.GetStorageItemOrDefault<int>("traceDependentFirstPageSize");
                }
                return _traceDependentFirstpageSize.Value;
            }
        }

        public Interfaces.QuickKeySettings DeserializeQuickKeySetting(string jsonData)
        {
            Interfaces.QuickKeySettings result = new Interfaces.QuickKeySettings();

            // Null, empty or whitespace input gives an empty QuickKeySettings instead of null, but
            // the JSON text "null" still deserializes to null.
            if (!string.IsNullOrWhiteSpace(jsonData))
            {
                result = JsonConvert.DeserializeObject<Interfaces.QuickKeySettings>(jsonData);
            }

            return result;
        }
        #endregion


        public int NotifyMaxUnusedCustomStyles
        {
            get
            {
                //Default is 1000. If there are 50 templates added (each with 10 style customizations) it should be good
                string registryPath = @"Software\ValvaLor\OfficeTools";
                string registryValueName = "NotifyMaxUnusedCustomStyles";
                // The current user's hive is checked first, then the local machine's; 1000 is used
                // when neither has the key or the value cannot be converted to int.
                return GetRegistryValue(registryPath, registryValueName, 1000);
            }
        }

        #region GetRegistryValue
        public T GetRegistryValue<T>(string registryKey, string registryValueName, T defaultValue)
        {
            T val = defaultValue;
            try
            {
                // Opens the current-user hive in the 64-bit view on 64-bit Windows and in the
                // 32-bit view otherwise. The local-machine hive is tried only when the subkey is
                // absent here, so a current-user subkey that lacks the value gives defaultValue
                // without checking the other hive.
                using (RegistryKey hklmKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(registryKey))
                {
                    if (hklmKey != null)
                    {
                        // GetValue returns defaultValue when the name is absent, and
                        // Convert.ChangeType converts whatever object it returns: a DWORD 500 read
                        // as int gives 500, while a string "abc" makes ChangeType throw and the
                        // catch returns defaultValue.
                        val = (T)Convert.ChangeType((hklmKey.GetValue(registryValueName, defaultValue)), typeof(T));
                    }
                    else
                    {
                        using (RegistryKey hkcuKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(registryKey))
                        {
                            if (hkcuKey != null)
                            {
                                val = (T)Convert.ChangeType((hkcuKey.GetValue(registryValueName, defaultValue)), typeof(T));     // throws InvalidCastException if someone decides to put an int in the registry.  This is probably best.
                            }
                        }
                    }
                }
            }
            catch (Exception) // InvalidCastException if someone put the wrong data type in the registry - HLMCU isn't caught above
            {
                // Any exception, whether from opening keys, permissions or conversion, falls back
                // to defaultValue.
                val = defaultValue;
            }
            return val;
        }

        #endregion

        #region Wrap properties for Word and Excel
        public string WrapIfError
        {
            // Uses the overridable adapters and the key "WrapIfError", which is a separate storage
            // item from "wrapIfIsError" used by WrapIfIsError below.
            get { return GetStorageItemOrDefault<string>("WrapIfError"); }
            set { SetStorageItemAdapter("WrapIfError", value); }
        }
        #endregion

        #region Default link Settings in Office Tools
        // Excel
        public string DefaultLinkTypeForRange
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("linkRangeAs");
            }
        }

        public string DefaultLinkTypeForSingleCell
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("linkSingleCellAs");
            }
        }

        //Word
        public string GetDefaultSwapPositions
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("whenSwapPositions");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("whenSwapPositions", value);
            }
        }

        //Paste
        public string CustomPasteSettings
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("customPasteSettings");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("customPasteSettings", value);
            }
        }

        public string CorporateFontColors
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingCorporateFontColors");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("linkingCorporateFontColors", value);
            }
        }

        public string CorporateFillColors
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingCorporateFillColors");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("linkingCorporateFillColors", value);
            }
        }

        public string CorporateLineColors
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("linkingCorporateLineColors");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("linkingCorporateLineColors", value);
            }
        }
        #endregion

        /// <summary>
        /// An empty string, the default, uses the stored application language, or keeps the current
        /// cultures if that language is blank. Any other non-null string must be a valid culture
        /// name, or the CultureInfo constructor throws CultureNotFoundException. Null aligns the
        /// formatting culture with the current UI culture and clears ResourceStrings.Culture.
        /// </summary>
        public void SetCultureInfo(string cultureString ="")
        {
            Thread currentThread = Thread.CurrentThread;
            var currentCultureInfo = currentThread.CurrentCulture;
            var currentCultureUIInfo = currentThread.CurrentUICulture;

            if (cultureString == string.Empty)
            {
                // The stored language is read through CoreSettings.Instance rather than through
                // this object.
                if ((!string.IsNullOrWhiteSpace(CoreSettings.Instance.OfficeApplicationLanguage)))
                {
                    currentCultureInfo = currentCultureUIInfo = new System.Globalization.CultureInfo(CoreSettings.Instance.OfficeApplicationLanguage);
                }
            }
            else if (cultureString != null)
            {
                currentCultureInfo = currentCultureUIInfo = new System.Globalization.CultureInfo(cultureString);
            }
            else
            {
                currentCultureInfo = currentThread.CurrentUICulture;
                MITEZA.Localization.ResourceStrings.Culture = null;
            }

            // Each culture is assigned only when its name differs. In the null case, with
            // CurrentCulture en-US and UI culture de-DE, the first test sets CurrentCulture and
            // ResourceStrings.Culture to de-DE, so the clear only lasts when both cultures already
            // match. When both change, ResourceStrings.Culture ends on the UI culture.
            if (currentThread.CurrentCulture.ToString() != currentCultureInfo.ToString())
            {
                MITEZA.Localization.ResourceStrings.Culture = currentCultureInfo;
                currentThread.CurrentCulture = currentCultureInfo;
            }
       
            if (currentThread.CurrentUICulture.ToString() != currentCultureUIInfo.ToString())
            {
                MITEZA.Localization.ResourceStrings.Culture = currentCultureUIInfo;
                currentThread.CurrentUICulture = currentCultureUIInfo;
            }

            this.LanguageChangedEvent?.Invoke(this, new EventArgs());
        }

        public string OfficeApplicationLanguage
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("applicationLanguage");
            }
        }
        
        /// <summary>
        /// The default font and its size are held in memory only; nothing in this class loads or
        /// saves them.
        /// </summary>
        public string ExcelApplicationDefaultFont
        {
            get;
            set;
        }

        public double ExcelApplicationDefaultFontSize
        {
            get;
            set;
        }

        public string LastActiveConfiguration
        {
            get { return StorageFolderWrapper.GetStorageItemOrDefault<string>("LastActiveConfiguration"); }
            set { StorageFolderWrapper.SetStorageItem("LastActiveConfiguration", value); }
        }

        public string LastSharedConfiguration
        {
            // Stored under the key LastSavedConfiguration.
            get { return StorageFolderWrapper.GetStorageItemOrDefault<string>("LastSavedConfiguration"); }
            set { StorageFolderWrapper.SetStorageItem("LastSavedConfiguration", value); }
        }

        public MITEZA.Settings.DefaultCellProperties DefaultCellProperties
        {
            get
            {
                // The key comes from a field on StorageFolderWrapper rather than from a literal,
                // and the JSON is parsed anew on each get.
                return JsonUtilities.ParseJson<MITEZA.Settings.DefaultCellProperties>(StorageFolderWrapper.GetStorageItemOrDefault<string>(StorageFolderWrapper._defaultCellProperties));
            }
        }

        #region CloudLinking
        public List<CloudLinkingDirectorySetting> BuildCloudDirectoriesFromIsolatedStorage()
        {
            // Returns five entries in fixed order: Box, Google Drive, Dropbox, OneDrive and
            // SharePoint. Each is parsed from its own stored JSON and then given a
            // StringToLookForInPath value. The SharePoint marker "OneDrive -" also contains
            // "OneDrive", so a path holding it matches both markers, and OneDrive comes first in
            // the list.
            List<CloudLinkingDirectorySetting> cloudDirectorySettings = new List<CloudLinkingDirectorySetting>();

            CloudLinkingDirectorySetting boxInfo = JsonUtilities.ParseJson<CloudLinkingDirectorySetting>(StorageFolderWrapper.GetStorageItemOrDefault<string>("cloudLinkingBox"));
            // Setting the marker dereferences the parsed object, so each stored item has to parse
            // to a non-null setting.
            boxInfo.StringToLookForInPath = "Box";
            CloudLinkingDirectorySetting googleDriveInfo = JsonUtilities.ParseJson<CloudLinkingDirectorySetting>(StorageFolderWrapper.GetStorageItemOrDefault<string>("cloudLinkingGoogleDrive"));
            googleDriveInfo.StringToLookForInPath = "Google Drive";
            CloudLinkingDirectorySetting dropBoxInfo = JsonUtilities.ParseJson<CloudLinkingDirectorySetting>(StorageFolderWrapper.GetStorageItemOrDefault<string>("cloudLinkingDropbox"));
            dropBoxInfo.StringToLookForInPath = "Dropbox";
            CloudLinkingDirectorySetting oneDriveInfo = JsonUtilities.ParseJson<CloudLinkingDirectorySetting>(StorageFolderWrapper.GetStorageItemOrDefault<string>("cloudLinkingOneDrive"));
            oneDriveInfo.StringToLookForInPath = "OneDrive";
            CloudLinkingDirectorySetting sharePointInfo = JsonUtilities.ParseJson<CloudLinkingDirectorySetting>(StorageFolderWrapper.GetStorageItemOrDefault<string>("cloudLinkingSharePoint"));
            sharePointInfo.StringToLookForInPath = "OneDrive -";
            
            cloudDirectorySettings.Add(boxInfo);
            cloudDirectorySettings.Add(googleDriveInfo);
            cloudDirectorySettings.Add(dropBoxInfo);
            cloudDirectorySettings.Add(oneDriveInfo);
            cloudDirectorySettings.Add(sharePointInfo);

            return cloudDirectorySettings;
        }

        public bool CloudLinkingDoNotShowDialog
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("cloudLinkingDoNotShowDialog");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("cloudLinkingDoNotShowDialog", value);
            }
        }
        #endregion

        public bool ShowMelmefenAutoTraceWarning
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("showMelmefenAutoTraceWarning");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("showMelmefenAutoTraceWarning", value);
            }
        }

        #region Launch website
        /// <summary>
        /// These three launch strings are read and written directly under launchWebsite1 to
        /// launchWebsite3.
        /// </summary>
        public string LaunchWebsite1
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("launchWebsite1");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("launchWebsite1", value);
            }
        }

        public string LaunchWebsite2
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("launchWebsite2");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("launchWebsite2", value);
            }
        }

        public string LaunchWebsite3
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("launchWebsite3");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("launchWebsite3", value);
            }
        }
        #endregion

        /// <summary>
        /// This customzes the message the user gets when a conflict is detected
        /// Currently, this is ONLY used in quickKeyConflick filty. If this needs to be change, look at ConflictCheck.vb in OfficeOtCommon
        /// </summary>
        public string QuickKeyConflictRemindMe
        {
            //"show", "snooze", "doNotShow"
            get
            {
                // The value is cached only when storage returns non-null, so a null stored value
                // is read again on each get; the setter writes both the cache and storage.
                if (_quickKeyConflictRemindMe == null)
                {
                    _quickKeyConflictRemindMe = StorageFolderWrapper.GetStorageItemOrDefault<string>("quickKeyConflictRemindMe");
                }
                return _quickKeyConflictRemindMe;
            }
            set
            {
                _quickKeyConflictRemindMe = value;
                StorageFolderWrapper.SetStorageItem("quickKeyConflictRemindMe", value);
            }
        }

        public bool EnableF1Key
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("enableF1Key");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("enableF1Key", value);
            }
        }

        public bool OnlyShowCusotmStyleEnabled
        {
            get
            {
                // These two flags and the environment below are held in memory only and start from
                // false and ALL with each new instance.
                return _onlyShowCusotmStyleEnabled;
            }
            set
            {
                _onlyShowCusotmStyleEnabled = value;
            }
        }

        public bool OnlyShowCusotmCycleEnabled
        {
            get
            {
                return _onlyShowCusotmCycleEnabled;
            }
            set
            {
                _onlyShowCusotmCycleEnabled = value;
            }
        }

        public OfficeToolsEnvironment OfficeToolsEnvironment
        {
            get
            {
                return _officeToolsEnvironment;
            }
            set
            {
                _officeToolsEnvironment = value;
            }
        }
        public bool ImportLatestAutobackupSetting
        {
            get
            {
                //by setting import_setting_from_appdata to True we are making sure to import the locall stored setting
                //(% appdata%\MELMEFEN\Office\Common.Security.StorageRoot\userSettings) instead of the backedup user setting
                //UserSettingsConnector_OnlineSettings (gets called on OmsImportSettingsClicked)
                return StorageFolderWrapper.GetStorageItemOrDefault<bool>("ImportLatestAutobackupSetting");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("ImportLatestAutobackupSetting", value);
            }
        }

        public string WrapIfIsZero
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("wrapIfIsZero");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("wrapIfIsZero", value);
            }
        }

        public string WrapIfIsError
        {
            get
            {
                return StorageFolderWrapper.GetStorageItemOrDefault<string>("wrapIfIsError");
            }
            set
            {
                StorageFolderWrapper.SetStorageItem("wrapIfIsError", value);
            }
        }

        public List<string> ContentLibraryUserGroups
        {
            // Stored as JSON text; each get returns a newly deserialized list, so changes must be
            // assigned back to be saved.
            get { return JsonConvert.DeserializeObject<List<string>>(StorageFolderWrapper.GetStorageItemOrDefault<string>("contentLibraryUserGroups")); }
            set { var data = JsonConvert.SerializeObject(value); StorageFolderWrapper.SetStorageItem("contentLibraryUserGroups", data); }
        }

        public bool? TraceBigRangeContinueAnyway
        {
            get
            {
                return _traceBigRangeContinueAnyway;
            }

            set
            {
                _traceBigRangeContinueAnyway = value;
            }
        }

        public TraceToolMode TraceToolMode
        {
            get
            {
                if (!_traceToolMode.HasValue)
                {
                    // The stored int is cast to TraceToolMode without a range check, so a number
                    // with no named member still gives an enum value; the result is cached for the
                    // life of the instance.
                    _traceToolMode = (TraceToolMode)GetStorageItemOrDefault<int>("traceToolMode");
                }
                return _traceToolMode.Value;
            }
        }
    }
}
