using System;
using System.Collections.Generic;
using System.Linq;

namespace EventAggregatorPortable
{
    /// <summary>
    /// Keeps the subscribers by the event types they implement ISubscriber for, and calls their
    /// handlers at once, on the publishing thread, when an event of that type is published.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private static EventAggregator _instance = new EventAggregator();
        private readonly Dictionary<Type, List<object>> _subscribers = new Dictionary<Type, List<object>>();

        /// <summary>
        /// The shared aggregator.
        /// </summary>
        public static EventAggregator Instance => _instance;

        /// <summary>
        /// Makes a fresh aggregator the shared Instance and returns it.
        /// </summary>
        public static EventAggregator NewInstance => _instance = new EventAggregator();

        public void SubscribeEvent(object subscriber)
        {
            var eventTypes = subscriber.GetType().GetInterfaces()
                .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISubscriber<>))
                .Select(i => i.GetGenericArguments()[0]);
            lock (_subscribers)
            {
                foreach (var eventType in eventTypes)
                {
                    if (!_subscribers.TryGetValue(eventType, out var list))
                    {
                        _subscribers[eventType] = list = new List<object>();
                    }
                    if (!list.Contains(subscriber))
                    {
                        list.Add(subscriber);
                    }
                }
            }
        }

        public void UnsubscribeEvent(object subscriber)
        {
            lock (_subscribers)
            {
                foreach (var list in _subscribers.Values)
                {
                    list.Remove(subscriber);
                }
            }
        }

        public void PublishEvent<TEvent>(TEvent eventToPublish)
        {
            List<object> subscribers;
            lock (_subscribers)
            {
                if (!_subscribers.TryGetValue(typeof(TEvent), out var list))
                {
                    return;
                }
                subscribers = list.ToList();
            }
            foreach (ISubscriber<TEvent> subscriber in subscribers)
            {
                subscriber.OnEventHandler(eventToPublish);
            }
        }
    }
}
