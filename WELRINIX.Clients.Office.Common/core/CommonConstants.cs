/*
 * Gathers the Office client's fixed values as compile-time constants in one static class with no
 * behaviour or state. Most are string keys naming settings, stored tokens, registry values,
 * folders and providers; four are integers, and a few are namespace, path and format literals.
 * Other code uses these names instead of repeating the literals. Because every member is const,
 * its value is copied into each assembly that references it when that assembly compiles, so a
 * changed value reaches another assembly only after it is rebuilt. Names and values do not always
 * agree, so anything matching raw text must go by the value.
 */
namespace WELRINIX.Clients.Office.Common
{
    public static class CommonConstants
    {
        public const int SchemaTimeout = 3000;
        /// <summary>
        /// Office 2010 carries internal major version 14. Office uses the same number, as "14.0",
        /// in its registry paths, such as the {0} slot of KeyOfficeLocation.
        /// </summary>
        public const int Office2010MajorVersion = 14;

        public const string WELRINIXOfficePrefix = "welrinix";
        public const string WELRINIXOfficeNamespace = "http://www.vendor.example/applications/office";

        /// <summary>
        /// These are the ribbon customUI XML namespaces of Office 2007 and Office 2010. Office 2010
        /// and later still accept the 2007 one, but elements added in 2010, such as context menus
        /// and the backstage view, only exist under the 2009/07 namespace.
        /// </summary>
        public const string OfficeRibbonNamespaceOffice2007 = "http://schemas.microsoft.com/office/2006/01/customui";
        public const string OfficeRibbonNamespaceOffice2010 = "http://schemas.microsoft.com/office/2009/07/customui";

        /// <summary>
        /// These are relative paths to WebView2 fixed-version runtime folders, one per processor
        /// architecture. Both embed the same runtime build, so they change together. Being
        /// relative, each has to be joined to a base folder, or it resolves against the current
        /// directory.
        /// </summary>
        public const string EdgeX86Path = @"MSEdge\Microsoft.WebView2.FixedVersionRuntime.144.0.3719.93.x86";
        public const string EdgeX64Path = @"MSEdge\Microsoft.WebView2.FixedVersionRuntime.144.0.3719.93.x64";

        /// <summary>
        /// These two scope names equal the last segments of SecurityLocalFolder and
        /// SecuritySessionFolder further down.
        /// </summary>
        public const string LocalName = "local";
        public const string SessionName = "session";
        /// <summary>
        /// Each of the three menu groups has a base name plus Dev, Stg and Rel variants made by
        /// appending the suffix to the base value, e.g. Menu → MenuDev, MenuStg, MenuRel. The
        /// context menu name has no such variants.
        /// </summary>
        public const string UserInterfaceMenuName = "Menu";
        public const string UserInterfaceMenuNameDev =  "MenuDev";
        public const string UserInterfaceMenuNameStg =  "MenuStg";
        public const string UserInterfaceMenuNameRel =  "MenuRel";
        public const string UserInterfaceOfficeToolsMenuName = "OfficeToolsMenu";
        public const string UserInterfaceOfficeToolsMenuNameDev =  "OfficeToolsMenuDev";
        public const string UserInterfaceOfficeToolsMenuNameStg =  "OfficeToolsMenuStg";
        public const string UserInterfaceOfficeToolsMenuNameRel =  "OfficeToolsMenuRel";
        public const string UserInterfaceOfficeToolsAndMioMenuName = "OfficeToolsAndMioMenu";
        public const string UserInterfaceOfficeToolsAndMioMenuNameDev =  "OfficeToolsAndMioMenuDev";
        public const string UserInterfaceOfficeToolsAndMioMenuNameStg =  "OfficeToolsAndMioMenuStg";
        public const string UserInterfaceOfficeToolsAndMioMenuNameRel =  "OfficeToolsAndMioMenuRel";
        public const string UserInterfaceContextMenuName = "ContextMenu";

        /// <summary>
        /// These values are identifiers ending in "Caption", not display text. The first one's
        /// value spells WELRINIX in capitals, while the constant's name does not.
        /// </summary>
        public const string UserInterfaceWelrinixFinancial = "WELRINIXFinancialCaption";
        public const string UserInterfaceCloseDialogWarning = "CloseDialogWarningCaption";
        public const string UserInterfaceCloseCriticalDialogWarning = "CloseCriticalDialogWarningCaption";
        public const string UserInterfaceWELRINIXOfficeDisabled = "WELRINIXOfficeDisabledCaption";
        public const string UserInterfaceCIQSCREENRefreshError = "CIQSCREENRefreshErrorCaption";
        public const string UserInterfaceCIQSCREENUnLinkError = "CIQSCREENUnLinkErrorCaption";

