/*
 * Declares the contract for reading, saving, publishing, resetting, reverting and auditing Office
 * settings at three levels: user group, company and individual user, each keyed by integer ids and
 * a release id. It also defines the enums that identify setting tabs, setting pages, individual
 * settings, value data types and sections. Values in these enums are mostly explicit numbers, so
 * each member's identity is its number. Two lookup methods are marked for session-scoped caching
 * under the office settings cache module.
 */
using FENDALIO.Caching;

using FENDALIO.Collections;
using FENDALIO.Excel.Web.WebServices;
using System.Collections.Generic;
using System.ComponentModel;

namespace FENDALIO.Settings
{
    /// <summary>
    /// Group and company members come in pairs: Save takes an isPublished flag and optional page
    /// ids, while Publish takes required page ids. The release id selects which reference data a
    /// read is resolved against.
    /// </summary>
    public interface IOfficeUserSettings
    {
        List<SettingDate> GetPublishDateForUserGroup(int groupId);
        UserGroupOfficeSettings GetSettingsForUserGroup(int groupId, bool isPublished, int releaseId);
        /// <summary>
        /// The overloads differ only in the fourth argument. A bool picks includeDefaults and an
        /// int picks pageId, so a literal such as true or 3 decides which one is called.
        /// </summary>
        UserGroupOfficeSettings GetSettingsForUserGroup(int groupId, bool isPublished, int releaseId, bool includeDefaults);
        UserGroupOfficeSettings GetSettingsForUserGroup(int groupId, bool isPublished, int releaseId, int pageId);
        /// <summary>
        /// pageIds defaults to null, so callers may omit it.
        /// </summary>
        void SaveSettingsForUserGroup(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int groupId, bool isPublished, List<int> pageIds = null);
        void PublishSettingsForUserGroup(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int groupId, List<int> pageIds);
        void ResetDefaults(int groupId, OfficeSettingPageId settingPageId);
        void Revert(int groupId);

        /// <summary>
        /// Session-scoped caching is declared here. releaseId is the parameter tagged as the cache
        /// key, so results are keyed per release.
        /// </summary>
        [Cached(CacheScope.SessionCacheScope, CacheModuleId.FendalioOfficeSettings)]
        SerializableDictionary<SettingId, OfficeSetting> GetSettingsRefData([CacheKey] int releaseId);

        /// <summary>
        /// This cached lookup takes no parameters, so no argument carries the CacheKey tag.
        /// </summary>
        [Cached(CacheScope.SessionCacheScope, CacheModuleId.FendalioOfficeSettings)]
        SerializableDictionary<OfficeSettingPageId, SettingPageInfo> GetSettingPages();

        List<UserGroupAuditHistory> GetAuditsForUserGroup(int groupId);
        UserCompanyOfficeSettings GetAllSettingsForCompany(int userCompanyId, bool isPublished, int releaseId);
        UserCompanyOfficeSettings GetSettingsForCompany(int userCompanyId, bool isPublished, int releaseId, bool includeDefaults);
        void SaveSettingsForCompany(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int userCompanyId, bool isPublished, List<int> pageIds = null);
        void PublishSettingsForCompany(IEnumerable<BaseOfficeSettingValue> settingsToPublish, int userCompanyId, List<int> pageIds);
        void ResetCompanyDefaults(int userCompanyId, OfficeSettingPageId settingPageId);
        List<UserSavedSettingsInfo> GetUserSettingHistory(int groupId, int userId);
        /// <summary>
        /// Takes UnparsedSetting values rather than BaseOfficeSettingValue. isAutoBackup and
        /// settingsName describe the saved copy.
        /// </summary>
        void SaveSettingsForUser(IEnumerable<UnparsedSetting> dirtySettings, int groupId, bool isAutoBackup, string settingsName);
        /// <summary>
        /// All four parameters are int. The first is a saved-settings id here, while the three-int
        /// overload below starts with userId. Passing arguments in the wrong order still compiles.
        /// </summary>
        UserOfficeSettings GetSettingsForUser(int userSettingsId, int groupId, int userId, int releaseId);
        UserOfficeSettings GetSettingsForUser(int userId, int groupId, int releaseId);
        /// <summary>
        /// The overload is selected by the first argument's type: this one takes an existing
        /// UserOfficeSettings instead of a user id. GetPublishedSettingsForUser also takes
        /// requestedSections to narrow what is returned.
        /// </summary>
        UserOfficeSettings GetSettingsForUser(UserOfficeSettings currentSettings, int groupId, int releaseId);
        UserOfficeSettings GetPublishedSettingsForUser(UserOfficeSettings currentSettings, int groupId, int releaseId, List<int> requestedSections);
        void DeactivateUserSavedSettings(int settingsId);
    }

