/*
 * Tests the shared-memory clipboards that let separate add-ins exchange data under one name. Two
 * instances built with the same name act as writer and reader of one region, and NewName gives
 * every test a region of its own. The tests cover notification on set and on clear, growth up to a
 * maximum size, type checks on binary reads, and the refusal of bad use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Threading;
using FENDALIO.Exceptions;
using FENDALIO.IPC.SharedMemory;
using FENDALIO.Utilities.Graphics;
using Xunit;

namespace Suite.Tests.Core
{
    public class IpcTests
    {
        private static string NewName()
        {
            // Format "N" gives 32 hex digits without dashes, so no two calls share a name.
            return "Suite.Tests.Ipc." + Guid.NewGuid().ToString("N");
        }

        [Fact]
        public void FlagSetByOneAddInIsSignalledToAndReadByAnotherOnTheSameChannel()
        {
            // as FENDALIO.Settings SettingsSynchronizer (Bool) and MITEZA.OfficeToolsManagerApi OfficeToolsManagerAdapter (String) share the settings-imported flag
            string name = NewName();
            // The two ends declare different formats, Bool and String, yet the receiver still
            // reads the value as a bool.
            using (var sender = new PubSubSharedMemoryClipboard(name, 100, 100, 1000, SharedClipboardFormat.Bool))
            using (var receiver = new PubSubSharedMemoryClipboard(name, 100, 100, 1000, SharedClipboardFormat.String))
            using (var signalled = new ManualResetEventSlim())
            {
                receiver.Subscribe(() => signalled.Set());
                Assert.False(receiver.DataAvailable);

                sender.SetClipboardData(true);

                Assert.True(signalled.Wait(TimeSpan.FromSeconds(10)));
                Assert.True(receiver.DataAvailable);
                Assert.True(receiver.GetClipboardData<bool>());

                // The event stays set after the first signal; without Reset the next Wait would
                // pass even if Clear notified nobody.
                signalled.Reset();
                sender.Clear();
                Assert.True(signalled.Wait(TimeSpan.FromSeconds(10)));
                Assert.False(receiver.DataAvailable);
            }
        }

        [Fact]
        public void ClipboardGrowsUpToItsMaximumSizeAndRefusesLargerData()
        {
            string name = NewName();
            // Initial size 16, maximum 4096: the 1000-character write forces the region to grow,
            // and the 5000-character one exceeds the maximum and is refused.
            using (var writer = new SharedMemoryClipboard(name, 16, 4096, 1000, SharedClipboardFormat.Json))
            using (var reader = new SharedMemoryClipboard(name, 16, 4096, 1000, SharedClipboardFormat.Json))
            {
                string text = new string('x', 1000);
                writer.SetClipboardData(new[] { text });
                Assert.Equal(text, Assert.Single(reader.GetClipboardData<string[]>()));

                Assert.Throws<SharedMemoryManagerObjectTooLarge>(() => writer.SetClipboardData(new[] { new string('y', 5000) }));
            }
        }

        [Fact]
        public void BinaryDataIsReadOnlyAsTheTypesTheReaderAskedFor()
        {
            string name = NewName();
            using (var writer = new SharedMemoryClipboard(name, 1024, 4096, 1000, SharedClipboardFormat.Binary))
            using (var reader = new SharedMemoryClipboard(name, 1024, 4096, 1000, SharedClipboardFormat.Binary))
            {
                writer.SetClipboardData(new List<string> { "a", "b" });
                Assert.Equal(new[] { "a", "b" }, reader.GetClipboardData<List<string>>());

                writer.SetClipboardData(new ImageInfo { Height = 1, Width = 2 });
                // The region now holds an ImageInfo, so a read that asks for a string array must
                // throw.
                Assert.Throws<SerializationException>(() => reader.GetClipboardData<string[]>());
            }
        }

        [Fact]
        public void ReadingBeforeAnyDataAndAnUnsetFormatAreRefused()
        {
            using (var clipboard = new SharedMemoryClipboard(NewName(), 100, 100, 1000, SharedClipboardFormat.Binary))
            {
                // Nothing has yet been written under this fresh name.
                Assert.Throws<SharedMemoryManagerException>(() => clipboard.GetClipboardData<int>());
            }
            Assert.Throws<ArgumentOutOfRangeException>(() => new SharedMemoryClipboard(NewName(), 100, 100, 1000, SharedClipboardFormat.NotSet));
        }
    }
}