        /// <summary>
        /// Here each value equals its constant's name. QueryProviderName and FormulaProviderName
        /// further down do not follow this: their values carry a "Common" prefix.
        /// </summary>
        public const string UserInterfaceProvider = "UserInterfaceProvider";
        public const string SettingsProvider = "SettingsProvider";
        public const string FunctionsProvider = "FunctionsProvider";

        /// <summary>
        /// Folder values are relative Windows paths with backslash separators and no leading
        /// separator. Path.Combine(@"C:\data", DownloadsCurrentFolder) gives
        /// C:\data\downloads\current.
        /// </summary>
        public const string DownloadsCurrentFolder = @"downloads\current";
        public const string DownloadsResourceFolder = @"downloads\resources";
        public const string DownloadsMetadataFolder = @"downloads\metadata";
        public const string SecurityLocalFolder = @"security\local";
        public const string SecuritySessionFolder = @"security\session";

        /// <summary>
        /// The login session folder is a third sibling under "security", beside the local and
        /// session folders above.
        /// </summary>
        public const string LoginSessionFolder = @"security\loginSession";
        /// <summary>
        /// Access token, expiry and refresh token form a trio of key names. The melmefen-prefixed
        /// trio below repeats the pattern under different names, so the two sets never share an
        /// entry.
        /// </summary>
        public const string SecurityAccessTokenName = "accessToken";
        public const string SecurityAccessTokenExpires = "accessTokenExpires";
        public const string SecurityRefreshTokenName = "refreshToken";

        /// <summary>
        /// Same pattern under a melmefen prefix. The persistent refresh token has a key separate from
        /// melmefenRefreshToken, so the two are stored apart.
        /// </summary>
        public const string SecurityMelmefenAccessTokenName = "melmefenAccessToken";
        public const string SecurityMelmefenAccessTokenExpires = "melmefenAccessTokenExpires";
        public const string SecurityMelmefenRefreshToken = "melmefenRefreshToken";
        public const string SecurityPersistentMelmefenRefreshToken = "persistentMelmefenRefreshToken";
        /// <summary>
        /// The JWT pair lists expiry before name, the reverse of the order used above. The keys
        /// themselves are independent.
        /// </summary>
        public const string SecurityJwtTokenExpires = "jwtTokenExpires";
        public const string SecurityJwtTokenName = "jwtToken";
        

        /// <summary>
        /// Like the token entries, these two are key names only; no client id or secret value is
        /// held here.
        /// </summary>
        public const string SecurityClientId = "clientId";
        public const string SecurityClientSecret = "clientSecret";

        /// <summary>
        /// This key alone is a braced GUID-form string rather than a readable word, so it must be
        /// copied character for character. It is a different key from SecurityAccessTokenName, so
        /// it names a separate entry.
        /// </summary>
        public const string SharedClipboardSecurityAccessTokenName = "{14719706-D523-4BFC-9890-0669D589EF37}";

        /// <summary>
        /// Key names for proxy credentials; the melmefen-prefixed proxy keys further down are separate
        /// names and share nothing with these.
        /// </summary>
        public const string ProxyUsernameName = "proxyUsername";
        /// <summary>
        /// This is not a proxy key: the summary above attaches only to ProxyUsernameName, and this
        /// entry merely sits among the proxy names. The other plain proxy keys are
        /// ProxyPasswordName, ProxyCredentialsValidName, ProxyAddress, ProxyPort and ProxyHost.
        /// </summary>
        public const string ExcelLaunchTime = "excelLaunchTime";
        public const string ProxyPasswordName = "proxyPassword";
        public const string ProxyCredentialsValidName = "proxyCredentialsValid";
        public const string InactiveRibbonError = "inactiveRibbonError";
        public const string NumberOfExcelProcesses = "numberOfExcelProcesses";
        public const string EventViewerLogs = "eventViewerLogs";
        public const string MELMEFENCommunicationError = "melmefenCommunicationError";
        public const string ExcelSessionsProcessIds = "ExcelSessionsProcessIds";
        public const string UnparentedProcess = "unparentedProcess";
        public const string UnparentedProcessesAlreadyUploaded = "UnparentedProcessesAlreadyUploaded";
        public const string AddinsStatus = "addinsStatus";
        /// <summary>
        /// Enable and disable are two separate keys per add-in rather than one value with two
        /// states, so each is read and written on its own.
        /// </summary>
        public const string MELMEFENProAddinEnabledManually = "MELMEFENProAddinEnabledManually";
        public const string MELMEFENProAddinDisabledManually = "MELMEFENProAddinDisabledManually";
        public const string OfficetoolsAddinEnabledManually = "OfficetoolsAddinEnabledManually";
        public const string OfficetoolsAddinDisabledManually = "OfficetoolsAddinDisabledManually";
        /// <summary>
        /// This is a registry path under a hive, with a {0} placeholder for composite formatting.
        /// string.Format(KeyOfficeLocation, "16.0") gives
        /// Software\Microsoft\Office\16.0\Excel\Options; the caller supplies the hive and the
        /// version text.
        /// </summary>
        public const string KeyOfficeLocation = @"Software\Microsoft\Office\{0}\Excel\Options";
        /// <summary>
        /// This is a single value name, not a path. The verbatim prefix changes nothing because the
        /// text has no backslash.
        /// </summary>
        public const string StartScreenKeyName = @"DisableBootToOfficeStart";
        /// <summary>
        /// This value has the dotted ProgID form under which a COM add-in class is registered.
        /// </summary>
        public const string MelmefenProComAddinProgId = "WELRINIX.Clients.Office.Excel.ExcelAddIn";
        public const string ProxyAddress = "proxyAddress";
        public const string ProxyPort = "proxyPort";
        /// <summary>
        /// This is the melmefen proxy set: user name, password, address, port, a do-not-use flag
        /// and a preference. Its values are distinct from the plain proxy keys above.
        /// </summary>
        public const string MelmefenProxyUserName = "melmefenProxyUsername";
        public const string MelmefenProxyPassword = "melmefenProxyPassword";
        public const string MelmefenProxyAddress = "melmefenProxyAddress";
        public const string MelmefenProxyPort = "melmefenProxyPort";
        public const string MelmefenDoNotUseProxy = "melmefenDoNotUseProxy";
        /// <summary>
        /// Unlike its neighbours, this value lacks the melmefen prefix, and the constant's name
        /// starts in lower case. The exact spelling "disableProxy" is what any match must use.
        /// </summary>
        public const string melmefenDisableProxyPreferenceKey = "disableProxy";
        public const string melmefenProxyPreference = "melmefenProxyPreference";

