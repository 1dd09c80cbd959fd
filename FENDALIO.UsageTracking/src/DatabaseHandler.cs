/*
 * Keeps usage-tracking events in a SQLite file opened with a password under the user's local app
 * data folder, and stages them for upload. Callers first probe the file with IsDatabaseAccessible,
 * build it with CreateDatabase or update it with MigrateDatabase, then call Connect, which opens
 * one long-lived connection and prepares three reusable commands; every method that uses that
 * connection or those commands needs Connect to have run first. WriteEvent inserts single events,
 * and MoveSessionsToUpload moves each session's events into the upload table, one transaction per
 * session. GetActivitiesForUpload reads a batch ordered by ID, and DeleteUploadedActivities uses
 * the batch's highest ID to remove it. Disconnect and Dispose release the connection, the commands
 * and pooled file handles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking.Helpers;
using FENDALIO.UsageTracking.Resources;
using System.Data.Common;
using Microsoft.Data.Sqlite;
using System.ComponentModel;
using FENDALIO.UsageTracking.KafkaDataStructure;
using Newtonsoft.Json;
using FENDALIO.Logging;

namespace FENDALIO.UsageTracking
{
    internal class DatabaseHandler : IDisposable
    {
        /// <summary>
        /// Written as the KeyLogSource value of every row WriteEvent inserts.
        /// </summary>
        private const int OBLEVIA_KEY_LOG_SOURCE_ID = 3;

        /// <summary>
        /// Full path built once in the constructor; every check, create, migrate and connect step
        /// uses it.
        /// </summary>
        private string _dbFileName;
        /// <summary>
        /// Null whenever no connection is open: Connect refuses to run while it is set, and
        /// Disconnect does nothing while it is null.
        /// </summary>
        private SqliteConnection _connection;
        /// <summary>
        /// Prepared once by Connect and reused by WriteEvent; its parameters are cleared after each
        /// insert so the next call starts with an empty set.
        /// </summary>
        private SqliteCommand _cmdInsertEvent;
        /// <summary>
        /// Reused by MoveSessionToUpload for the copy step; it gets a new SessionId parameter and
        /// transaction on each use.
        /// </summary>
        private SqliteCommand _cmdCopyEvents;
        /// <summary>
        /// Reused by MoveSessionToUpload to remove a session's events after they have been copied.
        /// </summary>
        private SqliteCommand _cmdDeleteSessionEvents;

        /// <summary>
        /// Makes Dispose run its cleanup only once.
        /// </summary>
        private bool _disposed;

        #region Object Properties

        internal string DatabaseFileName
        {
            get
            {
                return _dbFileName;
            }
        }


        /// <summary>
        /// Hash of the full path string, not of the file contents, recomputed on every read.
        /// </summary>
        internal string DatabaseFileNameSHA1
        {
            get
            {
                return CryptoHelper.GetSHA1FromString(_dbFileName);
            }
        }

        #endregion


        #region Object Methods

        internal DatabaseHandler(string filename)
        {
            // Path.Combine returns filename unchanged when it is already an absolute path, so
            // callers can pass either a bare name or a full path.
            _dbFileName = System.IO.Path.Combine(UserData.UserLocalAppDataDirectory, filename);
        }

        #endregion


        #region Database Methods

        #region Configuration Methods

        internal DatabaseAccessibility IsDatabaseAccessible(string password)
        {
            // Separates a missing file from one that exists but cannot be opened, which the catch
            // below reports as Inaccessible.
            if (!File.Exists(_dbFileName))
            {
                return DatabaseAccessibility.DoesNotExist;
            }

            try
            {
                using (SqliteConnection con = SqlHelper.GetConnection(_dbFileName, password))
                {
                    con.Open();
                    // Beginning and rolling back an empty transaction exercises the opened
                    // connection before the integrity check; any failure in opening, in this step
                    // or in the check falls to the catch.
                    using (SqliteTransaction tx = con.BeginTransaction())
                    {
                        tx.Rollback();
                    }

                    using (SqliteCommand cmd = SqlHelper.CreateCommandFromResourceSql(con, DbResources.SQL_RUN_INTEGRITY_CHECK))
                    {
                        // Only a result of "OK", in any letter case, counts as healthy, and any
                        // other text is treated as corruption; a null result makes ToString throw,
                        // which the catch turns into Inaccessible.
                        if (cmd.ExecuteScalar().ToString().Equals("OK", StringComparison.OrdinalIgnoreCase))
                        {
                            return DatabaseAccessibility.Accessible;
                        }
                        else
                        {
                            return DatabaseAccessibility.Corrupt;
                        }
                    }
                }
            }
            catch
            {
                // Every exception, whatever its cause, is reported the same way, and nothing is
                // logged.
                return DatabaseAccessibility.Inaccessible;
            }
        }


        internal bool IsDatabaseTooBig()
        {
            return SqlHelper.IsDatabaseTooBig(_dbFileName);
        }


        /// <summary>
        /// Deletes and re-creates the Database File.  All data is lost.
        /// </summary>
        internal void CreateDatabase(string password, bool replaceIfExists)
        {
            // Check that file doesn't already exist.  If it does, throw an IOException
            if (File.Exists(_dbFileName))
            {
                if (replaceIfExists)
                {
                    // Pooled connections can keep the file open; clearing them first lets
                    // File.Delete remove it.
                    SqliteConnection.ClearAllPools();
                    File.Delete(_dbFileName);
                }
                else
                {
                    throw new IOException(StringResources.DB_FILE_ALREADY_EXISTS);
                }
            }

            // Creates an empty file and closes its handle at once so the SQLite connection below
            // can open it.
            File.Create(_dbFileName).Close();

            using (SqliteConnection con = SqlHelper.GetConnection(_dbFileName, password))
            {
                con.Open();
                // The tables are created before the metadata initialisation statement runs against
                // them; the message table is created last.
                SqlHelper.ExecuteCommandFromResourceSql(con, DbResources.SQL_CREATE_EVENTS_TABLE, true);
                SqlHelper.ExecuteCommandFromResourceSql(con, DbResources.SQL_CREATE_EVENTS_TO_UPLOAD_TABLE, true);
                SqlHelper.ExecuteCommandFromResourceSql(con, DbResources.SQL_CREATE_METADATA_TABLE, true);
                SqlHelper.ExecuteCommandFromResourceSql(con, DbResources.SQL_INITIALIZE_METADATA, true);

                SqlHelper.ExecuteCommandFromResourceSql(con, DbResources.SQL_CREATE_MESSAGE_TABLE, true);

                con.Close();
            }
        }


        /// <summary>
        /// Applies schema migrations to an existing file and can be run repeatedly on the same
        /// file.
        /// </summary>
        internal void MigrateDatabase(string password)
        {
            using (SqliteConnection con = SqlHelper.GetConnection(_dbFileName, password))
            {
                con.Open();

                try
                {
                    SqlHelper.ExecuteCommandFromResourceSql(con, DbResources.SQL_MIGRATION_1_ADD_ADDITIONAL_METRICS_COLUMN, true);
                }
                catch (Exception ex)
                {
                    // A failure whose message names the AdditionalMetrics column is taken to mean
                    // the column already exists and is ignored. Other failures are logged but not
                    // rethrown, so only opening the connection can make this method throw.
                    if (!ex.Message.Contains("column name: AdditionalMetrics"))
                    {
                        Logger.Default.Error(ex, "Error running 1-AddAdditionalMetricsColumn.sql migration.");
                    }
                }

                con.Close();
            }
        }


        /// <summary>
        /// Opens the database connection.
        /// </summary>
        internal void Connect(string password)
        {
            // A second Connect without an intervening Disconnect throws instead of replacing the
            // open connection.
            if (_connection != null)
            {
                throw new InvalidOperationException(StringResources.DB_CONNECTION_ALREADY_OPEN);
            }

            _connection = SqlHelper.GetConnection(_dbFileName, password);
            try
            {
                _connection.Open();

                // Load reusuable commands
                _cmdInsertEvent = SqlHelper.CreateCommandFromResourceSql(_connection, DbResources.SQL_INSERT_EVENT);
                _cmdCopyEvents = SqlHelper.CreateCommandFromResourceSql(_connection, DbResources.SQL_COPY_EVENTS_TO_UPLOAD);
                _cmdDeleteSessionEvents = SqlHelper.CreateCommandFromResourceSql(_connection, DbResources.SQL_DELETE_SESSION_EVENTS);
            }
            catch
            {
                // On any failure the connection is disposed and the field reset to null so a later
                // Connect can try again; the exception is rethrown to the caller.
                _connection.Dispose();
                _connection = null;
                throw;
            }
        }


        internal void Disconnect()
        {
            if (_connection == null)
            {
                return;
            }

            // The commands are disposed before their connection is closed.
            _cmdInsertEvent.Dispose();
            _cmdCopyEvents.Dispose();
            _cmdDeleteSessionEvents.Dispose();

            try
            {
                // A failed Close is logged rather than thrown, so the connection is still disposed
                // and the field cleared, leaving the handler ready for another Connect.
                _connection.Close();
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, "Error closing database");
            }
            _connection.Dispose();

            _connection = null;
        }

        #endregion


        #region Database Action Methods

        /// <summary>
        /// Inserts one event row through the prepared insert command, combining per-event fields
        /// from trackedEvent with machine and user fields from sessionData; Connect must have run
        /// first.
        /// </summary>
        internal void WriteEvent(Guid sessionId, SessionEvent trackedEvent, MelmefenSessionData sessionData)
        {
            // Parameters
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_KEY_RECORD, Guid.NewGuid().ToString());
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_ACCESSED, trackedEvent.Accessed);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_KEY_LOG_SOURCE, OBLEVIA_KEY_LOG_SOURCE_ID);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_IP_ADDRESS, sessionData.IpAddress.PrepForDB(DbResources.SQL_FIELDLEN_IP_ADDRESS));
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_WINDOWS_VERSION, sessionData.WindowsVersion.PrepForDB(DbResources.SQL_FIELDLEN_OS_VERSION));
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_CPU, sessionData.CPU);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_MEMORY, sessionData.Memory);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_MACHINE_NAME, sessionData.MachineName.PrepForDB(DbResources.SQL_FIELDLEN_MACHINE_NAME));
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_OFFICE_VERSION, sessionData.OfficeVersion);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_MAC_ADDRESS, sessionData.MacAddress.PrepForDB(DbResources.SQL_FIELDLEN_MAC_ADDRESS));
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_PLUGIN_VERSION, sessionData.PluginVersion.PrepForDB(DbResources.SQL_FIELDLEN_PLUGIN_VERSION));
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_ACTION_NAME, trackedEvent.ActivityTypeId);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_TRIGGER_TYPE, trackedEvent.TriggerType);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_HOST_APP, sessionData.HostApp);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_CATEGORY, trackedEvent.Category);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_SUB_CATEGORY, trackedEvent.SubCategory);
            // SessionId is stored as text; the transaction overload of
            // ExecuteCommandWithSessionIdParameter binds the same string form so its copy and
            // delete statements match these rows.
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_SESSION_ID, sessionId.ToString());
            // Null or empty metrics are stored as DBNull, and others as the JSON of the
            // dictionary, for example {"rows":"5"}; GetActivitiesForUpload parses that JSON back
            // and leaves metrics unset when the column is NULL.
            if (trackedEvent?.AdditionalMetrics != null && trackedEvent.AdditionalMetrics.Count > 0)
            {
                _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_ADDITIONAL_METRICS, JsonConvert.SerializeObject(trackedEvent.AdditionalMetrics));
            }
            else
            {
                _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_ADDITIONAL_METRICS, DBNull.Value);
            }
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_DURATION, trackedEvent.Duration);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_NUMBER_OF_OPERATIONS, trackedEvent.NumberOfOperations);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_STATUS_VALUE, trackedEvent.StatusValue);
            _cmdInsertEvent.Parameters.AddWithValue(DbResources.SQL_PARAM_USER_ID, sessionData.KeyOnlineUser);

            SqlHelper.ExecuteNonQueryCommandImmediately(_cmdInsertEvent);

            // Clearing the parameters after execution keeps this event's values out of the reused
            // command for the next WriteEvent.
            _cmdInsertEvent.Parameters.Clear();
        }


        /// <summary>
        /// Builds the whole list before returning, so the reader is closed and callers can change
        /// the tables while iterating the result. A single stored value that Guid.Parse cannot read
        /// throws FormatException, and then no IDs are returned.
        /// </summary>
        internal IEnumerable<Guid> GetAllSessionIDs()
        {
            List<Guid> sessionIds = new List<Guid>();

            using (SqliteCommand cmdGetSessionIds = SqlHelper.CreateCommandFromResourceSql(_connection, DbResources.SQL_GET_SESSION_IDS))
            {
                using (SqliteDataReader reader = cmdGetSessionIds.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        sessionIds.Add(Guid.Parse(reader.GetString(0)));
                    }
                }
            }

            return sessionIds;
        }


        /// <summary>
        /// Totals the copied-event counts of all sessions; for example, sessions with 3 and 5
        /// events give eventsAffected = 8. Each session commits on its own, so if one throws, the
        /// sessions already handled stay moved and the exception propagates.
        /// </summary>
        internal void MoveSessionsToUpload(IEnumerable<Guid> sessionIds, out int eventsAffected)
        {
            eventsAffected = 0;
            foreach (Guid sessionId in sessionIds)
            {
                MoveSessionToUpload(sessionId, ref eventsAffected);
            }
        }


        /// <summary>
        /// Adds session events to be uploaded and removes them from the database, all in a single transaction
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="eventsAffected"></param>
        internal void MoveSessionToUpload(Guid sessionId, ref int eventsAffected)
        {
            // Copy runs before delete, inside one transaction. If either throws, the transaction
            // is disposed uncommitted and rolled back, so a session's events are not deleted
            // without having been copied. Only the copy count is added to eventsAffected.
            using (SqliteTransaction transaction = _connection.BeginTransaction())
            {
                eventsAffected += this.ExecuteCommandWithSessionIdParameter(_cmdCopyEvents, sessionId, transaction);
                this.ExecuteCommandWithSessionIdParameter(_cmdDeleteSessionEvents, sessionId, transaction);

                transaction.Commit();
            }
        }


        /// <summary>
        /// Assigns a SessionId parameter that is a Guid object to a SqlCommand and executes it,
        /// returning the results of ExecuteNonQuery()
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sessionId"></param>
        /// <param name="immediate"></param>
        /// <returns></returns>
        private int ExecuteCommandWithSessionIdParameter(SqliteCommand command, Guid sessionId, bool immediate)
        {
            // Binds the Guid object itself, unlike the transaction overload, which binds its
            // string form. Executes through SqlHelper when immediate is true and directly
            // otherwise, then clears the parameters so the command can be reused.
            int retval = 0;
            command.Parameters.AddWithValue(DbResources.SQL_PARAM_SESSION_ID, sessionId);
            if (immediate)
            {
                retval = SqlHelper.ExecuteNonQueryCommandImmediately(command);
            }
            else
            {
                retval = command.ExecuteNonQuery();
            }
            command.Parameters.Clear();

            return retval;
        }


        /// <summary>
        /// Assigns a SessionId parameter that is a string to a SqlCommand and executes it within the given
        /// transaction, returning the results of ExecuteNonQuery()
        /// </summary>
        /// <param name="command"></param>
        /// <param name="sessionId"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        private int ExecuteCommandWithSessionIdParameter(SqliteCommand command, Guid sessionId, SqliteTransaction transaction)
        {
            // The string form matches how WriteEvent stores SessionId.
            command.Parameters.AddWithValue(DbResources.SQL_PARAM_SESSION_ID, sessionId.ToString());
            // Microsoft.Data.Sqlite will not execute a command on a connection with a pending
            // transaction unless the command's Transaction is set to that transaction.
            command.Transaction = transaction;
            var retval = command.ExecuteNonQuery();
            command.Parameters.Clear();

            return retval;
        }
        #endregion

        #endregion


        #region IDisposable Methods

        /// <summary>
        /// Runs only once: Disconnect releases the connection and commands, then ClearAllPools
        /// closes pooled connections so the file is no longer held open.
        /// </summary>
        public void Dispose()
        {
            if (!_disposed)
            {
                Disconnect();
                SqliteConnection.ClearAllPools();
                _disposed = true;
            }
        }

        #endregion

        /// <summary>
        /// Returns the Activity Records that need to be uploaded
        /// </summary>
        /// <param name="batchSize"></param>
        /// <param name="lastActivity"></param>
        /// <returns></returns>
        internal List<ActivityRecord> GetActivitiesForUpload(int batchSize, out int lastActivity)
        {
            // Stays -1 when the upload table has no rows.
            lastActivity = -1;
            // Get prepared Uploads
            StringBuilder sql = new StringBuilder(300);
            sql.Append("SELECT");
            sql.Append(" ID");
            sql.Append(", KeyRecord");
            sql.Append(", Accessed");
            sql.Append(", KeyLogSource");
            sql.Append(", IP");
            sql.Append(", WindowsVersion");
            sql.Append(", CPU");
            sql.Append(", Memory");
            sql.Append(", MachineName");
            sql.Append(", OfficeVersion");
            sql.Append(", MAC");
            sql.Append(", PlugInVersion");
            sql.Append(", ActivityType");
            sql.Append(", TriggerType");
            sql.Append(", HostApp");
            sql.Append(", Category");
            sql.Append(", SubCategory");
            sql.Append(", SessionId");
            sql.Append(", NumberOfOperations");
            sql.Append(", StatusValue");
            sql.Append(", Duration");
            sql.Append(", KeyOnlineUser");
            sql.Append(", AdditionalMetrics");
            sql.Append(" FROM ActivityLogsToUpload");
            // Ascending ID order means the last row read carries the largest ID in the batch. For
            // batchSize 100 and rows with IDs 7 to 106, lastActivity ends as 106, and
            // DeleteUploadedActivities(106) removes exactly those rows.
            sql.Append(" ORDER BY ID ASC");
            sql.Append(" LIMIT ");
            sql.Append(batchSize.ToString());

            List<ActivityRecord> actRecords = new List<ActivityRecord>();

            using (SqliteCommand cmd = _connection.CreateCommand())
            {
                cmd.CommandText = sql.ToString();
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by position, so the indexes below must follow the order
                        // of the SELECT list above.
                        lastActivity = reader.GetInt32(0);

                        ActivityRecord act = new ActivityRecord();
                        act.KeyRecord = reader.GetGuid(1);
                        act.Accessed = reader.GetDateTime(2);
                        act.KeyLogSource = reader.GetInt32(3);
                        ClientData client = new ClientData();
                        client.IPAddress = reader.GetString(4);
                        client.WindowsVersion = reader.GetString(5);
                        client.CPU = reader.GetInt32(6);
                        client.RAM = reader.GetInt32(7);
                        client.MachineName = reader.GetString(8);
                        client.OfficeVersion = reader.GetString(9);
                        client.MAC = reader.GetString(10);
                        act.Client = client;
                        OfficeData office = new OfficeData();
                        office.PluginVersion = reader.GetString(11);
                        office.Action = reader.GetString(12);
                        office.Trigger = reader.GetString(13);
                        office.HostApp = reader.GetString(14);
                        office.Category = reader.GetString(15);
                        office.SubCategory = reader.GetString(16);
                        office.SessionId = reader.GetGuid(17);
                        act.Office = office;
                        ResultData result = new ResultData();
                        result.NumberOfOperations = reader.GetInt32(18);
                        result.Status = reader.GetString(19);
                        result.Duration = reader.GetInt32(20);
                        act.Result = result;
                        KeyData key = new KeyData();
                        key.KeyOnlineUser = reader.GetInt32(21);
                        act.Keys = key;
                        // The catch covers a NULL column, which WriteEvent stores when an event
                        // has no metrics, and text that is not a string dictionary; in either case
                        // AdditionalMetrics is left unassigned and the record is still added.
                        try
                        {
                            act.Office.AdditionalMetrics = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.GetString(22));
                        }
                        catch { }

                        actRecords.Add(act);
                    }
                }
            }
            return actRecords;
        }


        internal int DeleteUploadedActivities(int lastActivity)
        {
            // Delete Activities submitted
            StringBuilder sql = new StringBuilder(300);
            sql.Append("DELETE");
            sql.Append(" FROM ActivityLogsToUpload");
            sql.Append(" WHERE ID <= ");
            sql.Append(lastActivity);
            // Removes every row with an ID up to and including lastActivity and returns the number
            // deleted; the -1 from an empty batch matches only IDs at or below -1.
            return SqlHelper.ExecuteNonQueryCommandWithSQL(_connection, sql.ToString());

        }




        /// <summary>
        /// When a Windows Service or Desktop Application posts a message to the client these
        /// messages will be displayed in the to-do lisit of the ribbon.
        /// </summary>
        /// <param name="time"></param>
        /// <param name="message"></param>
        internal int InsertMessageRecord(DateTime time, string message)
        {
            // Binds the time and text to the message-insert SQL on the open connection and returns
            // the affected row count.
            using (SqliteCommand cmd = SqlHelper.CreateCommandFromResourceSql(_connection, DbResources.SQL_INSERT_MESSAGE))
            {
                cmd.Parameters.AddWithValue("@MessageTime", time);
                cmd.Parameters.AddWithValue("@Message", message);
                return cmd.ExecuteNonQuery();
            }
        }


        /// <summary>
        /// Deletes message records according to the given delete time.
        /// </summary>
        internal int DeleteOldUploadScheduleRecords(DateTime deleteTime)
        {

            // The SQL resource receives deleteTime as @DeleteTime and decides which message rows
            // it selects; the return value is the number of rows deleted.
            using (SqliteCommand cmd = SqlHelper.CreateCommandFromResourceSql(_connection, DbResources.SQL_DELETE_MESSAGES))
            {
                cmd.Parameters.AddWithValue("@DeleteTime", deleteTime);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
