/*
 * A plain data holder for a user's account profile: contact and address details, locale and
 * language keys, time zone data, feature flags and preference masks. It has no logic or
 * validation. Every member is an auto-property, so until a caller fills them, strings and lists
 * stay null, numbers stay zero and flags stay false.
 */
using System;
using System.Collections.Generic;

namespace WELRINIX.Clients.Office.Common.Models
{
    public class UserProfile
    {
        public int KeyOnlineUser { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string InstnName { get; set; }
        public string Title { get; set; }
        public bool SavedSearchEnabled { get; set; }
        public bool SuppressMELMEFEN { get; set; }
        public bool SSLRequired { get; set; }
        public bool PortfoliosEnabled { get; set; }
        public bool NotificationsEnabled { get; set; }
        public string WebSiteURL { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Culture { get; set; }
        public string Terminology { get; set; }
        public string PreferredExchange { get; set; }
        /// <summary>
        /// The language and culture keys are separate ints; nothing in this class ties them to
        /// Culture, which is a string.
        /// </summary>
        public int KeyForeignLanguage { get; set; }
        public int KeyLanguageData { get; set; }
        public int KeyLanguageCulture { get; set; }
        /// <summary>
        /// KeyCurrency is a string, unlike most other Key-prefixed members, which are int.
        /// </summary>
        public string KeyCurrency { get; set; }
        public int KeyCurrencyMethod { get; set; }
        public int KeyMeasurementStandard { get; set; }
        public bool ChatEnabled { get; set; }
        public bool SuppressIPDisplay { get; set; }
        public bool AllAvailableSubjectsSelected { get; set; }
        public bool SavedMapsEnabled { get; set; }
        public bool SetupRequired { get; set; }
        public string TimeZoneUSName { get; set; }
        /// <summary>
        /// LicenseAgreementDate is a string with no parsing or format check; SearchTermsAccepted is
        /// the only DateTime member.
        /// </summary>
        public string LicenseAgreementDate { get; set; }
        public string OnlineUserLastSelfVerified { get; set; }
        public string OnlineUserIndustryVerified { get; set; }
        public string Courtesy { get; set; }
        public string Street2 { get; set; }
        public string ForeignProvince { get; set; }
        public string ForeignZipCode { get; set; }
        public string ForeignPhone { get; set; }
        public string SiteDepartment { get; set; }
        public string OnlineUserReferralSource { get; set; }
        /// <summary>
        /// KeyOnlineReferralSource and KeyGender are also strings despite the Key prefix.
        /// </summary>
        public string KeyOnlineReferralSource { get; set; }
        public string KeyGender { get; set; }
        public string SecondaryJobFunction { get; set; }
        public int RegisteredLanguage { get; set; }
        public string LanguageFirstName { get; set; }
        public string LanguageLastName { get; set; }
        public bool ShowUserAddressVerification { get; set; }
        public bool ShowNielsenTerms { get; set; }
        /// <summary>
        /// Decimal keeps fractional offsets such as 5.5 exact.
        /// </summary>
        public decimal UTCOffset { get; set; }
        public string MSTimeZoneID { get; set; }
        public string TimeZoneAbbreviation { get; set; }
        public bool HasKeyWeblinkUserAccountPrivileges { get; set; }
        public int KeySubscriberAccountOverride { get; set; }
        public bool DownloadRestrictionExempt { get; set; }
        public bool DownloadRestrictionLock { get; set; }
        public string CompanyType { get; set; }
        public string PrimaryJobFunction { get; set; }
        public string UserWebpartProfile { get; set; }
        public string SubscriberAccount { get; set; }
        public int KeySearchCategory { get; set; }
        public int KeyOnlinePreferredPlatform { get; set; }
        /// <summary>
        /// These four members are long, so values beyond the int range are kept.
        /// </summary>
        public long PreferredGaapDomainMask { get; set; }
        public long PreferredIFRSDomainMask { get; set; }
        public long PreferredIndleadDomainMask { get; set; }
        public long PreferredRegDomainMask { get; set; }
        public string PreferredIndustryNames { get; set; }
        /// <summary>
        /// The class never creates this list, so it is null until assigned and readers must check
        /// before enumerating.
        /// </summary>
        public List<int> PreferredKeyIndustries { get; set; }
        public string UserCookie { get; set; }
        public string ClientIPAddress { get; set; }
        public string IndustryNamesForHeader { get; set; }
        public List<string> PreferredHighestLevelGeographyNames { get; set; }
        public string WebpartProfileName { get; set; }
        public string AnnouncementHelpPageURL { get; set; }
        /// <summary>
        /// Despite the Key prefix, this member is a bool, not an id.
        /// </summary>
        public bool KeyOnlinePreferredSearch { get; set; }
        /// <summary>
        /// Nullable, so null tells an unset value apart from any real date.
        /// </summary>
        public DateTime? SearchTermsAccepted { get; set; }
    }
}
