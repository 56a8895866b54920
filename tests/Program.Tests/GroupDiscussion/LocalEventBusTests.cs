/*
 * Checks that MvvmLocalEventBus delivers to a handler subscribed alone and to one subscribed under
 * a recipient token. It also checks that each way of unsubscribing stops delivery.
 */
using Ralnebex.GroupDiscussion;
using Xunit;

namespace Program.Tests.GroupDiscussion
{
    [Collection("GroupDiscussion")]
    public class LocalEventBusTests
    {
        private class PingEto
        {
        }

        private class PingHandler : ILocalEventHandler<PingEto>
        {
            public int Count;

            public void HandleEvent(PingEto eventData) => Count++;
        }

        [Fact]
        public void SubscribePublishUnsubscribe()
        {
            var bus = new MvvmLocalEventBus();
            var own = new PingHandler();
            var grouped = new PingHandler();
            var recipient = new object();

            bus.Subscribe(own);
            // Registered under recipient, so UnsubscribeAll(recipient) below removes it.
            bus.Subscribe(grouped, recipient);
            bus.Publish(new PingEto());
            Assert.Equal(1, own.Count);
            Assert.Equal(1, grouped.Count);

            bus.Unsubscribe(own);
            bus.UnsubscribeAll(recipient);
            bus.Publish(new PingEto());
            // Both counts stay at 1: neither handler got the second event.
            Assert.Equal(1, own.Count);
            Assert.Equal(1, grouped.Count);
        }
    }
}
