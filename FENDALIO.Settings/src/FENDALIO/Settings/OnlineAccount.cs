/*
 * Plain property bag of account-level flags and values with no behaviour of its own; callers and
 * serializers can set every public auto-property freely.
 */
using System;

namespace FENDALIO.Settings
{
    public class OnlineAccount
    {
        public bool SavedSearchEnabled { get; set; }
        public bool SavedMapsEnabled { get; set; }       
        public bool SecureConnectionRequired { get; set; }       
        public bool OnlinePortfolioEnabled { get; set; }
        public bool ClientNotificationEnabled { get; set; }
        public bool ClientChatEnabled { get; set; }
        public bool UploadDataToMaps { get; set; }
        public bool SuppressMELMEFEN { get; set; }        
        /// <summary>
        /// Nullable, so an unset value stays distinct from any real date; KeyRtgProfileType is
        /// nullable for the same reason.
        /// </summary>
        public DateTime? SiteUserTerminated { get; set; }      
        public bool SharingAdministrator { get; set; }        
        public int SharingEnabledOnAccount { get; set; }       
        public int SharingEnabledOnUserAccount { get; set; }       
        public Nullable<int> KeyRtgProfileType { get; set; }
        public bool R360DirectConnect { get; set; }
        public bool GDPRSuppression { get; set; }
    }
}