        /// <summary>
        /// The names say LanbeLio but the values say melmefen. The same holds for the ExcelLanbeLio
        /// and OfficeLanbeLio constants further down. LanbeLioHostName and the SettingsLanbeLio
        /// URIs keep LanbeLio in their values.
        /// </summary>
        public const string LegacyLanbeLioFormulasExpired = "melmefenFormulasExpired";
        public const string LegacyLanbeLioPropFormulasExpired = "melmefenPropFormulasExpired";

        public const string SettingsSchemaUriName = "SchemaUri";
        public const string SettingsFunctionsUriName = "FunctionsUri";
        /// <summary>
        /// DataUri and DataUri2 are separate keys, so the two addresses are stored side by side
        /// rather than one replacing the other.
        /// </summary>
        public const string SettingsDataUriName = "DataUri";
        public const string SettingsDataUriNameV2 = "DataUri2";
        public const string SettingsGenixDataUri = "DataUriGenix";
        public const string SettingsGenixDelegatedFunctions = "GenixDelegatedFunctions";

        public const string LaunchDarklyEnabled = "LaunchDarklyEnabled";
        public const string LaunchDarklyMobileId = "LaunchDarklyMobileId";

        public const string LoggingServiceUri = "LoggingServiceUri";
        public const string SettingsStorageUriNameNonEKS = "StorageUriNonEKS";
        public const string SettingsStorageUriName = "StorageUri";
        public const string IsEKSFeatureFlagEnabled = "IsEKSFeatureFlagEnabled";

        public const string SettingsErrorsUriName = "ErrorsUri";

        public const string SettingsLanbeLioLoginUri = "LanbeLioLoginUri";
        /// <summary>
        /// The value is singular ("LanbeLioSettingUri") although the constant's name is plural. It
        /// is still a different key from LanbeLioSettingsServiceUri two lines down.
        /// </summary>
        public const string SettingsLanbeLioSettingsUri = "LanbeLioSettingUri";
        public const string SettingsLanbeLioDataUri = "LanbeLioDataUri";
        public const string SettingsLanbeLioSettingsServiceUri = "LanbeLioSettingsServiceUri";
        public const string SettingsLanbeLioCIQSCREENServiceUri = "LanbeLioCIQSCREENServiceUri";
        public const string SettingsLanbeLioClickThroughServiceUri = "LanbeLioClickThroughServiceUri";

        public const string SettingsUriReplacementsJson = "UriReplacementsJson";
        public const string SettingsConfigurationName = "ConfigurationName";
        public const string CriticalPromptFrequencyMinutes = "CriticalPromptFrequencyMinutes";
        public const string DataSendReceiveTimeoutInterval = "DataSendReceiveTimeoutInterval";
        public const string LegacyDataSendReceiveTimeoutInterval = "LegacyDataSendReceiveTimeoutInterval";

        /// <summary>
        /// The two folders nest in opposite order: settings\office versus legacy\settings.
        /// </summary>
        public const string OfficeSettingsFolder = @"settings\office";
        public const string LegacySettingsFolder = @"legacy\settings";

