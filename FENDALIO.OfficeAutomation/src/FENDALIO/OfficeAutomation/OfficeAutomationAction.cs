/*
 * Runs one office automation step under a named mutex. Around the subclass's PreAutomationTasks,
 * AutomationTask and PostAutomationTasks it adds usage tracking, global event suppression, Office
 * readiness tests and an Excel interaction lock. Execute fixes the order: wait up to ten seconds
 * for the mutex, start tracking, disable event handling, run the readiness tests, run the three
 * hooks inside the lock, then report success. Any exception is recorded as a failure and passed to
 * HandleExceptions, which turns known types into toast messages. Cleanup, performance logging,
 * re-enabling events and releasing the mutex sit in finally blocks, so they run on every exit.
 * PreAutomationTasks and CleanUp pair up to build and release the shared Excel application cache.
 */
using System;
using System.Threading;
using System.Windows;
using FENDALIO.Automation;
using FENDALIO.Exceptions;
using FENDALIO.ExcelWrappers;
using FENDALIO.Interfaces;
using FENDALIO.Logging;
using FENDALIO.Notification.ToastNotification;
using MITEZA.Settings.PerformanceLogger;
using MITEZA.Localization;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking;

namespace FENDALIO.OfficeAutomation
{
    public class OfficeAutomationAction : AutomationAction
    {
        /// <summary>
        /// Milliseconds Execute waits for the mutex: 10000 ms is ten seconds, after which
        /// AutomationActionTimeOutException is thrown.
        /// </summary>
        private const int Timeout = 10000;

        /// <summary>
        /// These initial values are always replaced, because the first constructor chains to the
        /// second one, which assigns every one of these fields.
        /// </summary>
        private readonly bool _checkForActiveForm = true;
        private readonly bool _disableEventHandling = true;
        private readonly bool _enableExcelInteractionLocking = true;
        private readonly OfficeReadinessTestScope _readinessTestScope = OfficeReadinessTestScope.All;
        private readonly string _activityTypeId;
        private readonly bool _enableExcelCache;
        /// <summary>
        /// When false, no usage tracking token is created, and that also turns off the local
        /// performance log in Execute, which needs the token's duration.
        /// </summary>
        private readonly bool _useDefaultKibanaLogging;
        /// <summary>
        /// Optional suffix for the performance log key: for activity "A" and context "B" the key
        /// becomes "A:B", while an empty context leaves it as "A".
        /// </summary>
        protected string additionalPerformanceLoggingContext = string.Empty;
        /// <summary>
        /// Subclasses may clear this to skip the local performance log while keeping usage
        /// tracking.
        /// </summary>
        protected bool _shouldLogActionPerformanceLocally = true;
        /// <summary>
        /// Because it is named, this is one operating-system mutex shared by every instance and by
        /// any process that opens this name, so actions run one at a time; passing false means
        /// creating it takes no ownership.
        /// </summary>
        protected static readonly Mutex _mutex = new Mutex(false, "MITEZA.OfficeAutomationAction.Mutex");

        /// <summary>
        /// Maps the boolean readiness flag to All or None, and turns on default usage logging only
        /// for TradingActivities. Any other action type gets no usage token and no local
        /// performance log.
        /// </summary>
        public OfficeAutomationAction(string activityTypeId,
            string category,
            bool checkForActiveForm = true,
            bool disableEventHandling = true,
            bool shouldRunAllReadinessTests = true,
            bool enableExcelInteractionLocking = true,
            bool enableExcelCache = true,
            OfficeAutomationActionType automationActionType = OfficeAutomationActionType.TradingActivities)
            : this(activityTypeId,
                category,
                shouldRunAllReadinessTests ? OfficeReadinessTestScope.All : OfficeReadinessTestScope.None,
                checkForActiveForm,
                disableEventHandling,
                enableExcelInteractionLocking,
                enableExcelCache,
                (automationActionType == OfficeAutomationActionType.TradingActivities))
        {
        }

        /// <summary>
        /// Stores the options that Execute and the cache hooks read; activityTypeId is also the
        /// usage tracking id and the performance log key.
        /// </summary>
        public OfficeAutomationAction(string activityTypeId,
            string category,
            OfficeReadinessTestScope readinessTestScope,
            bool checkForActiveForm = true,
            bool disableEventHandling = true,
            bool enableExcelInteractionLocking = true,
            bool enableExcelCache = true,
            bool useDefaultKibanaLogging = true)
            : base(activityTypeId, category)
        {
            this._checkForActiveForm = checkForActiveForm;
            this._disableEventHandling = disableEventHandling;
            this._readinessTestScope = readinessTestScope;
            this._enableExcelInteractionLocking = enableExcelInteractionLocking;
            this._enableExcelCache = enableExcelCache;
            this._activityTypeId = activityTypeId;
            this._useDefaultKibanaLogging = useDefaultKibanaLogging;
        }

