/*
 * Runs usage-data upload on a background task. After a start-up delay, each cycle takes a named
 * mutex shared across processes, asks UsageTracking.Instance to prepare upload data, then sends
 * stored activity records in batches as JSON POSTs with a bearer token and deletes each sent batch
 * from the local database. Connection settings are lock-guarded properties that other threads may
 * change, and each cycle reads them once. Progress and errors go to the logger and to message rows
 * in the database; Shutdown cancels the loop and waits for it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FENDALIO.UsageTracking.Helpers;
using FENDALIO.UsageTracking.KafkaDataStructure;
using Newtonsoft.Json;

namespace FENDALIO.UsageTracking
{
    internal class UsageTrackingUpload
    {
        /// <summary>
        /// 3 minutes before the first cycle, 30 minutes between cycles, and at most 20 records per
        /// POST.
        /// </summary>
        private const int INITIAL_UPLOAD_DELAY_IN_MINS = 3;
        private const int UPLOAD_INTERVAL_IN_MINS = 30;
        private const int UPLOAD_BATCH_MAX_SIZE = 20;

        private Task _uploadTask;
        private CancellationTokenSource _uploadCancellationSource;
        private ManualResetEventSlim _uploadDataReadyEvent;
        private SynchronizedLoggingWrapper _logger;
        private int _numberOfRecordForUpload;


        private string _accessToken;
        private Uri _loggingServiceUri;
        private IWebProxy _loggingServiceWebProxy;

        private object syncLock = new object();

        public static UsageTrackingUpload Instance = new UsageTrackingUpload();

        private UsageTrackingUpload() { }
        /// <summary>
        /// Each access locks syncLock; DoUpload copies AccessToken and LoggingServiceUri once per
        /// cycle, so a change applies from the next cycle.
        /// </summary>
        public string AccessToken { get { lock (syncLock) { return _accessToken; } } set { lock (syncLock) { _accessToken = value; } } }
        public Uri LoggingServiceUri { get { lock (syncLock) { return _loggingServiceUri; } } set { lock (syncLock) { _loggingServiceUri = value; } } }
        public IWebProxy LoggingServiceWebProxy { get { lock (syncLock) { return _loggingServiceWebProxy; } } set { lock (syncLock) { _loggingServiceWebProxy = value; } } }

        /// <summary>
        /// Start's missing-URI path and the upload loop call _logger without null checks, so assign
        /// it before Start.
        /// </summary>
        internal SynchronizedLoggingWrapper Logger { get => _logger; set => _logger = value; }

        internal bool IsActive
        {
            // Any state other than Canceled, Faulted or RanToCompletion, including created but not
            // yet started, counts as active.
            get { return _uploadTask != null &&
                    _uploadTask.Status != TaskStatus.Canceled &&
                    _uploadTask.Status != TaskStatus.Faulted &&
                    _uploadTask.Status != TaskStatus.RanToCompletion; }
        }

        internal void Start(string dbFileName, string dbPassword)
        {
            if (IsActive)
            {
                throw new InvalidOperationException(Resources.StringResources.SESSION_ALREADY_STARTED);
            }

            // Only the URI is checked here; a missing token does not stop the task, it only
            // shortens the wait between cycles.
            if (LoggingServiceUriIsValid(LoggingServiceUri))
            {
                _uploadCancellationSource = new CancellationTokenSource();
                _uploadDataReadyEvent = new ManualResetEventSlim();

                // The token given to the Task constructor keeps the task from running if
                // cancellation comes before it starts; LongRunning hints at a dedicated thread.
                _uploadTask = (new Task(() => { Run(_uploadCancellationSource.Token, dbFileName, dbPassword); },
                    _uploadCancellationSource.Token, TaskCreationOptions.LongRunning)).LogErrors();
                _uploadTask.Start();
            }
            else
            {
                // No task is created, so IsActive stays false and Start may be called again once a
                // URI is set.
                InsertDatabaseMessage("UT Upload Process Not Started. No Service Uri Specified.", dbFileName, dbPassword);
                _logger.LogError("UT Upload Process Not Started. No Service Uri Specified.");
            }

        }

        internal void Shutdown()
        {
            if (!IsActive)
            {
                return;
            }

            _uploadCancellationSource.Cancel();
            _uploadTask.Wait();
            _uploadTask = null;
        }

        private void Run(CancellationToken cancellationToken, string dbFileName, string dbPassword)
        {
            const int MILLISECONDS_IN_MINUTE = 60000;
            double nextUploadInterval = UPLOAD_INTERVAL_IN_MINS;
            // Named mutex, so other processes using the same name contend for it and only one runs
            // an upload cycle at a time.
            Mutex mutex = new Mutex(false, "MELMEFEN.UsageDataUpload");

            // 180,000 ms, cut short if cancellation is requested; the start message is written
            // either way.
            cancellationToken.WaitHandle.WaitOne(INITIAL_UPLOAD_DELAY_IN_MINS * MILLISECONDS_IN_MINUTE);
            InsertDatabaseMessage("Upload Process Started.", dbFileName, dbPassword);

            while (!cancellationToken.IsCancellationRequested)
            {
                bool mutexLocked = false;

                try
                {
                    try
                    {
                        // Zero timeout: if another process holds the mutex, the loop ends for good
                        // instead of retrying, and the stop message is written.
                        mutexLocked = mutex.WaitOne(TimeSpan.Zero);
                        if (!mutexLocked)
                        {
                            break;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // An abandoned mutex still transfers ownership, so the cycle proceeds and
                        // the finally block releases it.
                        mutexLocked = true;
                    }

                    if (mutexLocked)
                    {
                        PrepareUpload(cancellationToken, dbFileName, dbPassword);
                        // Cancellation during preparation skips the upload; the finally block
                        // still releases the mutex before the loop exits.
                        if (cancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        nextUploadInterval = DoUpload(cancellationToken, dbFileName, dbPassword);
                    }
                }
                catch (Exception ex)
                {
                    // A cancelled wait in PrepareUpload also lands here as
                    // OperationCanceledException; nextUploadInterval keeps its previous value.
                    _logger.LogError(Resources.StringResources.EXCEPTION_IN_UPLOAD, ex);
                }
                finally
                {
                    if (mutexLocked)
                    {
                        mutex.ReleaseMutex();
                    }
                }

                // 30 minutes is 1,800,000 ms, and the 3-minute interval from DoUpload is 180,000
                // ms; cancellation ends the wait at once.
                cancellationToken.WaitHandle.WaitOne((int)(nextUploadInterval * MILLISECONDS_IN_MINUTE));
            }

            InsertDatabaseMessage("Upload Process Stopped.", dbFileName, dbPassword);
        }

        private void InsertDatabaseMessage(string message, string dbFileName, string dbPassword)
        {
            using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
            {
                try
                {
                    if (DatabaseAccessible(dbHandler, dbPassword))
                    {
                        dbHandler.Connect(dbPassword);

                        DateTime timeLogged = DateTime.Now;
                        // Before inserting, records older than five days are removed through
                        // DeleteOldUploadScheduleRecords.
                        dbHandler.DeleteOldUploadScheduleRecords(timeLogged.AddDays(-5));
                        dbHandler.InsertMessageRecord(timeLogged, message);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError("Upload Message Error", ex);
                }
            }
        }

        private bool DatabaseAccessible(DatabaseHandler dbHandler, string dbPassword)
        {
            DatabaseAccessibility accessibility = dbHandler.IsDatabaseAccessible(dbPassword);
            if (accessibility != DatabaseAccessibility.Accessible)
            {
                // Workaround for mismatching database file/schema, which could occur when loading different db versions.
                dbHandler.CreateDatabase(dbPassword, true);
                // CreateDatabase is called with true and accessibility is checked once more; if it
                // still fails, the method logs and returns false.
                accessibility = dbHandler.IsDatabaseAccessible(dbPassword);
            }
            bool result = accessibility == DatabaseAccessibility.Accessible;
            if (!result)
                _logger.Log(Resources.StringResources.DB_DOES_NOT_EXIST_OR_INACCESSIBLE);

            return result;
        }

        private bool AccessTokenIsValid(string token)
        {
            return !String.IsNullOrEmpty(token);
        }

        private bool LoggingServiceUriIsValid(Uri uri)
        {
            return uri != null;
        }

        private double DoUpload(CancellationToken cancellationToken, string dbFileName, string dbPassword)
        {
            string accessToken = AccessToken;
            Uri loggingServiceUri = LoggingServiceUri;

            if (!AccessTokenIsValid(accessToken) || !LoggingServiceUriIsValid(loggingServiceUri))
            {
                // Integer division: 30 / 10 gives 3, so without a token or URI the next cycle
                // comes in 3 minutes and the database is not opened.
                return UPLOAD_INTERVAL_IN_MINS / 10;
            }

            double nextUploadInterval = GetNextUploadInterval();

            int sessionUploadCount = 0;
            int activityUploadCount = 0;


            using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
            {
                try
                {
                    // Unlike InsertDatabaseMessage, this path does not try CreateDatabase when the
                    // file is not accessible.
                    DatabaseAccessibility accessibility = dbHandler.IsDatabaseAccessible(dbPassword);

                    if (accessibility == DatabaseAccessibility.Accessible)
                    {
                        dbHandler.Connect(dbPassword);

                        try
                        {
                            int batchSize = UPLOAD_BATCH_MAX_SIZE;
                            int uploadBatchBookmark = -1;

                            // Example: 45 stored records go out as 20, 20 and 5, then an empty
                            // fetch ends the loop with activityUploadCount 45; a failed POST also
                            // ends it, leaving that batch stored for the next cycle.
                            while (!cancellationToken.IsCancellationRequested)
                            {
                                List<ActivityRecord> activityRecords = dbHandler.GetActivitiesForUpload(batchSize, out uploadBatchBookmark);

                                if (activityRecords.Count == 0 || !UploadToKafka(loggingServiceUri, accessToken, activityRecords))
                                {
                                    break;
                                }

                                activityUploadCount += activityRecords.Count;

                                // The bookmark from the fetch marks the rows to delete; a deleted
                                // count that differs from the batch size logs an error and calls
                                // UsageTracking.Instance.Shutdown.
                                if (dbHandler.DeleteUploadedActivities(uploadBatchBookmark) != activityRecords.Count)
                                {
                                    _logger.LogError(Resources.StringResources.DB_DOES_NOT_EXIST_OR_INACCESSIBLE);
                                    UsageTracking.Instance.Shutdown();
                                    break;
                                }

                                Thread.Sleep(250);
                            }
                        }
                        finally
                        {
                            // Runs even when a batch fails or throws, so each cycle leaves a count
                            // message and the next scheduled time in the database.
                            dbHandler.InsertMessageRecord(DateTime.Now, "Uploaded: " + sessionUploadCount + " sessions and " + activityUploadCount
                                + " activities.");
                            dbHandler.InsertMessageRecord(DateTime.Now, "Next Upload At: " + DateTime.Now.AddMinutes(nextUploadInterval));
                        }
                    }
                    else
                    {
                        _logger.Log(Resources.StringResources.DB_DOES_NOT_EXIST_OR_INACCESSIBLE);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(Resources.StringResources.EXCEPTION_IN_UPLOAD, ex);
                }
            }

            return nextUploadInterval;
        }


        private bool UploadToKafka(Uri loggingServiceUri, string accessToken, List<ActivityRecord> activityRecords)
        {
            bool RetValue = false;
            HttpWebResponse response = null;

            try
            {
                string JsonString = JsonConvert.SerializeObject(activityRecords);

                HttpWebRequest webRequest = BuildPostRequest(loggingServiceUri, accessToken, JsonString);
                // GetResponse throws WebException for error status codes and network failures, so
                // true means the server answered with a success status.
                response = (HttpWebResponse)webRequest.GetResponse();

                RetValue = true;
            }
            catch (Exception ex)
            {
                RetValue = false;
                _logger.LogError(Resources.StringResources.EXCEPTION_IN_UPLOAD, ex);
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }

            return RetValue;
        }

        private HttpWebRequest BuildPostRequest(Uri uri, string accessToken, string postData)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
            // Default credentials of the current security context are attached; the proxy is
            // replaced only when one is configured, otherwise the default proxy applies.
            webRequest.Credentials = CredentialCache.DefaultCredentials;

            IWebProxy webProxy = LoggingServiceWebProxy;
            if (webProxy != null)
                webRequest.Proxy = webProxy;

            webRequest.Method = "POST";
            webRequest.ContentType = "application/json; charset=utf-8";

            string token = String.Format(CultureInfo.InvariantCulture, "Bearer {0}", accessToken);
            webRequest.Headers["Authorization"] = token;


            byte[] postDataAsBytes = Encoding.UTF8.GetBytes(postData);
            // ContentLength counts UTF-8 bytes, not characters: "é" is one character but two
            // bytes.
            webRequest.ContentLength = postDataAsBytes.Length;
            Stream stream = webRequest.GetRequestStream();
            stream.Write(postDataAsBytes, 0, postDataAsBytes.Length);
            stream.Close();

            return webRequest;
        }

        private double GetNextUploadInterval()
        {
            return UPLOAD_INTERVAL_IN_MINS;
        }

        private int PrepareUpload(CancellationToken cancellationToken, string dbFileName, string dbPassword)
        {
            // Reset first so a signal from the previous cycle cannot end this wait early;
            // subscribing before BeginPrepareUpload means an immediate completion is not missed.
            _uploadDataReadyEvent.Reset();
            UsageTracking.Instance.UploadDataReady += UploadDataReady;
            UsageTracking.Instance.BeginPrepareUpload(dbFileName, dbPassword);

            // Returns when UploadDataReady sets the event; a cancelled token makes Wait throw
            // OperationCanceledException, which Run's catch handles.
            _uploadDataReadyEvent.Wait(cancellationToken);
            return _numberOfRecordForUpload;
        }

        private void UploadDataReady(object sender, UploadDataReadyEventArgs e)
        {
            _numberOfRecordForUpload = e.UploadInfo.EventsPrepared;

            _uploadDataReadyEvent.Set();
            // Unsubscribing here keeps one subscription per cycle, so handlers do not pile up
            // across cycles.
            UsageTracking.Instance.UploadDataReady -= UploadDataReady;
        }
    }
}