        public const string OfficeAllowDataRequests = "allowDataRequests";
        public const string OfficeAllowDataRequestsExceptLarge = "allowDataRequestsExceptLarge";
        public const string OfficeEnableDataRefreshOverwritePrompt = "enableOverwriteDataRefreshPrompt";
        public const string OfficeApplicationLanguage = "applicationLanguage";
        public const string OfficeCurrency = "currency";
        public const string OfficeToolsIncreaseZoomBy = "increaseZoomBy";
        public const string OfficeToolsDecreaseZoomBy = "decreaseZoomBy";
        public const string OfficeToolsIncreaseFontBy = "increaseFontBy";
        public const string OfficeToolsDecreaseFontBy = "decreaseFontBy";
        /// <summary>
        /// The Excel quick-key flag has no suffix, while PowerPoint and Word get PPT and Word
        /// suffixes, so there are three independent keys.
        /// </summary>
        public const string OfficeToolsEnableFENDALIOQuickKeys = "enableFENDALIOQuickKeys";
        public const string OfficeToolsEnableFENDALIOQuickKeysPPT = "enableFENDALIOQuickKeysPPT";
        public const string OfficeToolsEnableFENDALIOQuickKeysWord = "enableFENDALIOQuickKeysWord";
        public const string OfficeMagnitude = "magnitude";
        public const string OfficeWelrinixRecommendedConversion = "welrinixRecommendedConversion";
        public const string OfficeConversionMode = "conversionMode";
        public const string IndustryClassification = "industryClassification";
        public const string OfficeMeasurementUnit = "measurementUnit";
        public const string OfficeDataLanguage = "dataLanguage";
        /// <summary>
        /// The setting key "nullValue" and the value name "DisplayNullValueAs" are different names
        /// for the same subject, so each place must use its own one.
        /// </summary>
        public const string OfficeNullValue = "nullValue";
        public const string OfficeNullValueRegistryKey = "DisplayNullValueAs";
        public const string OfficeReportingBasis = "reportingBasis";
        public const string OfficeDateComparison = "dateComparison";
        public const string OfficeFunctionsExtensionProperties = "extensionProperties";
        public const string QueryDirectory = "queryDirectory";
        public const string SaveSetting = "saveSetting";
        public const string SaveSetting159 = "saveSetting159";


        public const string FunctionErrorsFolder = @"errors\functions";

        public const string ErrorsName = "errors";
        public const string FunctionDescriptorsName = "FunctionDescriptors";

        /// <summary>
        /// This equals the 256 that ProtectedDataCryptoStreamFactory passes to GetAlgorithm as a
        /// literal. That class does not read this constant, so changing one leaves the other as it
        /// is.
        /// </summary>
        public const int SymmetricAlgorithmKeySize = 256;
        public const string AppCacheFolder = "appCache";
        public const string ContentName = "Content";
        public const string NextName = "Next";

        public const string QueryProviderName = "CommonQueryProvider";
        public const string FormulaProviderName = "CommonFormulaProvider";

        public const int MaxConcurrentCriticalOperations = 8;

        public const string OfficeStateFolder = @"office\state";

        public const string Selection = "selection";

        public const string CellSelectionModeEnabled = "cellSelectionModeEnabled";

        public const string RedirectsFolder = "redirects";
        /// <summary>
        /// The map folder nests inside RedirectsFolder: redirects\map.
        /// </summary>
        public const string RedirectsMapFolder = @"redirects\map";

        public const string Version = "version";
        public const string MachineKey = "Machine";

        public const string ForceLocalQueries = "ForceLocalQueries";
        public const string DisableCIQUDF = "DisableCIQUDF";
        public const string EnableUnifiedAutoAddin = "EnableUnifiedAutoAddin";
        public const string EnvironmentRegistryKey = "Environment";
        public const string EnvironmentConfiguration = "EnvironmentConfiguration";

        public const string StorageFormat = "StorageFormat";
        public const string FileStorageFormat = "FileStorageFormat";
        public const string StorageScope = "StorageScope";

        public const string MaxLogFileSize = "MaxLogFileSize";
        public const string MaxLogFileCount = "MaxLogFileCount";
        public const string LogLevel = "LogLevel";

        public const string LinkingChartSizeMode = "linkingChartSizeMode";
        public const string LinkingTableSizeMode = "linkingTableSizeMode";

        public const string LinkRangeAs  = "linkRangeAs";
        public const string LinkSingleCellAs = "linkSingleCellAs";

        public const string UICultureOverride = "UICultureOverride";