        // Don't change the signature of this method to remain backward compatible
        public override void Execute()
        {
            // Becomes true only once this call holds the mutex, so the outer finally releases only
            // a mutex this call owns.
            bool ownMutex = false;

            try
            {
                // Timeout waiting for mutex
                try
                {
                    ownMutex = AcquireMutex(Timeout);
                    if (!ownMutex)
                    {
                        throw new AutomationActionTimeOutException();
                    }
                }
                catch (AbandonedMutexException e)
                {
                    Logger.Default.Error(e, "Abandoned Mutex in DynamicSharedMemoryManager::SynchronizeDynamicSharedMemory");
                    // WaitOne grants ownership even when it reports an abandoned mutex. The flag
                    // is set so the outer finally releases it after the abandonment is raised as
                    // AutomationActionAbandoned.
                    ownMutex = true;
                    throw new AutomationActionAbandoned();
                }

                if (ownMutex)
                {
                    // Track usage
                    if (_useDefaultKibanaLogging)
                    {
                        // The token is read by TrackSuccess or TrackFailure and, in the finally
                        // block, for its total duration.
                        _usageTrackingToken = UsageTracking.UsageTracking.EnableUsageTracking(_activityTypeId, _category);
                    }
                    else 
                    {
                        _usageTrackingToken = null;
                    }
                    try
                    {
                        if (_disableEventHandling)
                        {
                            // Event handling is turned off before the readiness tests and tasks.
                            // The finally block turns it back on whatever happens, so a failed
                            // action does not leave events off.
                            GlobalSettings.Instance.DisableEventHandling();
                        }

                        // Readiness failures throw here, before the lock is taken and the cache is
                        // built, and they reach HandleExceptions like any task failure.
                        OfficeReadinessTests.RunReadinessTests(_readinessTestScope);

                        // The lock is disposed when the three hooks finish or throw, so it is
                        // already released when OnSuccessfulCompletion runs.
                        using (new ExcelInteractionLock(_enableExcelInteractionLocking))
                        {
                            PreAutomationTasks();
                            AutomationTask();
                            PostAutomationTasks();
                        }

                        // Reached only when all three hooks return normally; an exception from
                        // OnSuccessfulCompletion skips TrackSuccess and is tracked as a failure
                        // instead.
                        OnSuccessfulCompletion();
                        FENDALIO.UsageTracking.UsageTracking.TrackSuccess(_usageTrackingToken);
                    }
                    catch (Exception e)
                    {   
                        FENDALIO.UsageTracking.UsageTracking.TrackFailure(_usageTrackingToken);
                        // Exceptions are not rethrown; HandleExceptions decides what, if anything,
                        // the user sees.
                        HandleExceptions(e);
                    }
                    finally
                    {
                        // Runs even when the readiness tests failed and PreAutomationTasks never
                        // built the cache; ReleaseCache does nothing when no cache exists.
                        CleanUp();

                        // The token's duration is read here, so this is skipped when no token
                        // was created above.
                        if (_useDefaultKibanaLogging && _shouldLogActionPerformanceLocally && this._usageTrackingToken != null)
                        {
                            new PerformanceLogger().LogExternallyCapturedPerformanceInMilliseconds(
                                string.IsNullOrEmpty(additionalPerformanceLoggingContext)
                                    ? this._activityTypeId
                                    : this._activityTypeId + ":" + additionalPerformanceLoggingContext,
                                this._usageTrackingToken.TotalDuration);
                        }

                        // Cleared so a later Execute on the same instance does not start with the
                        // previous token.
                        _usageTrackingToken = null;

                        if (_disableEventHandling)
                        {
                            GlobalSettings.Instance.EnableEventHandling();
                        }
                    }
                }
            }
            finally
            {
                if (ownMutex)
                {
                    ReleaseMutex();
                }
            }
        }

        /// <summary>
        /// Builds, or adds a reference to, the shared Excel application cache after the base hook,
        /// so the task body can look up open workbooks; CleanUp releases that reference.
        /// </summary>
        protected override void PreAutomationTasks()
        {
            base.PreAutomationTasks();

            if (_enableExcelCache)
            {
                OpenExcelApplicationCache.Instance.BuildCache();
            }
        }

        /// <summary>
        /// Releases the cache before the base cleanup, the reverse of the order in
        /// PreAutomationTasks.
        /// </summary>
        public override void CleanUp()
        {
            if (_enableExcelCache)
            {
                OpenExcelApplicationCache.Instance.ReleaseCache();
            }
            base.CleanUp();
        }

        /// <summary>
        /// Branches are tested in order and the first matching type wins, so a type derived from a
        /// later listed type gets the earlier treatment. Only the final catch-all branch logs;
        /// cancellations, failed authentication and an active non-modal form show nothing.
        /// </summary>
        protected override void HandleExceptions(Exception e)
        {
            if (e is LinkingUpdateException)
            {
                // A LinkingUpdateException carries several inner failures, and each one gets its
                // own toast.
                foreach (AutomationActionException exception in (e as LinkingUpdateException).Exceptions)
                {
                    ToastNotificationManager.Instance.Show(exception.Message);
                }
            }
            else if (e is MelmefenAuthenticationException ||
                e is NonModalFormActiveException ||
                e is AutomationActionCanceledException)
            {
                // Get rid of the message in the case that the user cancels a form, or an authenticaion failed
                // or if there is an active non modal form.
            }
            else if (e is SharedMemoryManagerException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.OfficeTools_GeneralErrorMessage);
            }
            else if (e is InvalidSelectionException)
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.General_Linking_UpdateSelectionOnlyWithLinked);
            }
            else if (e is NoSelectionException)
            {
                ToastNotificationManager.Instance.Show(e.Message);
            }
            else if (e is AutomationActionException ||
                e is OfficeReadinessException ||
                e is LinkingException ||
                e is NotCellTypeException)
            {
                ToastNotificationManager.Instance.Show(e.Message);
            }
            else if(e is LinkingUnSupportedChartException)
            {
                ToastNotificationManager.Instance.Show(e.Message);
            }
            else
            {
                ToastNotificationManager.Instance.Show(ResourceStrings.OfficeTools_GeneralErrorMessage);
                Logger.Default.Error(e);
            }
        }

        /// <summary>
        /// Virtual so a subclass can replace the locking; it returns false when the timeout passes
        /// without ownership.
        /// </summary>
        protected virtual bool AcquireMutex(int timeout)
        {
            return _mutex.WaitOne(timeout);
        }

        protected virtual void ReleaseMutex()
        {
            _mutex.ReleaseMutex();
        }
    }
}
