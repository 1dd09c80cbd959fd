/*
 * Carries one tracked event's values until DatabaseHandler.WriteEvent binds them into an insert.
 * The constructors require an activity type and a trigger type, and the trigger type then stays
 * fixed for the object's life. Each event starts with an empty metrics dictionary, an empty
 * subcategory, status Success and an Accessed time in Eastern time; the longer constructor then
 * sets the count and duration and overrides the status.
 */
using System;
using System.Collections.Generic;

namespace FENDALIO.UsageTracking
{
    class SessionEvent
    {
        private string _triggerType = "";

        internal DateTime Accessed { get; set; }


        internal string ActivityTypeId { get; set; }


        internal string Category { get; set; }


        internal string SubCategory { get; set; }


        internal string TriggerType
        {
            get
            {
                return _triggerType;
            }
        }


        internal int NumberOfOperations { get; set; }


        internal int Duration { get; set; }


        internal string StatusValue { get; set; }

        internal Dictionary<string, string> AdditionalMetrics { get; set; }

        internal SessionEvent(string activityTypeId, string category, string triggerType)
        {
            // Category may be null. Only these two arguments are rejected, and the exception
            // carries no parameter name.
            if (triggerType == null || activityTypeId == null)
            {
                throw new ArgumentNullException(); 
            }

            this.ActivityTypeId = activityTypeId;
            _triggerType = triggerType;
            this.Category = category;
            this.SubCategory = "";
            this.AdditionalMetrics = new Dictionary<string, string>();
            this.StatusValue = SessionEventStatus.Success;
            // Local time is converted into TimeZoneHelper's zone; if that zone failed to load and
            // is null, ConvertTime throws ArgumentNullException.
            this.Accessed = TimeZoneInfo.ConvertTime(DateTime.Now, TimeZoneHelper.EasternStandardTimeZoneInfo);
        }


        internal SessionEvent(string activityTypeId, string category, string triggerType, int numberOfOperations, int duration, string statusValue) : 
            this(activityTypeId, category, triggerType) 
        {
            this.NumberOfOperations = numberOfOperations;
            this.Duration = duration;
            this.StatusValue = statusValue;
        }
    }
}
