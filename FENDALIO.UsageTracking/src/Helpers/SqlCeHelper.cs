using FENDALIO.UsageTracking.Resources;
using System.IO;
using System.Data.SqlServerCe;
namespace FENDALIO.UsageTracking.Helpers
{
    /// <summary>
    /// Helper class that eases the SqlCe database manipulation.
    /// </summary>
    internal static class SqlCeHelper
    {
        /// <summary>
        /// Once the file reaches this size in megabytes, further writes fail.
        /// </summary>
        private const int MAX_DB_SIZE = 128; /* Megabytes */

        /// <summary>
        /// Deferred commits reach the file within this many seconds, so a crash can lose at most
        /// about one second of non-immediate changes.
        /// </summary>
        private const int FLUSH_INTERVAL = 1; /* Seconds */

        /// <summary>
        /// Creates a connection string for SQLCe database.
        /// </summary>
        /// <param name="filename">Name of the database file.</param>
        /// <param name="password">Password for the database.</param>
        /// <returns>Connection string.</returns>
        internal static string GetConnectionString(string filename, string password)
        {
            // Default Lock Timeout is in milliseconds, so 10000 waits up to 10 seconds for a lock.
            return string.Format(
                "Data Source = {0}; Default Lock Timeout = 10000; Max Database Size = {1}; Password = {2}; Flush Interval = {3}",
                filename,
                MAX_DB_SIZE,
                password,
                FLUSH_INTERVAL);
        }

        /// <summary>
        /// Gets engine for SQLCe database.
        /// </summary>
        /// <param name="filename">Name of the database file.</param>
        /// <param name="password">Password for the database.</param>
        /// <returns>Engine.</returns>
        internal static SqlCeEngine GetEngine(string filename, string password)
        {
            return new SqlCeEngine(GetConnectionString(filename, password));
        }

        /// <summary>
        /// Gets connection for SQLCe database.
        /// </summary>
        /// <param name="filename">Name of the database file.</param>
        /// <param name="password">Password for the database.</param>
        /// <returns>Connection.</returns>
        internal static SqlCeConnection GetConnection(string filename, string password)
        {
            return new SqlCeConnection(GetConnectionString(filename, password));
        }

        /// <summary>
        /// Creates the SQLCe command from embedded the SQL script resource data.
        /// </summary>
        /// <param name="connection">SQLCe database connection.</param>
        /// <param name="resourcePath">SQL script relative resource path.</param>
        /// <returns>SQLCe command with query in it or null, if resource does not exist.</returns>
        internal static SqlCeCommand CreateCommandFromResourceSql(SqlCeConnection connection, string resourcePath)
        {
            string sql = ResourceHelper.GetResourceAsString(resourcePath);
            if (sql != null)
            {
                var command = connection.CreateCommand();
                command.CommandText = sql;
                return command;
            }

            // Callers must check for null, because a missing resource is not an error at this
            // level.
            return null;
        }

        /// <summary>
        /// Creates the SQLCe command from embedded the SQL script resource and executes it.
        /// </summary>
        /// <param name="connection">SQLCe database connection.</param>
        /// <param name="resourcePath">SQL script relative resource path.</param>
        /// <param name="immediate">If true, data change is commited immediately.</param>
        /// <returns>Number of affected rows.</returns>
        internal static int ExecuteCommandFromResourceSql(SqlCeConnection connection, string resourcePath, bool immediate)
        {
            // The command is disposed on every path, including the throw for a missing resource.
            using (var command = SqlCeHelper.CreateCommandFromResourceSql(connection, resourcePath))
            {
                if (command != null)
                {
                    if (immediate)
                    {
                        return ExecuteNonQueryCommandImmediately(command);
                    }
                    else
                    {
                        // No transaction is assigned here, so durability is left to the flush
                        // interval.
                        return command.ExecuteNonQuery();
                    }
                }
                else
                {
                    // A missing script throws instead of returning 0, so callers cannot mistake it
                    // for a run that affected no rows.
                    throw new FileNotFoundException("SQL resource could not be found.", resourcePath);
                }
            }
        }

        /// <summary>
        /// Executes the command in a transaction that is committed immediately.
        /// </summary>
        /// <param name="command">SQLCe command</param>
        /// <returns>Number of affected rows.</returns>
        internal static int ExecuteNonQueryCommandImmediately(SqlCeCommand command)
        {
            int affected = 0;
            // If ExecuteNonQuery throws, Commit is never reached and disposing the uncommitted
            // transaction rolls the change back.
            using (var transaction = command.Connection.BeginTransaction())
            {
                // The command must be enlisted explicitly, because beginning a transaction on the
                // connection does not attach it to existing commands.
                command.Transaction = transaction;

                affected = command.ExecuteNonQuery();

                // Immediate mode writes the commit to the database file before returning, rather
                // than waiting for the background flush set by FLUSH_INTERVAL.
                transaction.Commit(CommitMode.Immediate);
            }
            return affected;
        }

        /// <summary>
        /// Executes non query command with coresponding SQL.
        /// </summary>
        /// <param name="connection">Openned connection.</param>
        /// <param name="sql">SQL query</param>
        /// <returns>Number of affected rows.</returns>
        internal static int ExecuteNonQueryCommandWithSQL(SqlCeConnection connection, string sql)
        {
            int affected = 0;
            // The connection must already be open, and any transaction in progress on it is not
            // attached here.
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql.ToString();

                affected = command.ExecuteNonQuery();
            }
            return affected;
        }
    }
}
