/*
 * Checks that the event aggregator delivers a published event only to subscribers of that event
 * type, and that NewInstance becomes the shared Instance.
 */
using System.Collections.Generic;
using EventAggregatorPortable;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class EventAggregatorTests
    {
        class Listener : ISubscriber<MenuLoaded>, ISubscriber<LockToggled>
        {
            public readonly List<object> Got = new List<object>();
            public void OnEventHandler(MenuLoaded e) => Got.Add(e);
            public void OnEventHandler(LockToggled e) => Got.Add(e);
        }

        class OtherListener : ISubscriber<MenuHidden>
        {
            public int Count;
            public void OnEventHandler(MenuHidden e) => Count++;
        }

        [Fact]
        public void PublishedEventReachesTheSubscribersOfItsTypeAndNoOthers()
        {
            // NewInstance also replaces the global Instance, as the next assertion shows.
            var aggregator = EventAggregator.NewInstance;
            Assert.Same(aggregator, EventAggregator.Instance);
            var listener = new Listener();
            var other = new OtherListener();
            aggregator.SubscribeEvent(listener);
            aggregator.SubscribeEvent(other);

            var toggled = new LockToggled(true);
            aggregator.PublishEvent(toggled);
            // FullScreenReq has no subscriber here, and no MenuHidden is published, so
            // OtherListener counts nothing and the listener gets only the toggle.
            aggregator.PublishEvent(new FullScreenReq());

            Assert.Equal(new object[] { toggled }, listener.Got);
            Assert.Equal(0, other.Count);
        }
    }
}
