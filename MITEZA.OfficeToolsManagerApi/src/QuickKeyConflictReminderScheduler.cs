/*
 * QuickKeyConflictReminderScheduler decides whether the key-conflict prompt should appear, using a
 * reminder model loaded from CoreSettings JSON when it is constructed. The prompt shows when
 * nothing has been saved yet or when the saved expiry has passed. GetRemindMeTimeInterval suggests
 * a day interval that shrinks 7, 3, 1 each time a reminder runs out. SetQuickKeyRemindMe records
 * the chosen interval and expiry in the in-memory model and writes the model back to settings.
 * ShowPrompt is computed once in the constructor and is not refreshed by later calls.
 */
using FENDALIO.Settings;
using FENDALIO.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MITEZA.OfficeToolsManagerApi
{
    public class QuickKeyConflictReminderScheduler
    {
        /// <summary>
        /// Never assigned, so it stays 0, the default of ReminderDayInterval; together with
        /// DateTime.MinValue it marks a model that was never set.
        /// </summary>
        private readonly int UNSET_TIME_INTERVAL;
        /// <summary>
        /// The order is the stepping sequence used by FindNextTimeInterval: each expired reminder
        /// moves one step right, and the sequence stops at 1.
        /// </summary>
        private readonly List<int> REMIND_ME_TIME_INTERVAL = new List<int> { 7, 3, 1 };
        private readonly DateTime UNSET_DATETIME = DateTime.MinValue;
        private readonly int DEFAULT_TIME_INTERVAL = 7;
        private readonly int LAST_TIME_INTERVAL = 1;

        private QuickKeyConflictRemindMeModel _quickKeyConflictRemindMeModel;

        public QuickKeyConflictReminderScheduler()
        {
            Initialize();
        }

        public QuickKeyConflictRemindMeModel GetQuickKeyConflictRemindMeFromStorage()
        {
            return JsonUtilities.ParseJson<QuickKeyConflictRemindMeModel>(CoreSettings.Instance.QuickKeyConflictRemindMe);
        }

        public void SetQuickKeyConflictRemindMeToStorage()
        {
            string jsonQuickKeyConflictRemindMe = JsonUtilities.ToJson(_quickKeyConflictRemindMeModel, true, false);
            CoreSettings.Instance.QuickKeyConflictRemindMe = jsonQuickKeyConflictRemindMe;
        }

        public bool ShowPrompt { get; private set; }

        private void Initialize()
        {
            _quickKeyConflictRemindMeModel = GetQuickKeyConflictRemindMeFromStorage();
            
            // Both fields at their defaults means no reminder was ever stored, so the prompt is
            // shown.
            if (_quickKeyConflictRemindMeModel.ReminderDayInterval == UNSET_TIME_INTERVAL && _quickKeyConflictRemindMeModel.ExpiredDateTime == UNSET_DATETIME)
            {
                ShowPrompt = true;

                return;
            }

            // A stored reminder that has not yet reached its expiry suppresses the prompt; an
            // expired one falls through and shows it.
            if (!_quickKeyConflictRemindMeModel.HasExpired)
            {
                ShowPrompt = false;
                
                return;
            }

            ShowPrompt = true;
            
            return;
        }

        public int GetRemindMeTimeInterval()
        {
            int timeInterval = DEFAULT_TIME_INTERVAL;
            
            if (_quickKeyConflictRemindMeModel.ReminderDayInterval == UNSET_TIME_INTERVAL && _quickKeyConflictRemindMeModel.ExpiredDateTime == UNSET_DATETIME)
            {
                return timeInterval;
            }

            // Example: stored 7 and expired gives 3; stored 3 and still running gives 3 unchanged.
            if (_quickKeyConflictRemindMeModel.HasExpired)
            {
                timeInterval = FindNextTimeInterval(_quickKeyConflictRemindMeModel.ReminderDayInterval);
            }
            else
            {
                timeInterval = _quickKeyConflictRemindMeModel.ReminderDayInterval;
            }

            return timeInterval;
        }

        /// <summary>
        /// Maps an interval to the next shorter one: 0 gives 7, 7 gives 3, 3 gives 1, and 1 stays
        /// 1. A value not in the list, for example 5, gives the default 7.
        /// </summary>
        private int FindNextTimeInterval(int timeInterval)
        {
            if (timeInterval == UNSET_TIME_INTERVAL)
            {
                return DEFAULT_TIME_INTERVAL;
            }
            else if (timeInterval == LAST_TIME_INTERVAL)
            {
                return LAST_TIME_INTERVAL;
            }

            int nextTimeInterval = DEFAULT_TIME_INTERVAL;
            int currentIndex = REMIND_ME_TIME_INTERVAL.IndexOf(timeInterval);

            if(currentIndex != -1)
            {
                int nextIndex = currentIndex + 1;
                // Since 1 returns early, the last-index branch only guards against the list ending
                // on another value.
                if(nextIndex != REMIND_ME_TIME_INTERVAL.Count)
                {
                    nextTimeInterval = REMIND_ME_TIME_INTERVAL[nextIndex];
                }
                else
                {
                    nextTimeInterval = LAST_TIME_INTERVAL;
                }
            }

            return nextTimeInterval;
        }

        /// <summary>
        /// Expiry and interval are both set before saving, so the stored JSON and the in-memory
        /// model agree for later GetRemindMeTimeInterval calls.
        /// </summary>
        public void SetQuickKeyRemindMe(int timeInterval)
        {
            _quickKeyConflictRemindMeModel.SetExpireTime(timeInterval);
            _quickKeyConflictRemindMeModel.ReminderDayInterval = timeInterval;

            SetQuickKeyConflictRemindMeToStorage();
        }
    }
}
