/*
 * Declares two profile data holders whose only behaviour is storage. UserProfile is a wide, fully
 * mutable set of account, contact, regional, time-zone, download and preference fields grouped in
 * regions, plus a few lists and flags in the feature-flag region. UserProfileV2 is an internal,
 * much smaller shape: identity fields, the client IP address and a list of integer sharing flags,
 * with named constants for four flag values. Nothing here converts between the two types or
 * validates any value, and every property holds its type's default until a caller assigns it.
 */
using FENDALIO.Interfaces;
using FENDALIO.Settings;
using System;
using System.Collections.Generic;

namespace FENDALIO.Settings
{
    /// <summary>
    /// No property has an initializer, so int and Int64 properties read 0, bools read false, and
    /// strings, lists and the nullable date read null until set. A missing value therefore cannot
    /// be told apart from an explicit 0 or false.
    /// </summary>
    public class UserProfile
    {
        #region Properties

        #region Online User Profile API properties

        public int KeyOnlineUser { get; set; }

        public string Email { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        //keyOnlineInstn converted to FENDALIO name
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

        //Regions Override (Data Only) English
        public int KeyForeignLanguage { get; set; }

        //Regions Override (Data Only) Target
        public int KeyLanguageData { get; set; }

        //Regions Override (Format Dates)
        public int KeyLanguageCulture { get; set; }

        //Currency
        public string KeyCurrency { get; set; }

        //Currency Method
        public int KeyCurrencyMethod { get; set; }

        //Measurement Standard
        public int KeyMeasurementStandard { get; set; }

        #endregion

        #region Additional Online User Profile preference properties



        public bool ChatEnabled { get; set; }

        public bool SuppressIPDisplay { get; set; }

        public bool SavedMapsEnabled { get; set; }

        public string TimeZoneUSName { get; set; }

        /// <summary>
        /// Holds the date as text, and this class enforces no parsing or format on it.
        /// </summary>
        public string LicenseAgreementDate { get; set; }


        public string Courtesy { get; set; }

        public string Street2 { get; set; }

        public string ForeignProvince { get; set; }

        public string ForeignZipCode { get; set; }

        public string ForeignPhone { get; set; }

        public string SiteDepartment { get; set; }

        /// keyOnlineReferralSourceIsLegacy or Info
        public string OnlineUserReferralSource { get; set; }

        public string KeyOnlineReferralSource { get; set; }



        public string KeyGender { get; set; }

        public string SecondaryJobFunction { get; set; }

        public int RegisteredLanguage { get; set; }

        public string LanguageFirstName { get; set; }

        public string LanguageLastName { get; set; }

        public bool ShowUserAddressVerification { get; set; }

        public bool ShowNielsenTerms { get; set; }




        /// <summary>
        /// A decimal stores a fractional offset such as 5.5 exactly.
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



        #endregion

        #region Additions Needed For 2.6

        public int KeyOnlinePreferredPlatform { get; set; }

        /// <summary>
        /// Each of these three Int64 properties holds a 64-bit mask, and nothing in this class sets
        /// or tests its bits.
        /// </summary>
        public Int64 PreferredGaapDomainMask { get; set; }

        public Int64 PreferredIndleadDomainMask { get; set; }

        public Int64 PreferredRegDomainMask { get; set; }

		//keyIndustries converted to FENDALIO name
        public List<int> PreferredKeyIndustries { get; set; }

		public string UserCookie { get; set; }

        public string ClientIPAddress { get; set; }

        public string IndustryNamesForHeader { get; set; }

        /// <summary>
        /// Like every list property in this file, this stays null until assigned, so callers must
        /// check it before iterating.
        /// </summary>
        public List<string> PreferredHighestLevelGeographyNames { get; set; }

        public string WebpartProfileName { get; set; }

        public string AnnouncementHelpPageURL { get; set; }

        //Antiquated
        public bool KeyOnlinePreferredSearch { get; set; }

        /// <summary>
        /// Nullable, so null means no acceptance time has been set, which is distinct from any real
        /// DateTime value.
        /// </summary>
        public DateTime? SearchTermsAccepted { get; set; }


        #endregion


		#region Additional Properties - By FeatureFlag

		public bool SharingIsEnabled { get; set; }
		public List<OnlineAccount> OnlineAccounts { get; set; }
		public List<int> OnlineConfigurations { get; set; }

        #endregion

        #endregion

        public bool IsValidChartingProfile()
        {
            return true;
        }
    }


	#region UserProfileV2 (UserProfileServiceV2)
    //private source object
	internal class UserProfileV2
	{
		/// <summary>
		/// The property names in this internal shape match, in order, the fields selected by
		/// WebRequestConstants.GET_USER_PROFILE_REQUEST_V2.
		/// </summary>
		public int KeyOnlineUser { get; set; }

		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }
		public string ClientIPAddress { get; set; }

		/// <summary>
		/// Raw integer flags. The constants below name four values (21, 1, 2 and 7) that a caller
		/// can look for with Contains.
		/// </summary>
		public List<int> SharingFlags { get; set; }

		//AGG_Overall_SharingEnabled
		public const int AGG_Overall_SharingEnabled = 21;
		//OnlineAccount_SharingEnabled
		public const int OnlineAccount_SharingEnabled = 1;
		//OnlineUserAccount_SharingEnabled
		public const int OnlineUserAccount_SharingEnabled = 2;
		//OnlineUserAccount_SharingEnabled_CompanyWide
		public const int OnlineUserAccount_SharingEnabled_CompanyWide = 7;
	}
	#endregion
}