        /// <summary>
        /// All eight DependencyRTree keys share one prefix; the values equal the constants' names.
        /// </summary>
        public const string DependencyRTreeFilePageSize = "DependencyRTreeFilePageSize";
        public const string DependencyRTreeFileThreshold = "DependencyRTreeFileThreshold";
        public const string DependencyRTreeFillFactor = "DependencyRTreeFillFactor";
        public const string DependencyRTreeIndexCapacity = "DependencyRTreeIndexCapacity";
        public const string DependencyRTreeLeafCapacity = "DependencyRTreeLeafCapacity";
        public const string DependencyRTreeRandomEvictionsBufferSize = "DependencyRTreeRandomEvictionsBufferSize";
        public const string DependencyRTreeRandomEvictionsBufferWriteThrough = "DependencyRTreeRandomEvictionsBufferWriteThrough";
        public const string DependencyRTreeVariant = "DependencyRTreeVariant";

        public const string MaxFunctionRequestCost = "MaxFunctionRequestCost";
        public const string MaxLegacyFunctionRequests = "MaxLegacyFunctionRequests";
        public const string MaxConcurrentFunctionRequests = "MaxConcurrentFunctionRequests";
        public const string EnableStrictRefreshScope = "EnableStrictRefreshScope";
        public const string EnableSNLxlFunctionNames = "EnableSNLxlFunctionNames";
        public const string EnableResponseStreaming = "EnableResponseStreaming";
        public const string EnableRemoteResults = "EnableRemoteResults";
        public const string EnableRemoteWindows = "EnableRemoteWindows";
        public const string RemoteHostCloseDelay = "RemoteHostCloseDelay";
        public const string RemoteHostCallbackFrequency = "RemoteHostCallbackFrequency";
        public const string MinimumRequiredIEVersion = "MinimumRequiredIEVersion";
        public const string BrowserHostMaxLoadInterval = "BrowserHostMaxLoadInterval";
        public const string BrowserHostBackgroundMaxLoadInterval = "BrowserHostBackgroundMaxLoadInterval";
        /// <summary>
        /// The stored text is "Overide" with one r, unlike the constant's name, so a raw-string
        /// lookup has to use that spelling.
        /// </summary>
        public const string BrowserHostBackgroundMaxLoadIntervalOverride = "BrowserHostBackgroundMaxLoadIntervalOveride";
        public const string WaitTimeForWebview2ProcessCreation = "WaitTimeForWebview2ProcessCreation";
        public const string BrowserHostMaxHibernation = "BrowserHostMaxHibernation";
        /// <summary>
        /// These names echo the WCF binding properties MaxReceivedMessageSize and
        /// MaxBufferPoolSize, with separate buffered and streamed sizes.
        /// </summary>
        public const string WcfMaxReceivedMessageSizeBuffered = "WcfMaxReceivedMessageSizeBuffered";
        public const string WcfMaxReceivedMessageSizeStreamed = "WcfMaxReceivedMessageSizeStreamed";
        public const string WcfMaxBufferPoolSize = "WcfMaxBufferPoolSize";
        /// <summary>
        /// These two names echo the two arguments of ThreadPool.SetMaxThreads: worker threads and
        /// completion port threads.
        /// </summary>
        public const string MaxThreadPoolWorkerThreads = "MaxThreadPoolWorkerThreads";
        public const string MaxThreadPoolCompletionPortThreads = "MaxThreadPoolCompletionPortThreads";
        public const string StartBackgroundProcessor = "StartBackgroundProcessor";
        public const string DataChannelMaxPrivateBytesLimit32 = "DataChannelMaxPrivateBytesLimit32";
        public const string SubmitErrorReports = "SubmitErrorReports";
        public const string MaximumDialogForceCloseAttempts = "MaximumDialogForceCloseAttempts";
        public const string BrowserZoomFactor = "BrowserZoomFactor";
        public const string CompactMemoryOnInvokeAction = "CompactMemoryOnInvokeAction";
        /// <summary>
        /// The prefix includes the colon. Text such as "CUS:X" starts with it, while "CUS X" does
        /// not; its length is 4.
        /// </summary>
        public const string UserDefinedFormulaPrefix = "CUS:";
        public const string LoginSessionLegacyExcelReleaseId = "melmefenExcelReleaseId";
        /// <summary>
        /// Key names for the melmefen credentials; as with the proxy entries, no credential value is
        /// held here.
        /// </summary>
        public const string OfficeLanbeLioUsername = "melmefenUsername";
        public const string OfficeLanbeLioPassword = "melmefenPassword";
        public const string ExcelLanbeLioConversionMode = "melmefenConversionMode";
        public const string ExcelLanbeLioCurrencyType = "melmefenCurrency";
        public const string ExcelLanbeLioFilingType = "melmefenFilingType";
        public const string ExcelLanbeLioRestatedFlag = "melmefenRestatedFlag";
        public const string ExcelLanbeLioEstimatesDataVendorId = "melmefenEstimatesDataVendorId";
        public const string ExcelLanbeLioUploadCurrency = "melmefenUploadCurrency";
        public const string ExcelLanbeLioUploadUnit = "melmefenUploadUnit";
        public const string OfficeLanbeLioAttachCreate = "melmefenAttachCreate";
        public const string ExcelLanbeLioPropDefaultDataSource = "melmefenPropDefaultDataSource";
        public const string ExcelLanbeLioTimeZoneUTCOffset = "melmefenTimeZoneUTCOffset";
        public const string LanbeLioHostName = "LanbeLioHostName";
        public const string ProxyHost = "proxyHost";
        public const string ExcelKeyBindings = "excelKeyBindings";
        /// <summary>
        /// ExcelKeyFavorite and ExcelKeyFavorites further down differ only by a trailing "s" and
        /// are two separate keys.
        /// </summary>
        public const string ExcelKeyFavorite = "excelKeyFavorite";
        public const string PowerPointKeyBindings = "powerPointKeyBindings";
        public const string WordKeyBindings = "wordKeyBindings";
        public const string IsLegacySettingsDownloaded = "isLegacySettingDownloaded";
        public const string IntializeDefaultsTrigger = "initializeDefaultsTrigger";
        public const string ExcelDataRefreshScope = "dataRefreshScope";
        public const string ExcelPromptForOverwrite = "melmefenPromptForOverwrite";
        /// <summary>
        /// These are separate keys: one for whether gridline formatting is enabled, one for whether
        /// gridlines are on.
        /// </summary>
        public const string LinkingIsTableGridlinesFormattingEnabled = "linkingExcelGridlinesEnabled";
        public const string LinkingTableGridlinesOn = "linkingExcelGridlinesOn";
        public const string LinkingForceUsersToAcceptQuickLinkSettings = "linkingForceUsersToAcceptQuickLinkSettings";
        public const string LinkingPowerPointRangePasteButtonScope = "linkingPowerPointRangePasteButtonScope";
        public const string LinkingPowerPointSingleCellPasteButtonScope = "linkingPowerPointSingleCellPasteButtonScope";
        public const string LinkingWordRangePasteButtonScope = "linkingWordRangePasteButtonScope";
        public const string LinkingWordPathDetectionExcludedPaths = "linkingWordPathDetectionExcludedPaths";
        public const string LinkingPowerPointUpdateButtonScope = "linkingPowerPointUpdateButtonScope";
        public const string LinkingPowerPointMaintainAspectRatio2 = "linkingPowerPointMaintainAspectRatio2";
        public const string LinkingWordMaintainAspectRatio2 = "linkingWordMaintainAspectRatio2";
        public const string LinkingWordSingleCellPasteButtonScope = "linkingWordSingleCellPasteButtonScope";
        public const string LinkingWordUpdateButtonScope = "linkingWordUpdateButtonScope";
        public const string LinkingIsTableTextFormattingEnabled = "linkingIsTableTextFormattingEnabled";
        public const string LinkingTableTextColor = "linkingTableTextColor";
        public const string LinkingIsTableTextExceptionColorEnabled = "linkingIsTableTextExceptionColorEnabled";
        public const string LinkingTableTextColorException = "linkingTableTextColorException";
        public const string LinkingCopyType = "linkingCopyType";
        public const string LinkingUndoWarningAdjustRowColumnDisabled = "linkingUndoWarningAdjustRowColumnDisabled";
        /// <summary>
        /// Several constants lacking the Linking name prefix still carry a "linking" value prefix.
        /// The others are WordDefaultTemplatePath, ExcelDefaultTemplatePath and
        /// ExcelDefaultTemplateEnabled.
        /// </summary>
        public const string PowerPointPathDetectionExcludedPaths = "linkingPowerPointPathDetectionExcludedPaths";
        public const string LinkingPromptWhenLoadingScenarios = "linkingPromptWhenLoadingScenarios";
        public const string LinkingUndoWarningDisabled = "linkingUndoWarningDisabled";
        public const string LinkingNamedRangeExpirationDays = "linkingNamedRangeExpirationDays";
        public const string LinkingHighNamedRangesNumberWarning = "linkingHighNamedRangesNumberWarning";
        public const string LinkingWordDefaultTemplateEnabled = "linkingWordDefaultTemplateEnabled";
        public const string WordDefaultTemplatePath = "linkingWordDefaultTemplatePath";
        public const string ExcelDefaultTemplatePath = "linkingExcelDefaultTemplatePath";
        public const string ExcelDefaultTemplateEnabled = "linkingExcelDefaultTemplateEnabled";
        public const string TraceOptionAutoPosition = "traceOptionAutoPosition";
        /// <summary>
        /// The value drops "Auto": it is "traceOptionRefresh", not "traceOptionAutoRefresh".
        /// </summary>
        public const string TraceOptionAutoRefresh = "traceOptionRefresh";
        public const string TraceOptionAutoTrace = "traceOptionAutoTrace";
        public const string TraceOptionCloseToOrigin = "traceOptionCloseToOrigin";
        public const string TraceOptionGenerateHeaders = "traceOptionGenerateHeaders";
        /// <summary>
        /// Dependents and precedents each get two keys: a page size and a separate first-page size.
        /// </summary>
        public const string TraceDependentPageSize = "traceDependentPageSize";
        public const string TraceDependentFirstPageSize = "traceDependentFirstPageSize";
        public const string TracePrecedentPageSize = "tracePrecedentPageSize";
        public const string TracePrecedentFirstPageSize = "tracePrecedentFirstPageSize";
        public const string FillColorsCycleSettings = "fillColorsCycleSettings";
        public const string LinkingReColorFillColorsData = "linkingReColorFillColorsData";
        public const string LinkingReColorFontColorsData = "linkingReColorFontColorsData";
        public const string LinkingPreserveFontColorOption = "linkingPreserveFontColorOption";
        public const string LinkingPreserveFontColors = "linkingPreserveFontColors";
        public const string LinkingFillColor = "linkingFillColor";
        public const string LinkingFillColorOption = "linkingFillColorOption";
        public const string LinkingFontColor = "linkingFontColor";
        public const string LinkingFontColorOption = "linkingFontColorOption";
        public const string LinkingPreserveFillColorOption = "linkingPreserveFillColorOption";
        public const string LinkingPreserveFillColors = "linkingPreserveFillColors";
        public const string LinkingCorporateFontColors  = "linkingCorporateFontColors";
        public const string LinkingCorporateFillColors   = "linkingCorporateFillColors";
        public const string LinkingCorporateLineColors   = "linkingCorporateLineColors";
        public const string LinkingCorporateChartColors  = "linkingCorporateChartColors";
        public const string AutoColorDatesCheckBox = "autoColorDatesCheckBox";
        public const string AutoColorTextCheckBox = "autoColorTextCheckBox";
        public const string HorizontalAlignmentCycleSettings = "horizontalAlignmentCycleSettings";
        public const string ExcelQuickKeyCycleSettings = "excelQuickKeyCycleSettings";
        public const string PptQuickKeyCycleSettings = "pptQuickKeyCycleSettings";
        public const string AutoColorSettings = "autoColorSettings";
        public const string UndoWarningDisabled = "undoWarningDisabled";

