using MITEZA.PubSub;
using Xunit;

namespace Suite.Tests
{
    public class PubSubTests
    {
        [Fact]
        public void BroadcastReachesSubscriberOfThatTopicOnly()
        {
            object received = null;
            PubSubManager.SubscribeToBroadcast("test.topic", (s, m) => received = m.Content);
            PubSubManager.NotifyBroadcast("other.topic", this, new Message("no"));
            Assert.Null(received);
            PubSubManager.NotifyBroadcast("test.topic", this, new Message("yes"));
            Assert.Equal("yes", received);
        }
    }
}
