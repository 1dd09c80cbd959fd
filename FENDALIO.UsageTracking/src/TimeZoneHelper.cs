using System;

namespace FENDALIO.UsageTracking
{
    public static class TimeZoneHelper
    {
        private static TimeZoneInfo _easternStandardTimeZoneInfo;

        /// <summary>
        /// This tries to create the Eastern Standard Time Zone first from the id and then from a serialized version of it.
        /// The Eastern Standard Time Zone is causing errors on some client machines and the suspicion is that the registry has been edited.
        /// If the registry has been edited then the second try should pick up the correct time zone info.
        /// </summary>
        static TimeZoneHelper()
        {
            // Both attempts swallow their errors, so the property can still be null if both fail.
            try
            {
               _easternStandardTimeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById("Eastern Standard Time");
            }
            catch { }
            if (_easternStandardTimeZoneInfo == null)
            {
                try
                {
                    // Fallback definition used only when the system lookup throws or returns
                    // nothing.
                    _easternStandardTimeZoneInfo = TimeZoneInfo.FromSerializedString("Eastern Standard Time;-300;(UTC-05:00) Eastern Time (US & Canada);Eastern Standard Time;Eastern Daylight Time;[01:01:0001;12:31:2006;60;[0;02:00:00;4;1;0;];[0;02:00:00;10;5;0;];][01:01:2007;12:31:9999;60;[0;02:00:00;3;2;0;];[0;02:00:00;11;1;0;];];");
                }
                catch { }
            }
        }


        public static TimeZoneInfo EasternStandardTimeZoneInfo
        {
            get
            {
                return _easternStandardTimeZoneInfo;
            }
        }
    }
}
