/*
 * QuickKeyConflictAdapter exposes IQuickKeyConflictAdapter by forwarding both calls to the
 * QuickKeyConflictReminderScheduler given at construction. The scheduler picks the suggested
 * interval, and it stores the chosen one.
 */
using FENDALIO.Interfaces;

namespace MITEZA.OfficeToolsManagerApi
{
    public class QuickKeyConflictAdapter:IQuickKeyConflictAdapter
    {
        private QuickKeyConflictReminderScheduler _remindMeScheduler;
        public QuickKeyConflictAdapter(QuickKeyConflictReminderScheduler remindMeScheduler)
        {
            this._remindMeScheduler = remindMeScheduler;
        }

        public int GetRemindMeTimeInterval()
        {
            return _remindMeScheduler.GetRemindMeTimeInterval();
        }

        /// <summary>
        /// timeInterval is a number of days; the scheduler sets the expiry from it and persists it
        /// immediately.
        /// </summary>
        public void SetRemindMeAgain(int timeInterval)
        {
             _remindMeScheduler.SetQuickKeyRemindMe(timeInterval);
        }
    }
}
