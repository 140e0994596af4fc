/*
 * Counts clicks in a shared static counter, and GameInitialized zeroes it. On every third tick of
 * the ScheduledTime clock, it publishes a Statistics event with the clicks since the last report.
 */
using Elvelin.MyFarm.Events;
using EventAggregatorPortable;
using EventAggregatorPortable.GlobalEvents;

namespace Elvelin.MyFarm.Factories
{
	public class StatisticService : ISubscriber<GameInitialized>, ISubscriber<ScheduledTime>
	{
		public static long ClickCounter { get; set; }
		public string Name { get; set; }
		private long _lastClickCounter;
		private IEventAggregator _eventAggregator;

		public StatisticService(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;
			_eventAggregator.SubscribeEvent(this);
		}

		public void OnEventHandler(GameInitialized e)
		{
			ClickCounter = 0;
		}

		public void OnEventHandler(ScheduledTime e)
		{
			if (e.GlobalTime%3 == 0)
			{
				_eventAggregator.PublishEvent( GenerateStatisticsEvent( Name ));
			} 
		}

		private StatisticsGenerated GenerateStatisticsEvent(string name)
		{
			// Reports the change since the previous report. Example: a counter of 12 after a last
			// report at 5 gives 7, and 12 becomes the new baseline.
			var stat = new Statistics {Name = name, ClickCounter = ClickCounter - _lastClickCounter};
			_lastClickCounter = ClickCounter;
			return new StatisticsGenerated(stat);
		}

	}
}
