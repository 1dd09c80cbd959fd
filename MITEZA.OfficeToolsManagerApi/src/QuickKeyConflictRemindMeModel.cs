/*
 * QuickKeyConflictRemindMeModel holds the reminder's expiry moment and day interval as
 * JSON-serialized properties. HasExpired is computed from the local clock and excluded from JSON.
 */
using FENDALIO.Utilities;
using Newtonsoft.Json;
using System;

namespace MITEZA.OfficeToolsManagerApi
{
    public class QuickKeyConflictRemindMeModel
    {
        public DateTime ExpiredDateTime { get; set; }
        public int ReminderDayInterval { get; set; }
        
        [JsonIgnore]
        public bool HasExpired { get { return DateTime.Now >= ExpiredDateTime; } }

        /// <summary>
        /// The expiry is counted from the current local time, so each call restarts the wait rather
        /// than extending the old expiry.
        /// </summary>
        public void SetExpireTime(int daysFromNow)
        {
            DateTime now = DateTime.Now;
            ExpiredDateTime = now.AddDays(daysFromNow);
        }
    }
}