        public const string ThrottleInvalidateRibbonMilliseconds = "ThrottleInvalidateRibbonMilliseconds";

        public const string PubSubSharedClipboardThrottleMilliseconds = "PubSubSharedClipboardThrottleMilliseconds";
        
        public const string OfficeToolsIncreaseShapeBy = "increaseShapeBy";
        public const string OfficeToolsDecreaseShapeBy = "decreaseShapeBy";
        public const string WhenSwapPositions = "whenSwapPositions";
        public const string EnableAutoBackUpOfSettings = "enableAutoBackUpOfSettings";
        public const string SizeAndPositionObjects = "sizeAndPositionObjects";
        public const string ApplySizeAndPositionSettings = "applySizeAndPositionSettings";
        public const string ApplyTextFormatSettings = "applyTextFormatSettings";
        public const string EmpowerUpdateSettings = "empowerUpdateSettings";
        public const string CustomPasteSettings = "customPasteSettings";

        public const string SAMLSettingsKeyName = "SAMLSettings";
        public const string SAMLURLKeyName = "SAMLUrl";
        public const string SAMLLoginHeight = "LoginHeight";
        public const string SAMLLoginWidth = "LoginWidth";

        public const string ExcelKeyFavorites = "excelKeyFavorites";
        public const string PowerPointKeyFavorites = "powerPointKeyFavorites";
        public const string WordKeyFavorites = "wordKeyFavorites";
        public const string EnvironmentUri = "environmentUri";
        
