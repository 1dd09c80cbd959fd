namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Creates an interface for passing EventTrigger types separate from the API calls
    /// </summary>
    public static class EntryPointHelper
    {
        /// <summary>
        /// Default value for the TriggerType property
        /// </summary>
        private const string _defaultValue = "Unknown";

        /// <summary>
        /// Stores the per thread value of the CurrentThreadTrigger type
        /// </summary>
        [System.ThreadStatic]
        static string _currentThreadTriggerType = "Unknown";


        /// <summary>
        /// This is a variable that gets set so that the backend of the tracking facility knows what entry point to
        /// apply to telemetry events until those events are flushed asynchronously.
        /// </summary>
        public static string CurrentThreadTriggerType
        {
            // Reading is destructive: it returns the value and resets this thread's slot to
            // "Unknown", so a second read gets "Unknown".
            get
            {
                // The field initialiser runs only on the first thread, so other threads start with
                // null, which reads as the default.
                string temp = _currentThreadTriggerType ?? _defaultValue;
                _currentThreadTriggerType = _defaultValue;

                return temp;
            }

            set
            {
                _currentThreadTriggerType = value;
            }
        }
    }
}
