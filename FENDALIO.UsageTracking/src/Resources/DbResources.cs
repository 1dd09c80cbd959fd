/*
 * Central names for the usage-tracking database: table names, embedded SQL script resource paths,
 * SQL parameter names and text length limits. Keeping them here lets the SQL helpers and database
 * code share the same strings, so a renamed script or a changed parameter placeholder must be
 * mirrored here.
 */
namespace FENDALIO.UsageTracking.Resources
{
    internal static class DbResources
    {
        internal static readonly string EVENTS_UPLOAD_TABLE_NAME = "EventsToUpload";
        internal static readonly string SESSIONS_UPLOAD_TABLE_NAME = "SessionsToUpload";

        /// <summary>
        /// Resource paths are relative: ResourceHelper prepends "MITEZA.UsageTracking.", so
        /// SQL_INSERT_EVENT resolves to "MITEZA.UsageTracking.Resources.InsertEvent.sql". A name
        /// with no matching embedded resource makes CreateCommandFromResourceSql return null and
        /// ExecuteCommandFromResourceSql throw FileNotFoundException.
        /// </summary>
        internal static readonly string SQL_COPY_EVENTS_TO_UPLOAD = "Resources.CopyEventsToUpload.sql";
        internal static readonly string SQL_CREATE_EVENTS_TABLE = "Resources.CreateEventsTable.sql";
        internal static readonly string SQL_CREATE_EVENTS_TO_UPLOAD_TABLE = "Resources.CreateEventsToUploadTable.sql";
        internal static readonly string SQL_CREATE_METADATA_TABLE = "Resources.CreateMetadataTable.sql";
        internal static readonly string SQL_DELETE_SESSION_EVENTS = "Resources.DeleteSessionEvents.sql";
        internal static readonly string SQL_GET_SESSION_IDS = "Resources.GetSessionIDs.sql";
        internal static readonly string SQL_RUN_INTEGRITY_CHECK = "Resources.RunIntegrityCheck.sql";
        internal static readonly string SQL_INITIALIZE_METADATA = "Resources.InitializeMetadata.sql";
        internal static readonly string SQL_INSERT_EVENT = "Resources.InsertEvent.sql";
        internal static readonly string SQL_INSERT_SESSION = "Resources.InsertSession.sql";
        /// <summary>
        /// Resource path of the numbered migration script; its SQL text is loaded like the others.
        /// </summary>
        internal static readonly string SQL_MIGRATION_1_ADD_ADDITIONAL_METRICS_COLUMN = "Resources.Migrations.1-AddAdditionalMetricsColumn.sql";

        internal static readonly string SQL_CREATE_MESSAGE_TABLE = "Resources.CreateMessageTable.sql";
        internal static readonly string SQL_INSERT_MESSAGE = "Resources.InsertMessageRecord.sql";
        internal static readonly string SQL_DELETE_MESSAGES = "Resources.DeleteMessageRecords.sql";

        /// <summary>
        /// Parameter names carry no prefix character, and several differ from the constant's name,
        /// e.g. SQL_PARAM_ACTION_NAME is "ActivityType" and SQL_PARAM_USER_ID is "KeyOnlineUser".
        /// </summary>
        internal static readonly string SQL_PARAM_KEY_RECORD = "KeyRecord";
        internal static readonly string SQL_PARAM_ACCESSED = "Accessed";
        internal static readonly string SQL_PARAM_KEY_LOG_SOURCE = "KeyLogSource";
        internal static readonly string SQL_PARAM_SESSION_ID = "SessionID";
        internal static readonly string SQL_PARAM_ACTION_NAME = "ActivityType";
        internal static readonly string SQL_PARAM_DURATION = "Duration";
        internal static readonly string SQL_PARAM_NUMBER_OF_OPERATIONS = "NumberOfOperations";
        internal static readonly string SQL_PARAM_TRIGGER_TYPE = "TriggerType";
        internal static readonly string SQL_PARAM_CATEGORY = "Category";
        internal static readonly string SQL_PARAM_SUB_CATEGORY = "SubCategory";
        internal static readonly string SQL_PARAM_STATUS_VALUE = "StatusValue";
        internal static readonly string SQL_PARAM_USER_ID = "KeyOnlineUser";
        internal static readonly string SQL_PARAM_HOST_APP = "HostApp";
        internal static readonly string SQL_PARAM_IP_ADDRESS = "IP";
        internal static readonly string SQL_PARAM_MAC_ADDRESS = "MAC";
        internal static readonly string SQL_PARAM_MACHINE_NAME = "MachineName";
        internal static readonly string SQL_PARAM_PLUGIN_VERSION = "PluginVersion";
        internal static readonly string SQL_PARAM_WINDOWS_VERSION = "WindowsVersion";
        internal static readonly string SQL_PARAM_OFFICE_VERSION = "OfficeVersion";
        internal static readonly string SQL_PARAM_CPU = "CPU";
        internal static readonly string SQL_PARAM_MEMORY = "Memory";
        internal static readonly string SQL_PARAM_ADDITIONAL_METRICS = "AdditionalMetrics";

        /// <summary>
        /// Length caps for text values: passed to PrepForDB(source, length), a longer value is cut,
        /// so a 20-character machine name stays whole under 64 and a 70-character one keeps its
        /// first 64.
        /// </summary>
        internal static readonly int SQL_FIELDLEN_IP_ADDRESS = 45;
        internal static readonly int SQL_FIELDLEN_MAC_ADDRESS = 17;
        internal static readonly int SQL_FIELDLEN_MACHINE_NAME = 64;
        internal static readonly int SQL_FIELDLEN_PLUGIN_VERSION = 16;
        internal static readonly int SQL_FIELDLEN_OS_VERSION = 8;
    }
}
