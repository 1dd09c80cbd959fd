using System.Collections.Generic;
using MITEZA.PubSub;
using Xunit;

namespace Suite.Tests.Core
{
    public class PubSubTests
    {
        [Fact]
        public void BroadcastReachesSubscriberOfThatTopicOnly()
        {
            object received = null;
            // Broadcast subscriptions are static and nothing here removes them, so each test needs
            // its own topic names.
            PubSubManager.SubscribeToBroadcast("test.topic", (s, m) => received = m.Content);
            PubSubManager.NotifyBroadcast("other.topic", this, new Message("no"));
            Assert.Null(received);
            PubSubManager.NotifyBroadcast("test.topic", this, new Message("yes"));
            Assert.Equal("yes", received);
        }

        [Fact]
        public void TwoArgumentBroadcastReachesHandlerWithSenderAndNoMessage()
        {
            // as MITEZA.OfficeUi BaseOfficeWPFHost and FENDALIO.Settings SettingsSynchronizer call it
            var calls = new List<object>();
            // Starting from Message.Empty shows that the handler really replaced it with null.
            Message got = Message.Empty;
            PubSubManager.SubscribeToBroadcast("Core:TwoArgs", (s, m) => { calls.Add(s); got = m; });
            // The two-argument overload delivers the sender with a null message.
            PubSubManager.NotifyBroadcast("Core:TwoArgs", this);
            Assert.Equal(new object[] { this }, calls);
            Assert.Null(got);
        }

        [Fact]
        public void ScopedBroadcastReachesOnlyItsScope()
        {
            // MITEZA.OfficeToolsTaskPane TaskPaneManager broadcasts "General:TaskpaneClosed" scoped to the window handle
            var seen = new List<string>();
            PubSubManager.SubscribeToScopedBroadcast("hwnd-1", "Core:Closed", (s, m) => seen.Add("1:" + m.Content));
            PubSubManager.SubscribeToScopedBroadcast("hwnd-2", "Core:Closed", (s, m) => seen.Add("2:" + m.Content));
            PubSubManager.NotifyScopedBroadcast("hwnd-2", "Core:Closed", this, new Message("pane"));
            // A scope that nobody subscribed to reaches nobody, even though the topic exists in
            // other scopes.
            PubSubManager.NotifyScopedBroadcast("hwnd-3", "Core:Closed", this, new Message("none"));
            Assert.Equal(new[] { "2:pane" }, seen);
        }

        [Fact]
        public void InstanceTopicsStayWithTheirManager()
        {
            // MITEZA.TraceUi SheetElementViewModelBase: PubSub.Notify("TraceUI:EnsureFocus", this)
            var first = new PubSubManager();
            var second = new PubSubManager();
            int hits = 0;
            // Subscriptions on an instance belong to that manager only, unlike the static
            // broadcasts.
            first.Subscribe("TraceUI:EnsureFocus", (s, m) => hits++);
            second.Notify("TraceUI:EnsureFocus", this);
            Assert.Equal(0, hits);
            first.Notify("TraceUI:EnsureFocus", this);
            Assert.Equal(1, hits);
        }

        [Fact]
        public void AggregatorDeliversByTypeUntilSubscriptionIsDisposed()
        {
            var aggregator = new EventAggregator();
            var got = new List<string>();
            Subscription<string> subscription = aggregator.Subscribe<string>(got.Add);
            // Delivery goes by the type argument. Publish<object> does not reach a string
            // subscriber even though the value is a string.
            aggregator.Publish<object>("as object");
            aggregator.Publish("first");
            // Once disposed, the subscription receives nothing more.
            subscription.Dispose();
            aggregator.Publish("second");
            Assert.Equal(new[] { "first" }, got);
        }
    }
}
