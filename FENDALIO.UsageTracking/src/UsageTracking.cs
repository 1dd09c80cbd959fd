using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using FENDALIO.Logging;
using FENDALIO.UsageTracking.Helpers;
using FENDALIO.UsageTracking.Resources;

namespace FENDALIO.UsageTracking
{
    /// <summary>
    /// Records feature usage of the host (one event per tracked token) into the local database
    /// and hands the recorded events on to <see cref="UsageTrackingUpload"/>.
    /// Events are queued by the tracking calls and written by the session task, one at a time, under
    /// the session's write mutex; BeginPrepareUpload moves them to the upload table under the same mutex.
    /// </summary>
    public class UsageTracking
    {
        private const string DATABASE_FILE_NAME = "UsageTracking";
        private const string DATABASE_FILE_EXTENSION = ".db";
        private const string OLD_DATABASE_FILE_NAME = "UsageTracking.sdf";
        private const string MICROSOFT_APPLICATION_FEATURE_SUBCATEGORY = "MicrosoftApplicationFeature";

        /// <summary>
        /// No password: the database file is not encrypted.
        /// </summary>
        private static readonly string DatabasePassword = null;
        private static readonly TimeSpan WriteMutexTimeout = TimeSpan.FromSeconds(30);

        private static readonly UsageTracking _instance = new UsageTracking();

        private readonly object _syncLock = new object();
        private SynchronizedLoggingWrapper _logger;
        private BlockingCollection<SessionEvent> _events;
        private Task _sessionTask;
        private Guid _sessionId;
        private bool _isPreparingUpload;

        private UsageTracking()
        {
        }

        public static UsageTracking Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Raised on a background thread once BeginPrepareUpload has moved the events to upload.
        /// </summary>
        public event EventHandler<UploadDataReadyEventArgs> UploadDataReady;

        #region Properties

        public bool IsStarted { get; private set; }

        /// <summary>
        /// The user id (KeyOnlineUser) the current session records its events under.
        /// </summary>
        public int KOU { get; private set; }

        /// <summary>
        /// Name of the host's configuration (environment); each one keeps its own database file.
        /// </summary>
        public string ConfigurationName { get; set; }

        /// <summary>
        /// The database file of the former SQL CE tracking, deleted on first use.
        /// </summary>
        public string OldDatabaseFileName
        {
            get { return OLD_DATABASE_FILE_NAME; }
        }

        internal string DatabaseFileName
        {
            get
            {
                return string.IsNullOrEmpty(ConfigurationName)
                    ? DATABASE_FILE_NAME + DATABASE_FILE_EXTENSION
                    : DATABASE_FILE_NAME + "." + ConfigurationName + DATABASE_FILE_EXTENSION;
            }
        }

        public string AccessToken
        {
            get { return UsageTrackingUpload.Instance.AccessToken; }
            set { UsageTrackingUpload.Instance.AccessToken = value; }
        }

        public Uri LoggingServiceUri
        {
            get { return UsageTrackingUpload.Instance.LoggingServiceUri; }
            set { UsageTrackingUpload.Instance.LoggingServiceUri = value; }
        }

        public IWebProxy LoggingServiceWebProxy
        {
            get { return UsageTrackingUpload.Instance.LoggingServiceWebProxy; }
            set { UsageTrackingUpload.Instance.LoggingServiceWebProxy = value; }
        }

        /// <summary>
        /// Set after the synchronization context of the calling thread: log calls from the background
        /// tasks are posted to it.
        /// </summary>
        public ILogger Logger
        {
            get { return _logger == null ? null : _logger.Logger; }
            set
            {
                _logger = new SynchronizedLoggingWrapper(value);
                UsageTrackingUpload.Instance.Logger = _logger;
            }
        }

        #endregion

        #region Tracking

        /// <summary>
        /// Starts tracking one use of a feature. The trigger type is taken from
        /// <see cref="EntryPointHelper.CurrentThreadTriggerType"/> of the calling thread.
        /// </summary>
        public static UsageTrackingToken EnableUsageTracking(string activityTypeId, string category, bool isMicrosoftApplicationFeature = false, bool trackTime = true)
        {
            if (string.IsNullOrEmpty(activityTypeId))
            {
                throw new ArgumentException(StringResources.PARAM_CANNOT_BE_NULL_OR_EMPTY, "activityTypeId");
            }

            return new UsageTrackingToken(activityTypeId, category, EntryPointHelper.CurrentThreadTriggerType, isMicrosoftApplicationFeature, trackTime);
        }