    /// <summary>
    /// Numbers are explicit and not contiguous: 2 and 23 are not assigned. A new tab needs an
    /// unused number.
    /// </summary>
    public enum SettingTabId
    {
        Login = 1,
        Data = 3,
        Filing = 4,
        Currency = 5,
        Estimates = 6,
        ProprietaryData = 7,
        Templates = 8,
        Cache = 9,
        Popups = 10,
        ProxySettings = 11,
        General = 12,
        Names = 13,
        Configurations = 14,
        ColorPalette = 15,
        GeneralWord = 16,
        NewVersionsWord = 17,
        OfficeTemplates = 18,
        GeneralPowerPoint = 19,
        NewVersionsPowerPoint = 20,
        TableOfContents = 21,
        Appendix = 22,
        SectionCoverSlides = 24,
        ResetDefaults = 25,
        SaveRevert = 26,
        Support = 27,
        ShortCutKeys = 28,
        AllPromptsExcel = 29,
        EmpowerLogin = 30,
        AllPromptsPowerPoint = 31
    }

    /// <summary>
    /// Value 6 is not assigned. None = 0 is the default of an uninitialized field.
    /// </summary>
    public enum OfficeSettingPageId
    {
        None = 0,
        GeneralSettings = 1,
        ExcelSettings = 2,
        PowerPointSettings = 3,
        WordSettings = 4,
        QuickKeysSettings = 5,
        TableOfContentsSettings = 7,
        SQLServerSetup = 8,
    }

