/*
 * Opens and runs SQLite work for usage tracking. The static constructor prepares the native
 * library once per process, the connection helpers build either plain or password-protected
 * connection strings, and the execute helpers load SQL text from embedded resources through
 * ResourceHelper or take it directly, optionally wrapping execution in a committed transaction.
 */
using Microsoft.Data.Sqlite;
using System;
using System.IO;
using System.Runtime.InteropServices;
using FENDALIO.Logging;
using FENDALIO.UsageTracking.Resources;
using FENDALIO.SystemConfiguration;

namespace FENDALIO.UsageTracking.Helpers
{
    internal static class SqlHelper
    {
        /// <summary>
        /// Limit in megabytes counted as decimal millions: 128 gives 128,000,000 bytes in
        /// IsDatabaseTooBig.
        /// </summary>
        private const int MAX_DB_SIZE = 128;
        private const int FLUSH_INTERVAL = 1;

        /// <summary>
        /// Runs once, before the first member use; any failure is only logged, so later calls
        /// proceed even if the native library was never initialized.
        /// </summary>
        static SqlHelper()
        {
            try
            {
                // Pointer size 8 means a 64-bit process, so native binaries come from the x64
                // subfolder, otherwise x86.
                string architecture = IntPtr.Size == 8 ? "x64" : "x86";

                // bin\x86 or bin\x64
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, architecture);

                string legacyDbFile = Path.Combine(UserData.UserLocalAppDataDirectory, UsageTracking.Instance.OldDatabaseFileName);

                if (File.Exists(legacyDbFile))
                {
                    File.Delete(legacyDbFile);
                }

                // SetDllDirectory adds the folder to the native DLL search path so the SQLite
                // provider loads the binary matching the process bitness.
                if (Directory.Exists(path))
                    SetDllDirectory(path);

                SQLitePCL.Batteries_V2.Init();
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex, $"SqlHelper static constructor failed: {ex.Message}");
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool SetDllDirectory(string lpPathName);

        internal static string GetConnectionString(string filename, string password)
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            if (!string.IsNullOrEmpty(password))
            {
                string filenameForConnection = filename.Replace('\\', '/');

                // To be able to specify a cipher, we encode our connection string as a URI instead of a traditional string.
                // Filename is still the file path, but utilizes URI-style specifications instead of URI encoding.
                // https://www.zetetic.net/blog/2018/11/30/sqlcipher-400-release/#using-the-new-4-0-0-defaults
                builder.DataSource = $"file:{filenameForConnection}?cipher=sqlcipher&legacy=4";
                builder.Mode = SqliteOpenMode.ReadWriteCreate;
                builder.Password = password;
            }
            else
            {
                builder.DataSource = filename;
                // ReadWriteCreate in both branches means opening a missing file creates it.
                builder.Mode = SqliteOpenMode.ReadWriteCreate;
            }

            return builder.ConnectionString;
        }

        internal static SqliteConnection GetConnection(string filename, string password)
        {
            return new SqliteConnection(GetConnectionString(filename, password));
        }

        internal static bool IsDatabaseTooBig(string filename)
        {
            const int MAX_UPLOAD_FILE_SIZE_IN_BYTES = MAX_DB_SIZE * 1000000;

            FileInfo fileInfo = new FileInfo(filename);
            // FileInfo.Length throws FileNotFoundException when the file is missing.
            return fileInfo.Length >= MAX_UPLOAD_FILE_SIZE_IN_BYTES;
        }

        internal static SqliteCommand CreateCommandFromResourceSql(SqliteConnection connection, string resourcePath)
        {
            string sql = ResourceHelper.GetResourceAsString(resourcePath);
            if (sql == null)
            {
                // Null signals a missing resource; callers must check before use.
                return null;
            }

            return new SqliteCommand(sql, connection);
        }

        //passing exeption after generate it
        internal static int ExecuteCommandFromResourceSql(SqliteConnection connection, string resourcePath, bool immediate)
        {
            using (SqliteCommand command = CreateCommandFromResourceSql(connection, resourcePath))
            {
                if (command != null)
                {
                    if (immediate)
                    {
                        return ExecuteNonQueryCommandImmediately(command);
                    }

                    return command.ExecuteNonQuery();
                }

                // Reached when the resource is missing; a using statement skips disposal of a null
                // command, so this throw is what the caller sees.
                throw new FileNotFoundException("SQL resource could not be found.", resourcePath);
            }
        }

        internal static int ExecuteNonQueryCommandImmediately(SqliteCommand command)
        {
            int rowsAffected = 0;

            // The connection must already be open; if ExecuteNonQuery throws, the transaction is
            // disposed uncommitted and its changes roll back.
            using (SqliteTransaction transaction = command.Connection.BeginTransaction())
            {
                command.Transaction = transaction;

                rowsAffected = command.ExecuteNonQuery();
                
                transaction.Commit();
            }

            return rowsAffected;
        }

        internal static int ExecuteNonQueryCommandWithSQL(SqliteConnection connection, string sql)
        {
            int rowsAffected = 0;

            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;

                // Runs the text as given, without parameters; the return value is the affected-row
                // count.
                rowsAffected = command.ExecuteNonQuery();
            }

            return rowsAffected;
        }

    }
}
