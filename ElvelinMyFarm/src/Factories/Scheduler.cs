/*
 * Drives the game clock: a CCNode that runs OnTick every 10 seconds and publishes each tick as a
 * ScheduledTime event that other services count. Two static counters are shared through the class:
 * GlobalTimer grows with every tick, and InactivityTimer is reset by TouchEnded. StopRequest
 * removes all scheduled callbacks and GameResumed schedules OnTick again.
 */
using Elvelin.MyFarm.Events;
using CocosSharp;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Factories
{
    public class Scheduler :CCNode,
        ISubscriber<TouchEnded>,
        ISubscriber<StopRequest>,
        ISubscriber<GameResumed>
    {
        /// <summary>
        /// Static, so the count is shared by every instance and read without one.
        /// </summary>
        public static long GlobalTimer { get; set; }
        public static int InactivityTimer { get; set; }
        private IEventAggregator _eventAggregator;

        public Scheduler(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            Schedule(OnTick, 10);
        }

        private void OnTick(float time)
        {
            GlobalTimer++;
            InactivityTimer++;
            _eventAggregator.PublishEvent(new ScheduledTime(GlobalTimer));

            // Example: without touches, tick 4 and every later tick publish ScheduledInactivity
            // with the count, until a touch resets it.
            if (InactivityTimer > 3)
            {
                _eventAggregator.PublishEvent(new ScheduledInactivity(InactivityTimer));
            }

        }

        public void OnEventHandler(TouchEnded e)
        {
            InactivityTimer = 0;
        }

        public void OnEventHandler(StopRequest e)
        {
            UnscheduleAll();
        }

        /// <summary>
        /// Starts the ticks again when the game resumes after a stop request.
        /// </summary>
        public void OnEventHandler(GameResumed e)
        {
            Schedule(OnTick, 10);
        }
    }
}