        public const string ExcelCustomFormatCycles = "ExcelCustomFormatCycles";
        public const string ExcelCustomFormatStyles = "ExcelCustomFormatStyles";

        public const string LastSavedConfiguration = "LastSavedConfiguration";
        public const string LastActiveConfiguration = "LastActiveConfiguration";
        public const string EnableIterationRefresh = "EnableIterationRefresh";
        public const string CloudLinkingOneDrive = "cloudLinkingOneDrive";
        public const string CloudLinkingSharePoint = "cloudLinkingSharePoint";
        public const string CloudLinkingBox = "cloudLinkingBox";
        public const string CloudLinkingDropbox = "cloudLinkingDropbox";
        public const string CloudLinkingGoogleDrive = "cloudLinkingGoogleDrive";
        public const string CloudLinkingDoNotShowDialog = "cloudLinkingDoNotShowDialog";
        public const string ShowMelmefenAutoTraceWarning = "showMelmefenAutoTraceWarning";
        public const string EnablePrecedentsCall = "EnablePrecedentsCall";
        
        /// <summary>
        /// These are three numbered slots with one key each. A fourth would need its own constant.
        /// </summary>
        public const string LaunchWebsite1 = "launchWebsite1";
        public const string LaunchWebsite2 = "launchWebsite2";
        public const string LaunchWebsite3 = "launchWebsite3";

