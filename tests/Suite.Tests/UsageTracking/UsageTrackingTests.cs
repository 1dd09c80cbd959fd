using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using FENDALIO.Logging;
using FENDALIO.SystemConfiguration;
using FENDALIO.UsageTracking;
using FENDALIO.UsageTracking.Helpers;
using FENDALIO.UsageTracking.KafkaDataStructure;
using Microsoft.Data.Sqlite;
using Xunit;
using Tracking = FENDALIO.UsageTracking.UsageTracking;

namespace Suite.Tests.UsageTracking
{
    // Commands tracked by tests running beside it would land in the session this one starts
    [CollectionDefinition("UsageTracking", DisableParallelization = true)]
    public class UsageTrackingCollection
    {
    }

    [Collection("UsageTracking")]
    public class UsageTrackingTests
    {
        [Fact]
        public void TrackedCommandIsWrittenToTheLocalDatabaseAndReadBackAsAnUploadBatch()
        {
            // As the host API does at login (its logger writes to the trace log, which other tests own)
            Tracking tracking = Tracking.Instance;
            // A fresh configuration name on every run, so this session's database holds no rows
            // from earlier runs and Assert.Single below sees only this test's event.
            tracking.ConfigurationName = "SuiteTests" + Guid.NewGuid().ToString("N");
            tracking.StartSession(false, "2016", HostApplicationIds.Excel, 4711, "127.0.0.1");
            // Read only after StartSession; the test opens this file and deletes it under the
            // local app-data folder.
            string dbFileName = tracking.DatabaseFileName;
            try
            {
                Assert.True(tracking.IsStarted);
                UsageTrackingToken token = Tracking.EnableUsageTracking("CleverCopyDown", "COPY_PASTE", isMicrosoftApplicationFeature: true);
                Tracking.SetNumberOfOperations(token, 3);
                token.TotalDuration = 250;
                Tracking.TrackSuccess(token);

                using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
                {
                    dbHandler.Connect(null);
                    // the session task writes the event row in the background
                    Assert.True(SpinWait.SpinUntil(() => dbHandler.GetAllSessionIDs().Any(), TimeSpan.FromSeconds(20)));

                    var prepared = new TaskCompletionSource<DataUploadInfo>();
                    EventHandler<UploadDataReadyEventArgs> onReady = (sender, e) => prepared.TrySetResult(e.UploadInfo);
                    // Subscribed before BeginPrepareUpload, so the event cannot be raised before a
                    // handler is attached; TrySetResult ignores any later raise.
                    tracking.UploadDataReady += onReady;
                    tracking.BeginPrepareUpload(dbFileName, null);
                    Assert.True(prepared.Task.Wait(TimeSpan.FromSeconds(20)));
                    // Unhooked because Instance is one object for the whole process and outlives
                    // this test.
                    tracking.UploadDataReady -= onReady;
                    Assert.True(prepared.Task.Result.Success);
                    Assert.Equal(1, prepared.Task.Result.EventsPrepared);

                    int lastActivity;
                    List<ActivityRecord> batch = dbHandler.GetActivitiesForUpload(20, out lastActivity);
                    ActivityRecord record = Assert.Single(batch);
                    Assert.Equal("CleverCopyDown", record.Office.Action);
                    Assert.Equal("COPY_PASTE", record.Office.Category);
                    Assert.Equal("MicrosoftApplicationFeature", record.Office.SubCategory);
                    Assert.Equal("Excel", record.Office.HostApp);
                    Assert.Equal(SessionEventStatus.Success, record.Result.Status);
                    Assert.Equal(3, record.Result.NumberOfOperations);
                    Assert.Equal(250, record.Result.Duration);
                    Assert.Equal(4711, record.Keys.KeyOnlineUser);
                    Assert.Equal("127.0.0.1", record.Client.IPAddress);
                    // Preparing the upload consumes the session rows, so none are left once the
                    // batch exists.
                    Assert.Empty(dbHandler.GetAllSessionIDs());
                    // Deleting up to the last activity of the batch removes exactly the one
                    // prepared row.
                    Assert.Equal(1, dbHandler.DeleteUploadedActivities(lastActivity));
                }
            }
            finally
            {
                tracking.Shutdown();
                // Pooled Sqlite connections keep the file open, and File.Delete would fail on it
                // while they remain.
                SqliteConnection.ClearAllPools();
                File.Delete(Path.Combine(UserData.UserLocalAppDataDirectory, dbFileName));
            }
            // Outside the try, so a failure inside reports its own assertion rather than this one.
            Assert.False(tracking.IsStarted);
        }

