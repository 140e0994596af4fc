namespace EventAggregatorPortable
{
    /// <summary>
    /// Hands published events to the subscribers of their type.
    /// </summary>
    public interface IEventAggregator
    {
        void SubscribeEvent(object subscriber);

        void UnsubscribeEvent(object subscriber);

        void PublishEvent<TEvent>(TEvent eventToPublish);
    }

    /// <summary>
    /// Implemented once for each event type a class wants to receive.
    /// </summary>
    public interface ISubscriber<TEvent>
    {
        void OnEventHandler(TEvent e);
    }
}
