using System.Collections.Generic;
using System.Diagnostics;

namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// One tracked use of a feature, handed out by <see cref="UsageTracking.EnableUsageTracking"/> and
    /// closed by TrackSuccess, TrackFailure or TrackCancelled; a token is tracked once only.
    /// </summary>
    public class UsageTrackingToken
    {
        private readonly Stopwatch _stopwatch = new Stopwatch();
        private int? _totalDuration;

        internal UsageTrackingToken(string activityTypeId, string category, string triggerType, bool isMicrosoftApplicationFeature, bool trackTime)
        {
            ActivityTypeId = activityTypeId;
            Category = category;
            TriggerType = triggerType;
            IsMicrosoftApplicationFeature = isMicrosoftApplicationFeature;
            AdditionalMetrics = new Dictionary<string, string>();
            if (trackTime)
            {
                _stopwatch.Start();
            }
        }

        internal string ActivityTypeId { get; private set; }

        internal string Category { get; private set; }

        internal string TriggerType { get; private set; }

        internal bool IsMicrosoftApplicationFeature { get; private set; }

        public int NumberOfOperations { get; set; }

        /// <summary>
        /// The status recorded with the event; TrackSuccess, TrackFailure and TrackCancelled set it.
        /// </summary>
        public string StatusValue { get; set; }

        public bool HasBeenTracked { get; internal set; }

        /// <summary>
        /// Extra values stored with the event (as JSON in the AdditionalMetrics column).
        /// </summary>
        public Dictionary<string, string> AdditionalMetrics { get; private set; }

        /// <summary>
        /// Duration in milliseconds: the time measured since the token was created or
        /// <see cref="StartTrackDuration"/> was called, unless a value was set, which then wins.
        /// </summary>
        public int TotalDuration
        {
            get { return _totalDuration ?? (int)_stopwatch.ElapsedMilliseconds; }
            set { _totalDuration = value; }
        }

        /// <summary>
        /// Starts measuring the duration anew from now.
        /// </summary>
        public void StartTrackDuration()
        {
            _stopwatch.Restart();
        }

        public void IncrementOperations()
        {
            NumberOfOperations++;
        }

        internal void StopTrackDuration()
        {
            _stopwatch.Stop();
        }
    }
}