        [Fact]
        public void ATokenIsTrackedOnceAndANullTokenIsIgnored()
        {
            UsageTrackingToken token = Tracking.EnableUsageTracking("ShiftDecimalLeft", "FORMATTING");
            Tracking.TrackFailure(token);
            // A second track of the same token throws; StartsWith allows more text after the
            // sentence.
            var error = Assert.Throws<InvalidOperationException>(() => Tracking.TrackSuccess(token));
            Assert.StartsWith("This token has already been tracked.", error.Message);
            // A null token is ignored rather than throwing.
            Tracking.TrackCancelled(null);
            // An empty action name is rejected when the token is created.
            Assert.Throws<ArgumentException>(() => Tracking.EnableUsageTracking("", "FORMATTING"));
        }

        [Fact]
        public void TriggerTypeIsReadOnceAndIsUnknownOnAThreadThatNeverSetIt()
        {
            EntryPointHelper.CurrentThreadTriggerType = "QuickKey";
            Assert.Equal("QuickKey", EntryPointHelper.CurrentThreadTriggerType);
            // Reading the trigger type clears it, so a second read on the same thread gives
            // "Unknown".
            Assert.Equal("Unknown", EntryPointHelper.CurrentThreadTriggerType);

            // LongRunning gives a thread of its own, one that has never set a trigger type.
            string onWorker = Task.Factory.StartNew(() => EntryPointHelper.CurrentThreadTriggerType, TaskCreationOptions.LongRunning).Result;
            Assert.Equal("Unknown", onWorker);
        }

        [Fact]
        public void DatabaseCheckTellsMissingUnreadableAndReadyFilesApart()
        {
            string dbFileName = "SuiteTests" + Guid.NewGuid().ToString("N") + ".db";
            string path = Path.Combine(UserData.UserLocalAppDataDirectory, dbFileName);
            using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
            {
                try
                {
                    Assert.Equal(DatabaseAccessibility.DoesNotExist, dbHandler.IsDatabaseAccessible(null));
                    File.WriteAllText(path, "not a database file, just text that is long enough to be read as a header");
                    // A file that exists but is not a database counts as Inaccessible, not
                    // DoesNotExist.
                    Assert.Equal(DatabaseAccessibility.Inaccessible, dbHandler.IsDatabaseAccessible(null));
                    // With false, the unusable file makes CreateDatabase throw IOException; with
                    // true a database is created over it and becomes Accessible.
                    Assert.Throws<IOException>(() => dbHandler.CreateDatabase(null, false));
                    dbHandler.CreateDatabase(null, true);
                    Assert.Equal(DatabaseAccessibility.Accessible, dbHandler.IsDatabaseAccessible(null));
                }
                finally
                {
                    SqliteConnection.ClearAllPools();
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void AConnectThatFailsToOpenCanBeRetriedAndDisposed()
        {
            // the database's folder does not exist, so opening the connection fails
            string dbFileName = Path.Combine("SuiteTests" + Guid.NewGuid().ToString("N"), "usage.db");
            using (DatabaseHandler dbHandler = new DatabaseHandler(dbFileName))
            {
                Assert.Throws<SqliteException>(() => dbHandler.Connect(null));
                // The same SqliteException on the second try: a failed open leaves the handler
                // able to retry, and disposing it afterwards must not throw.
                Assert.Throws<SqliteException>(() => dbHandler.Connect(null));
            }
        }

        [Fact]
        public void ALoggerSetOnAThreadWithoutASynchronizationContextStillLogsFromOneThatHasIt()
        {
            // the logger is handed over on a worker thread, which has no synchronization context
            SynchronizedLoggingWrapper logging = Task.Factory.StartNew(() => new SynchronizedLoggingWrapper(Logger.Default), TaskCreationOptions.LongRunning).Result;
            SynchronizationContext previous = SynchronizationContext.Current;
            // A plain context is installed so Current is not null here; the previous one is put
            // back in finally, because it belongs to the thread that runs the tests.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                // The wrapper was built where Current was null, and logging from a thread that has
                // a context must still not throw.
                Assert.Null(Record.Exception(() => logging.Log("usage tracking log line")));
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        [Theory]
        [InlineData(null, 4, null)]
        [InlineData("", 4, "")]
        [InlineData("abcdef", 4, "abcd")]
        [InlineData("abc", 4, "abc")]
        public void ValuesAreCutToTheirColumnLengthAndNullIsStoredAsNull(string value, int length, string expected)
        {
            // Null becomes DBNull.Value and longer text is cut to the length: "abcdef" at 4 is
            // stored as "abcd"; "abc" and "" pass unchanged.
            object stored = value.PrepForDB(length);
            Assert.Equal(expected == null ? (object)DBNull.Value : expected, stored);
        }
    }
}
