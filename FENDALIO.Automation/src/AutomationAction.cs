using FENDALIO.UsageTracking;
using System;

namespace FENDALIO.Automation
{
    public class AutomationAction
    {
        /// <summary>
        /// Set fresh on every Execute and cleared in its finally block, so it is non-null only
        /// while a run is in progress.
        /// </summary>
        protected string _activityTypeId;
        protected string _category;
        protected UsageTrackingToken _usageTrackingToken { get; set; }

        public AutomationAction(string activityTypeId, string category)
        {
            _activityTypeId = activityTypeId;
            _category = category;

            LogDetailedInfo("Init");
        }

        /// <summary>
        /// CleanUp runs even if CanExecute throws. Pass false to keep prepared state for a
        /// following Execute.
        /// </summary>
        public virtual bool CanExecuteAction(bool shouldCleanUp = true)
        {
            bool result = false;
            try
            {
                result = CanExecute();
            }
            finally
            {
                if (shouldCleanUp)
                {
                    CleanUp();
                }
            }

            return result;
        }

        public virtual void Execute()
        {
            try
            {
                /*
                 * AutomationActions are stateful.
                 * Enables the tracking any time Execute is called, since Lifecyle events can be called successively
                 */
                _usageTrackingToken = UsageTracking.UsageTracking.EnableUsageTracking(_activityTypeId, _category, true);
                PreAutomationTasks();
                AutomationTask();
                PostAutomationTasks();
                OnSuccessfulCompletion();
                UsageTracking.UsageTracking.TrackSuccess(_usageTrackingToken);
                LogDetailedInfo("Success");
            }
            catch (Exception e)
            {
                // Any exception from the setup or lifecycle steps lands here, so a failure is
                // tracked against this run's token.
                UsageTracking.UsageTracking.TrackFailure(_usageTrackingToken);
                HandleExceptions(e);
            }
            finally
            {
                // Runs after both success and rethrown failure, so cleanup is never skipped; the
                // undo step is registered by OnSuccessfulCompletion, on success only.
                CleanUp();
                _usageTrackingToken = null;
            }
        }

        #region UserStates
        protected virtual bool CanExecute()
        {
            return true;
        }

        /// <summary>
        /// called before the main AutomationTask
        /// </summary>
        protected virtual void PreAutomationTasks()
        {
            // Overrides should call base, or no undo step is created for this run.
            TryCreateUndoStep();
        }

        protected virtual void AutomationTask()
        {
        }

        /// <summary>
        /// called after the main AutomationTask has finished, but can still fail
        /// </summary>
        protected virtual void PostAutomationTasks()
        {
        }

        protected virtual void UndoComplete()
        {
        }
        #endregion

        public virtual void CleanUp()
        {
        }

        /// <summary>
        /// called after the main AutomationTask, and after the checkin step
        /// </summary>
        protected virtual void OnSuccessfulCompletion()
        {
            /// NB: important that undo step is registered after the checkin step if relevant
            TryRegisterUndoStep();
        }

        protected virtual void HandleExceptions(Exception e)
        {
            LogDetailedInfo("Error", true);
            // By default the error propagates out of Execute to the caller. Override this to
            // handle it instead.
            throw e;
        }

        /// <summary>
        /// Called at the time of undo creation to retrieve the corresponding redo step
        /// </summary>
        protected virtual void TryCreateUndoStep()
        {
        }

        /// <summary>
        /// Passes the redo step to the LCM so that the LCM has the opportunity to add it to the undo/redo queue
        /// </summary>
        protected virtual void TryRegisterUndoStep()
        {
        }

        #region log info
        private void LogDetailedInfo(string action, bool isError = false)
        {
        }
        #endregion
    }
}