    /// <summary>
    /// Each setting has an explicit number, so reordering members changes nothing. Most values run
    /// from 1 to 139, but 77, 92 and 119 are unassigned. A few members sit well outside that run,
    /// for example PathDetectionExcludedPaths = 6000, UndoWarningDisabled = 6001 and the 1800 and
    /// 1900 below.
    /// </summary>
    public enum SettingId
    {
        ExcelPluginVersion = 1,
        ForceUsersToAcceptQuickLinkSettings = 2,
        AutoPublishQuickLinkSettingsOnSave = 3,
        SlideLibraryPaths = 4,
        ImageLibraryPaths = 5,
        PowerPointPathDetectionExcludedPaths = 6,
        PowerPointUpdateButtonScope = 7,
        PowerPointUpdateTextFormatting = 8,
        PowerPointRangePasteButtonScope2k7up = 9,
        PowerPointRangePasteButtonScope2k3 = 10,
        PowerPointSingleCellPasteButtonScope2k7up = 11,
        PowerPointSingleCellPasteButtonScope2k3 = 12,
        WordRangePasteButtonScope2k7up = 13,
        WordRangePasteButtonScope2k3 = 14,
        WordSingleCellPasteButtonScope2k7up = 15,
        WordSingleCellPasteButtonScope2k3 = 16,
        WordUpdateButtonScope = 17,
        PowerPointIsDetectChangedPathsOnOpenEnabled = 18,
        PowerPointIsDetectChangedPathsOnUpdateEnabled = 19,
        PromptWhenLoadingScenarios = 20,
        PowerPointIsUpdateLinksOnOpenEnabled = 21,
        WordIsUpdateLinksOnOpenEnabled = 22,
        PowerPointIsCurrentDirectoryCheckOnUpdateEnabled = 23,
        WordIsCurrentDirectoryCheckOnUpdateEnabled = 24,
        IsTableTextFormattingEnabled = 25,
        TableTextColorIndex = 26,
        IsTableTextExceptionColorEnabled = 27,
        TableTextColorExceptionIndex = 28,
        IsTableGridlinesFormattingEnabled = 29,
        TableGridlinesOn = 30,
        PowerPointMaintainAspectRatio = 31,
        WordMaintainAspectRatio = 32,
        CopyType = 33,
        ShortcutKeySettings = 34,
        TOCSettings = 35,
        AppendixSettings = 36,
        TemplateManagerNotificationSetting = 37,
        TemplateManagerTrackedItems = 38,
        TemplateManagerDefaultTemplateId = 39,
        GeneralSettingsResetDefaults = 40,
        ExcelSettingsResetDefaults = 41,
        PowerPointSettingsResetDefaults = 42,
        WordSettingsResetDefaults = 43,
        QuickKeysSettingsResetDefaults = 44,
        WordDefaultTemplatePath = 45,
        WordDefaultTemplateEnabled = 46,
        ExcelDefaultTemplatePath = 47,
        ExcelDefaultTemplateEnabled = 48,
        LastPublishRequestDate = 49,
        QuickKeysSettings = 50,
        DataRefreshOn = 51,
        SQLServerUserName = 52,
        SQLServerPassword = 53,
        SQLServerDataSource = 54,
        AttachCreate = 55,
        AutoGenerateNamedRanges = 56,
        CacheTimeOut = 57,
        MELMEFENConversionMode = 58,
        MELMEFENCurrencyType = 59,
        MELMEFENDataUploadOp = 60,
        MELMEFENDateFormat = 61,
        MELMEFENDateToggle = 62,
        MELMEFENDefault = 63,
        MELMEFENExpCodeEnable = 64,
        MELMEFENExpCodeRequired = 65,
        MELMEFENPrecision = 66,
        MELMEFENRestatedFlag = 67,
        DataRefreshScope = 68,
        DataRefreshType = 69,
        DataRequestLimit = 70,
        EstimatesDataVendorId = 71,
        InsertCommmentOnUnlink = 72,
        MaxCacheSizeMB = 73,
        MaxCacheSizePercent = 74,
        MaxRefreshRecursionDepth = 75,
        NewVersionsDontAskInfoDisabled = 76,
        /// <summary>
        /// 6000 lies outside the surrounding sequence, which goes from 76 to 78 around this member.
        /// </summary>
        PathDetectionExcludedPaths = 6000,
        PowerPointTableCorruptedPromptEnbled = 78,
        PromptForOverwrite = 79,
        PropDataUploadMax = 80,
        RealTimeAppId = 81,
        RealTimeAuthHost = 82,
        RealTimeRoot = 83,
        RealtimeSymbolLimit = 84,
        RightClickHotKeysEnabled = 85,
        ShowRangeVRefreshOptions = 86,
        ShowUploadPrompt = 87,
        TemplatesDir = 88,
        UndoWarningAdjustRowColumnDisabled = 89,
        UndoWarningCleanUpAutoGeneratedNamedRangesDisabled = 90,
        UndoWarningCleanUpUnusedNamedRangesDisabled = 91,
        /// <summary>
        /// 6001 likewise replaces the slot between 91 and 93.
        /// </summary>
        UndoWarningDisabled = 6001,
        UnsavedNamedRangePrompt = 93,
        UploadCurrency = 94,
        UploadDataSource = 95,
        UploadUnit = 96,
        WarnOnSelectionUnlink = 97,
        WarnOnSheetUnlink = 98,
        WarnOnWorkbookUnlink = 99,
        WriteCacheToLocalFile = 100,
        ExcelMenuVisibility = 101,
        PowerPointMenuVisibility = 102,
        WordMenuVisibility = 103,
        OutlookMenuVisibility = 104,
        ExcelToolbarVisibility = 105,
        PowerPointToolbarVisibility = 106,
        WordToolbarVisibility = 107,
        OutlookToolbarVisibility = 108,
        PowerPointIsUpdateLibraryObjectsOnOpenEnabled = 109,
        NamedRangeExpirationDays = 110,
        HighNamedRangesNumberWarning = 111,
        LibraryAllowLocalSync = 112,
        LibraryStartInLocalMode = 113,
        ColorPaletteSettings = 114,
        WordPathDetectionExcludedPaths = 115,
        WordIsDetectChangedPathsOnOpenEnabled = 116,
        WordIsDetectChangedPathsOnUpdateEnabled = 117,
        TableOfContentsSettingsResetDefaults = 118,
        TableOfContentsTitle = 120,
        TableOfContentsMultilevelListStyle = 121,
        TableOfContentsDisplayFullListStyle = 122,
        TableOfContentsPageNumbering = 123,
        TableOfContentsPageNumberingDisplay = 124,
        TableOfContentsPageNumberingLayout = 125,
        TableOfContentsPageNumberingLeaderDots = 126,
        TableOfContentsOverviewSlidePosition = 127,
        TableOfContentsStartPageNumbersFrom = 128,
        TableOfContentsDisplaySectionNumber = 129,
        TableOfContentsCountInNumbering = 130,
        TableOfContentsDisplayNumber = 131,
        TableOfContentsTitleInclude = 132,
        TableOfContentsListStyleInclude = 133,
        TableOfContentsPageNumberingLayoutInclude = 134,
        GeneralSettingsRevert = 135,
        ImageSizingOnUpdate = 136,
        PowerPointQuickKeysSettings = 137,
        PowerPointMaintainAspectRatio2 = 138,
        WordMaintainAspectRatio2 = 139,
        /// <summary>
        /// These two use 1800 and 1900, apart from both the main run and the 6000 range.
        /// </summary>
        IsDetectChangedPathsOnOpenEnabled = 1800,
        IsDetectChangedPathsOnUpdateEnabled = 1900
    }

    /// <summary>
    /// Supported Data Types for Setting Value
    /// </summary>
    public enum OfficeSettingTypeId
    {
        /// <summary>
        /// Only Integer is numbered; the rest count up from it. String is 1, Boolean 2,
        /// ListOfString 3, Color 4, XML 5, DateTime 6 and FilePathSetting 7. Inserting a member in
        /// the middle shifts every later value.
        /// </summary>
        Integer = 0,
        String,
        Boolean,
        ListOfString,
        Color,
        XML,
        DateTime,
        FilePathSetting
    }

    public enum OfficeSettingSectionId
    {
        /// <summary>
        /// UserOnly is 0 and the others follow as 1, 2 and 3, so it is also the default value.
        /// </summary>
        UserOnly = 0,
        QuickPitchDefaults,
        QuickPitchContent,
        QuickKeysConfiguration,
    }

    public enum NumberingType
    {
        /// <summary>
        /// Each description shows the marker used at the first, second and third list levels for
        /// that numbering type.
        /// </summary>
        [Description("1) a) i)")] Arabic,
        [Description("I) a) 1)")] Roman,
        [Description("A) 1) i)")] Alphabetic
    }

    public enum NumberingStyle
    {
        Full,
        Partial
    }
}
