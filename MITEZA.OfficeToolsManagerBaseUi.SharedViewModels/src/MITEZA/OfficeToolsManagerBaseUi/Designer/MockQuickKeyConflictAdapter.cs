using FENDALIO.Interfaces;

namespace MITEZA.OfficeToolsManagerBaseUi.Designer
{
    /// <summary>
    /// Design-time adapter of the quick key conflict prompt: keeps the chosen reminder interval.
    /// </summary>
    public class MockQuickKeyConflictAdapter : IQuickKeyConflictAdapter
    {
        private int _remindMeTimeInterval = 7;

        public int GetRemindMeTimeInterval()
        {
            return _remindMeTimeInterval;
        }

        public void SetRemindMeAgain(int timeInterval)
        {
            _remindMeTimeInterval = timeInterval;
        }
    }
}