        public static void SetNumberOfOperations(UsageTrackingToken token, int numberOfOperations)
        {
            if (token != null)
            {
                token.NumberOfOperations = numberOfOperations;
            }
        }

        public static void TrackSuccess(UsageTrackingToken token)
        {
            Instance.Track(token, SessionEventStatus.Success);
        }

        public static void TrackFailure(UsageTrackingToken token)
        {
            Instance.Track(token, SessionEventStatus.Failure);
        }

        public static void TrackCancelled(UsageTrackingToken token)
        {
            Instance.Track(token, SessionEventStatus.Canceled);
        }

        /// <summary>
        /// A null token is not tracked. Without a running session the event is not recorded.
        /// </summary>
        private void Track(UsageTrackingToken token, string statusValue)
        {
            if (token == null)
            {
                return;
            }

            if (token.HasBeenTracked)
            {
                throw new InvalidOperationException(StringResources.TOKEN_ALREADY_TRACKED);
            }

            token.HasBeenTracked = true;
            token.StatusValue = statusValue;
            token.StopTrackDuration();

            SessionEvent trackedEvent = new SessionEvent(token.ActivityTypeId, token.Category, token.TriggerType,
                token.NumberOfOperations, token.TotalDuration, token.StatusValue);
            trackedEvent.SubCategory = token.IsMicrosoftApplicationFeature ? MICROSOFT_APPLICATION_FEATURE_SUBCATEGORY : "";
            trackedEvent.AdditionalMetrics = token.AdditionalMetrics;

            lock (_syncLock)
            {
                if (IsStarted && !_events.IsAddingCompleted)
                {
                    _events.Add(trackedEvent);
                }
            }
        }

        #endregion

        #region Session

        /// <summary>
        /// Opens (or creates) the database and starts the session task that writes the tracked events;
        /// with <paramref name="startUpload"/> the upload process is started as well.
        /// </summary>
        public void StartSession(bool startUpload, string officeVersion, string hostApp, int userId, string ipAddress)
        {
            lock (_syncLock)
            {
                if (IsStarted)
                {
                    throw new InvalidOperationException(StringResources.SESSION_ALREADY_STARTED);
                }

                string dbFileName = DatabaseFileName;
                using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
                {
                    if (!PrepareDatabase(dbHandler))
                    {
                        Log(StringResources.DB_COULD_NOT_START_SESSION);
                        return;
                    }
                }

                Guid sessionId = Guid.NewGuid();
                MelmefenSessionData sessionData = new MelmefenSessionData(officeVersion, hostApp, userId, ipAddress);
                BlockingCollection<SessionEvent> events = new BlockingCollection<SessionEvent>();

                _sessionId = sessionId;
                _events = events;
                KOU = userId;
                _sessionTask = new Task(() => RunSession(dbFileName, sessionId, sessionData, events), TaskCreationOptions.LongRunning).LogErrors();
                _sessionTask.Start();
                IsStarted = true;
                Log(StringResources.SESSION_RUNNING);

                if (startUpload)
                {
                    UsageTrackingUpload.Instance.Start(dbFileName, DatabasePassword);
                }
            }
        }

        /// <summary>
        /// Stops the upload process, then writes the events still queued and ends the session.
        /// </summary>
        public void Shutdown()
        {
            Task sessionTask;
            lock (_syncLock)
            {
                if (!IsStarted)
                {
                    return;
                }

                IsStarted = false;
                Log(string.Format(StringResources.WRITING_REMAINING_EVENTS_BEFORE_SHUTDOWN, _events.Count));
                _events.CompleteAdding();
                sessionTask = _sessionTask;
                _sessionTask = null;
            }

            UsageTrackingUpload.Instance.Shutdown();
            sessionTask.Wait();
        }

        /// <summary>
        /// A missing, inaccessible or corrupt database, or one past its maximum size, is created anew.
        /// </summary>
        private bool PrepareDatabase(DatabaseHandler dbHandler)
        {
            bool create = true;
            switch (dbHandler.IsDatabaseAccessible(DatabasePassword))
            {
                case DatabaseAccessibility.DoesNotExist:
                    Log(StringResources.DB_NOT_FOUND);
                    break;
                case DatabaseAccessibility.Accessible:
                    create = dbHandler.IsDatabaseTooBig();
                    if (create)
                    {
                        Log(StringResources.DB_TOO_BIG);
                    }
                    break;
                default:
                    Log(StringResources.DB_INACCESSIBLE);
                    break;
            }

            if (create)
            {
                Log(StringResources.DB_CREATING_NEW);
                dbHandler.CreateDatabase(DatabasePassword, true);
                Log(StringResources.DB_CREATED_SUCCESSFULLY);
            }

            dbHandler.MigrateDatabase(DatabasePassword);
            return dbHandler.IsDatabaseAccessible(DatabasePassword) == DatabaseAccessibility.Accessible;
        }

