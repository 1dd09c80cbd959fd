/*
 * Times one trace UI feature at a time. RegisterAndStartTimer records which feature is being
 * measured and starts the shared PerformanceLogger. LogWithoutResetting writes an entry labelled
 * with that feature's name, and StopTimerAndClearTracking stops the logger and clears the feature.
 * Pause and Resume pass straight through to the logger.
 */
using MITEZA.Settings.PerformanceLogger;

namespace MITEZA.TraceUi.Utilities
{
    public class TraceUIPerformanceLoggingManager
    {
        public enum FeatureIdEnum
        {
            NoFeatureBeingTracked = 0,
            RefreshUI,
            ExpandTraceFormula,
            ActivateWithoutGoto,
            ActivateAndGoto,
            ExpandTraceRange,
            DependentTraceRefresh,
            PrecedentsInitial,
            CellSelectionPerfTest
        }

        /// <summary>
        /// NoFeatureBeingTracked means no timing is active, and LogWithoutResetting writes nothing
        /// in that state.
        /// </summary>
        public FeatureIdEnum FeatureBeingTracked;

        public bool IslayoutUpdatedCalled;

        private PerformanceLogger _performanceLogger = new PerformanceLogger();

        public void StopTimerAndClearTracking()
        {
            // The feature is cleared before stopping, so later LogWithoutResetting calls log
            // nothing until the next registration.
            this.FeatureBeingTracked = FeatureIdEnum.NoFeatureBeingTracked;
            _performanceLogger.Stop();
        }

        public void RegisterAndStartTimer(FeatureIdEnum featureId)
        {
            //reset the variables
            this.IslayoutUpdatedCalled = false;
            this.FeatureBeingTracked = featureId;
            _performanceLogger.Start();
        }

        public void PausePerformanceLogger()
        {
            _performanceLogger.Pause();
        }

        public void ResumePerformanceLogger()
        {
            _performanceLogger.Resume();
        }

        public void LogWithoutResetting()
        {
            if (FeatureBeingTracked != FeatureIdEnum.NoFeatureBeingTracked)
            {
                // The label is the enum member name, e.g. "ExpandTraceFormula".
                _performanceLogger.LogWithoutResetting(FeatureBeingTracked.ToString());
            }
        }
    }
}
