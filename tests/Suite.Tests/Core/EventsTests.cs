using System;
using System.Diagnostics;
using System.Threading;
using FENDALIO.Events;
using FENDALIO.IPC.SharedMemory;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Suite.Tests.Core
{
    public class EventsTests
    {
        [Fact]
        public void ApiEventReachesAListenerOnTheProcessChannelAsJson()
        {
            // FENDALIO.PowerPoint/FENDALIO.Excel/FENDALIO.Word publish API events; an outside listener opens "<pid>:<name>"
            string name = "SuiteTests.Events." + Guid.NewGuid().ToString("N");
            // The listener opens "<pid>:<name>", and PublishApiEvent is given only the name. The
            // GUID keeps separate runs from sharing a channel.
            string channel = Process.GetCurrentProcess().Id + ":" + name;
            using (var listener = new PubSubSharedMemoryClipboard(channel, 1024, 1024 * 512, 5000, SharedClipboardFormat.Json))
            using (var published = new ManualResetEventSlim())
            {
                // Subscribe before publishing so that a signal sent straight away is not missed.
                listener.Subscribe(() => published.Set());

                ApiEventPublisher.Instance.PublishApiEvent(name, "SelectionChanged", false, new ApiEventArg("address", "A1:B2"));

                // The ten-second bound makes a lost publish fail the test instead of hanging it.
                Assert.True(published.Wait(TimeSpan.FromSeconds(10)));
                JObject apiEvent = JObject.Parse(listener.GetClipboardData<string>());
                Assert.Equal("SelectionChanged", (string)apiEvent["eventId"]);
                Assert.Equal("address", (string)apiEvent["arguments"][0]["name"]);
                Assert.Equal("A1:B2", (string)apiEvent["arguments"][0]["value"]);
            }
        }
    }
}