        public const string QuickKeyConflictRemindMe = "quickKeyConflictRemindMe";

        public const string SavedWordTextFormatSettings = "savedWordTextFormatSettings";

        public const string EnableRemoteDebugging = "enableRemoteDebugging";

        /// <summary>
        /// The value reads "enableAllowBackgroundFix" although the constant's name says Disallow.
        /// Code matches on the value.
        /// </summary>
        public const string EnableDisallowBackgroundFix = "enableAllowBackgroundFix";
        public const string EnableF1Key = "enableF1Key";

        public const string LanbeLioClickThroughParameters = "LanbeLioClickThroughParameters";

        public const string ImportLatestAutobackupSetting = "ImportLatestAutobackupSetting";

        /// <summary>
        /// WrapIfIsError and WrapIfError are distinct keys, differing in "Is" and in the case of
        /// the first letter.
        /// </summary>
        public const string WrapIfIsError = "wrapIfIsError";
        public const string WrapIfIsZero = "wrapIfIsZero";
        public const string WrapIfError = "WrapIfError";
        public const string ContentLibraryUserGroups = "contentLibraryUserGroups";
        public const string BuildEnvironmentIsQA = "BuildEnvironmentIsQA";
        public const string IsValidMELMEFENUserCached = "IsValidMELMEFENUserCached";
        public const string ClassicMELMEFENUsers = "ClassicMELMEFENUsers";

        /// <summary>
        /// The value names do not follow the constant names: EnableRefreshProgressBar and
        /// EnableClientFunctionsRefreshOnLoad.
        /// </summary>
        public const string RegistryValueNameRefreshProgressBarEnabled = "EnableRefreshProgressBar";
        public const string RegistryValueNameRefreshClientFunctionsOnWorkbookOpen = "EnableClientFunctionsRefreshOnLoad";
        public const string UseLegacyNamedRangeFormat = "UseLegacyNamedRangeFormat";
        public const string AdditionalBrowserArguments = "AdditionalBrowserArguments";
        public const string WebView2RuntimeKeyName = "WebView2RuntimeVersion";
        public const string WebView2AllowSingleSignOnKeyName = "WebView2AllowSingleSignOn";
        public const string EnableWebView2ProcessFailedLogging = "EnableWebView2ProcessFailedLogging";
        public const string UseEvergreenWebview2ForDebug = "UseEvergreenWebview2ForDebug";
        public const string UseInvoke3ForRefresh = "UseInvoke3ForRefresh";
        public const string UseInvoke3ForRequestId = "UseInvoke3ForRequestId";
        public const string UseChildProcessTracker = "UseChildProcessTracker";
        public const string UseMultiThreadingConfigForRefresh = "UseMultiThreadingConfigForRefresh";

        public const string MelmefenProFFlagServiceEnabled = "MelmefenProFFlagServiceEnabled";
        public const string SettingsMelmefenProFFlagServiceDataUri = "FFlagServiceDataUri";
        public const string SettingsMELMEFENProFeatureFlagProjectId = "SettingsMELMEFENProFeatureFlagProjectId";
        public const string MELMEFENProFeatureFlagBypassCacheItems = "MELMEFENProFeatureFlagBypassCacheItems";

        //this is a regkey to enable/disable Office custom right click menu
        public const string EnableOfficeCustomRightClickMenu = "EnableOfficeCustomRightClickMenu";

        public const string BackgroundWindowLoadErrorText = "BackgroundWindowLoadErrorText";
        public const string ShowBackgroundWindow = "ShowBackgroundWindow";

        /// <summary>
        /// The value has an "On" prefix that the constant's name lacks.
        /// </summary>
        public const string SavePerformanceOptimizationEnabled = "OnSavePerformanceOptimizationEnabled";

        public const string AllowedFunctionsForEditFormula = "AllowedFunctionsForEditFormula";
        public const string EnableRightClickEditDefaultValue = "EnableRightClickEditDefaultValue";
        public const string EnableMELMEFENRightClickEditDefaultValue = "EnableMELMEFENRightClickEditDefaultValue";
        public const string RetiredPluginCutoffExceptions = "RetiredPluginCutoffExceptions";
        
        public const string LocalOverrideUseRemoteHosts = "LocalOverrideUseRemoteHosts";
        public const string DisableRemoteHosts = "DisableRemoteHosts";
        public const string OMSDataSendReceiveTimeoutInterval = "OMSDataSendReceiveTimeoutInterval";
        public const string EnableMFEErrorWindow = "EnableMFEErrorWindow";
        public const string RemoveO365UDFPrefixesOnOpen = "RemoveO365UDFPrefixesOnOpen";
    }
}