        /// <summary>
        /// Holds the session mutex for the life of the session (so other processes see it running) and
        /// writes each queued event under the session's write mutex. An error ends the session.
        /// </summary>
        private void RunSession(string dbFileName, Guid sessionId, MelmefenSessionData sessionData, BlockingCollection<SessionEvent> events)
        {
            using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
            using (MutexHelper mutexHelper = new MutexHelper())
            {
                try
                {
                    mutexHelper.AquireMutex(MutexHelper.GetSessionMutexName(dbHandler, sessionId));
                    dbHandler.Connect(DatabasePassword);

                    string writeMutexName = MutexHelper.GetSessionWriteMutexName(dbHandler, sessionId);
                    foreach (SessionEvent trackedEvent in events.GetConsumingEnumerable())
                    {
                        if (!mutexHelper.AquireMutex(writeMutexName, false, WriteMutexTimeout))
                        {
                            throw new TimeoutException(StringResources.WRITE_MUTEX_TIMEOUT);
                        }

                        try
                        {
                            dbHandler.WriteEvent(sessionId, trackedEvent, sessionData);
                        }
                        finally
                        {
                            mutexHelper.ReleaseMutex(writeMutexName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(StringResources.EXCEPTION_IN_USAGE_TRACKING_SESSION, ex);
                    lock (_syncLock)
                    {
                        events.CompleteAdding();
                    }
                }
            }
        }

        #endregion

        #region Upload

        /// <summary>
        /// Moves the recorded events of the sessions that no longer run (and of the current one) to the
        /// upload table on a background task, then raises <see cref="UploadDataReady"/>.
        /// </summary>
        public void BeginPrepareUpload(string dbFileName, string dbPassword)
        {
            Guid currentSessionId;
            lock (_syncLock)
            {
                if (_isPreparingUpload)
                {
                    throw new InvalidOperationException(StringResources.ALREADY_PREPARING_UPLOAD);
                }

                if (!IsStarted)
                {
                    throw new InvalidOperationException(StringResources.ALREADY_PREPARING_UPLOAD_OR_SHUTTING_DOWN);
                }

                _isPreparingUpload = true;
                currentSessionId = _sessionId;
            }

            Task.Factory.StartNew(() => PrepareUpload(dbFileName, dbPassword, currentSessionId), TaskCreationOptions.LongRunning).LogErrors();
        }

        private void PrepareUpload(string dbFileName, string dbPassword, Guid currentSessionId)
        {
            DataUploadInfo uploadInfo = new DataUploadInfo();
            try
            {
                using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
                using (MutexHelper mutexHelper = new MutexHelper())
                {
                    dbHandler.Connect(dbPassword);

                    List<Guid> sessionIds = new List<Guid>();
                    foreach (Guid sessionId in dbHandler.GetAllSessionIDs())
                    {
                        if (sessionId == currentSessionId)
                        {
                            if (!mutexHelper.AquireMutex(MutexHelper.GetSessionWriteMutexName(dbHandler, sessionId), true, WriteMutexTimeout))
                            {
                                throw new TimeoutException(StringResources.WRITE_MUTEX_TIMEOUT);
                            }
                            sessionIds.Add(sessionId);
                        }
                        else if (mutexHelper.AquireMutex(MutexHelper.GetSessionMutexName(dbHandler, sessionId)))
                        {
                            // Nobody holds the session mutex: that session has ended.
                            sessionIds.Add(sessionId);
                        }
                    }

                    int eventsPrepared;
                    dbHandler.MoveSessionsToUpload(sessionIds, out eventsPrepared);
                    uploadInfo.EventsPrepared = eventsPrepared;
                    uploadInfo.Success = true;
                }
            }
            catch (Exception ex)
            {
                LogError(StringResources.EXCEPTION_IN_PREPARE_UPLOAD, ex);
            }
            finally
            {
                lock (_syncLock)
                {
                    _isPreparingUpload = false;
                }
            }

            EventHandler<UploadDataReadyEventArgs> handler = UploadDataReady;
            if (handler != null)
            {
                handler(this, new UploadDataReadyEventArgs(uploadInfo));
            }
        }

        #endregion

        private void Log(string message)
        {
            if (_logger != null)
            {
                _logger.Log(message);
            }
        }

        private void LogError(string message, Exception ex)
        {
            if (_logger != null)
            {
                _logger.LogError(message, ex);
            }
        }
    }
}
