/*
 * Fixed texts used across usage tracking: name formats for per-session mutexes, and messages for
 * exceptions, log lines and database entries. Keeping them in one place means a wording change
 * here alters every exception and log line that uses it.
 */
namespace FENDALIO.UsageTracking.Resources
{
    internal static class StringResources
    {
        /// <summary>
        /// {0} takes the database file hash and {1} the session Guid in "N" form, so each database
        /// gets its own set of session mutexes; the Write variant differs only by the added
        /// ".Write" segment, which keeps the two names distinct.
        /// </summary>
        public static readonly string SESSION_MUTEX_NAMING_FORMAT = "{0}.Session.{1}";
        public static readonly string SESSION_WRITE_MUTEX_NAMING_FORMAT = "{0}.Session.Write.{1}";       


        /// <summary>
        /// For example, UsageTrackingUpload throws SESSION_ALREADY_STARTED from Start and logs
        /// EXCEPTION_IN_UPLOAD and DB_DOES_NOT_EXIST_OR_INACCESSIBLE.
        /// </summary>
        public static readonly string PARAM_CANNOT_BE_NULL_OR_EMPTY = "Parameter cannot be null or empty.";
        public static readonly string TOKEN_ALREADY_TRACKED = "This token has already been tracked. To track additional events, a new UsageTrackingToken must be created.";
        public static readonly string EXCEPTION_IN_USAGE_TRACKING_SESSION = "Exception occured in usage tracking session. Session is shutting down.";
        public static readonly string EXCEPTION_IN_PREPARE_UPLOAD = "Exception occured while preparing upload data. The process did not complete.";
        public static readonly string EXCEPTION_IN_UPLOAD = "Exception occured while upload data to the Market Intelligence Platform. The process did not complete.";
        public static readonly string DB_DOES_NOT_EXIST_OR_INACCESSIBLE = "Database could not be accessed. It either does not exist or the database file was corrupted.";
        public static readonly string DB_FILE_ALREADY_EXISTS = "Database file already exists.";
        public static readonly string DB_CONNECTION_ALREADY_OPEN = "Database connection is already open.";
        public static readonly string WRITE_MUTEX_TIMEOUT = "The attempt to aquire the current session's write mutex timed out.";
        public static readonly string ALREADY_PREPARING_UPLOAD = "This UsageTracking instance is already preparing upload data.";
        public static readonly string ALREADY_PREPARING_UPLOAD_OR_SHUTTING_DOWN = "This UsageTracking instance is already preparing upload data or is shutting down. Upload data preparation is not available.";
        public static readonly string SESSION_ALREADY_STARTED = "Session is already started.";

        /// <summary>
        /// Status texts for database checks and session start-up.
        /// </summary>
        public static readonly string DB_NOT_FOUND = "Usage tracking database not found.";
        public static readonly string DB_TOO_BIG = "Usage tracking database has exceeded max file size.";
        public static readonly string DB_INACCESSIBLE = "Usage tracking database found but inaccessible.";
        public static readonly string DB_CREATING_NEW = "Creating new database file...";
        public static readonly string DB_COULD_NOT_START_SESSION = "Could not start usage tracking session.";
        public static readonly string DB_CREATED_SUCCESSFULLY = "Usage tracking database created successfully.";
        public static readonly string SESSION_RUNNING = "Usage tracking session started.";
        /// <summary>
        /// {0} takes a count of events to be written.
        /// </summary>
        public static readonly string WRITING_REMAINING_EVENTS_BEFORE_SHUTDOWN = "Writing remaining {0} events to database before shutting down usage tracking...";
    }
}
