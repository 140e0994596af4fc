/*
 * Owns the sun and the moon and switches between day and night. Initialize creates both, sets
 * GlobalSettings.DayTime to Day and asks the game layer to add them. It runs from the constructor
 * and again on each GameInitialized, building new bodies each time. ChangeDayTime toggles the
 * pair, the sky color and DayTime, then reports the switch together with the time counted since
 * the last one.
 */
using CocosSharp;

using EventAggregatorPortable;

using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;

namespace Elvelin.MyFarm.Factories
{
    public class DayTimeService : ISubscriber<GameInitialized>,
        ISubscriber<ScheduledTime>
    {
        private Sun _sun;

        private MoonWithOwl _moon;

        private GlobalSettings _gs;

        private readonly IEventAggregator _eventAggregator;

        private long _dayTimeTime;

        public SunMoon SunMoon { get; set; }

        public static CCColor3B SkyDayColor = new CCColor3B(151, 220, 255);

        public static CCColor3B SkyNightColor = new CCColor3B(8, 0, 104);

        public DayTimeService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.SubscribeEvent(this);
            _gs = GlobalSettings.Instance;
            Initialize();
        }

        private void Initialize()
        {
            _sun = new Sun();
            _moon = new MoonWithOwl();
            _gs.DayTime = DayTime.Day;
            SunMoon = _sun;
            // The moon starts at its hide point, so only the sun shows by day.
            _moon.Position = _moon.HidePoint;

            _eventAggregator.PublishEvent(new AddGameLayerChild(_sun, LayerOrder.SunMoon));
            _eventAggregator.PublishEvent(new AddGameLayerChild(_moon, LayerOrder.SunMoon));
        }

        public async void ChangeDayTime()
        {
            var oldDayTime = _gs.DayTime;
            if (_gs.DayTime == DayTime.Day)
            {
                _sun.Hide();
                _eventAggregator.PublishEvent(new ChangeSkyColor(SkyNightColor));

                _moon.Show();
                SunMoon = _moon;

                _gs.DayTime = DayTime.Night;
            }
            else
            {
                _moon.Hide();
                _eventAggregator.PublishEvent(new ChangeSkyColor(SkyDayColor));

                _sun.Show();
                SunMoon = _sun;

                _gs.DayTime = DayTime.Day;
            }
            // Enum names go out as strings; DynamicFlyingObjectService parses Current back into
            // DayTime.
            _eventAggregator.PublishEvent(new DayTimeChanged(oldDayTime.ToString(), _gs.DayTime.ToString(), _dayTimeTime));
            // Resetting after publishing lets the event carry the time for the period just ended:
            // three ScheduledTime events followed by a switch report 30.
            _dayTimeTime = 0;
        }

        public void OnEventHandler(GameInitialized e)
        {
            Initialize();
        }

        public void OnEventHandler(ScheduledTime e)
        {
            _dayTimeTime += 10;
        }
    }
}
