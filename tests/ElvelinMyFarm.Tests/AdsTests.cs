/*
 * Tests for full-screen ads and click statistics. One test drives the whole game through Phone and
 * checks that the third menu-icon tap opens the menu, requests an ad, pauses the view only while
 * the ad is open and restores the immersive flags. The other tests wire AdsService or
 * StatisticService to a private EventAggregator and drive them with ScheduledTime and GoBackToMenu
 * events. The test class subscribes itself and collects each ShowFullScreenAd, and the click
 * counter of each StatisticsGenerated, into lists that the assertions read.
 */
using System.Collections.Generic;
using Android.Views;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Factories;
using EventAggregatorPortable;
using EventAggregatorPortable.GlobalEvents;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class AdsTests : ISubscriber<ShowFullScreenAd>, ISubscriber<StatisticsGenerated>
    {
        readonly List<ShowFullScreenAd> _ads = new List<ShowFullScreenAd>();
        readonly List<long> _clicks = new List<long>();
        void ISubscriber<ShowFullScreenAd>.OnEventHandler(ShowFullScreenAd e) => _ads.Add(e);
        void ISubscriber<StatisticsGenerated>.OnEventHandler(StatisticsGenerated e) => _clicks.Add(e.Statistics.ClickCounter);

        /// <summary>
        /// Records whether the game view is paused at the moment the ad-opened event arrives; Phone
        /// must be set before it is subscribed.
        /// </summary>
        class PauseWatch : ISubscriber<FullScreenAdOpened>
        {
            public Phone Phone;
            public bool PausedWhileOpen;
            public void OnEventHandler(FullScreenAdOpened e) => PausedWhileOpen = Phone.View.Paused;
        }

        [Fact]
        public void MenuButtonThreeTapsOpenTheMenuAndShowAnAdThatPausesTheGame()
        {
            // The first run on a fresh data folder requests no ad; the second Phone on the same
            // folder is past its first run.
            var data = Phone.NewDataFolder();
            var firstRun = new Phone(data).Play();
            firstRun.Tap("menuIcon.png", 3);
            Assert.DoesNotContain("AdReq", firstRun.Log);
            var phone = new Phone(data).Play();
            var watch = new PauseWatch { Phone = phone };
            // Subscribed to the global instance because that is the aggregator the running game
            // publishes on.
            EventAggregator.Instance.SubscribeEvent(watch);

            // Two taps leave the game running; only the third tap counts.
            phone.Tap("menuIcon.png", 2);
            Assert.Equal("Game", phone.Scene);
            // The system drops the immersive flags while the ad shows.
            phone.Activity.Window.DecorView.SystemUiVisibility = 0;
            phone.Tap("menuIcon.png");

            Assert.Equal("Menu", phone.Scene);
            var log = phone.Log;
            Assert.Contains("[analytics] event AdReq category=Event, label=onMenu", log);
            Assert.True(watch.PausedWhileOpen);
            Assert.False(phone.View.Paused);
            Assert.True(((SystemUiFlags)phone.Activity.Window.DecorView.SystemUiVisibility).HasFlag(SystemUiFlags.ImmersiveSticky));
        }

        [Fact]
        public void AdsWaitTwentyTicksAndNeverReachPremiumOrFirstRunPlayers()
        {
            var aggregator = new EventAggregator();
            aggregator.SubscribeEvent(this);
            var ads = new AdsService(aggregator);
            // The property has no public setter, so reflection resets it; the null target works
            // because the property is static.
            typeof(GlobalSettings).GetProperty("AllowedToServeFullScreenAd").SetValue(null, false);
            GlobalSettings.PremiumVersion = false;
            GlobalSettings.FirstRun = false;

            // Ticks 1 through 19 leave the flag false, and tick 20 is the first that sets it.
            for (var tick = 1; tick < 20; tick++)
                aggregator.PublishEvent(new ScheduledTime(tick));
            Assert.False(GlobalSettings.AllowedToServeFullScreenAd);
            aggregator.PublishEvent(new ScheduledTime(20));
            Assert.True(GlobalSettings.AllowedToServeFullScreenAd);

            // Serving one ad clears the flag again, so a following menu return needs another
            // 20-tick wait.
            aggregator.PublishEvent(new GoBackToMenu());
            Assert.Equal("onMenu", Assert.Single(_ads).Source);
            Assert.False(GlobalSettings.AllowedToServeFullScreenAd);

            // After a premium return and then a first-run return, the collected list still holds
            // only the one ad.
            GlobalSettings.PremiumVersion = true;
            aggregator.PublishEvent(new GoBackToMenu());
            GlobalSettings.PremiumVersion = false;
            GlobalSettings.FirstRun = true;
            aggregator.PublishEvent(new GoBackToMenu());
            Assert.Single(_ads);
        }

        [Fact]
        public void StatisticsReportTheClicksSinceTheLastReportEveryThirdTick()
        {
            var aggregator = new EventAggregator();
            aggregator.SubscribeEvent(this);
            new StatisticService(aggregator);
            // GameInitialized is published before any tick, then the counter is set by hand
            // between ticks.
            aggregator.PublishEvent(new GameInitialized());

            // Trace: tick 3 reports 10; tick 4 is not a multiple of three and reports nothing;
            // tick 6 reports 14 minus the 10 already reported, which is 4.
            StatisticService.ClickCounter = 10;
            aggregator.PublishEvent(new ScheduledTime(3));
            StatisticService.ClickCounter = 14;
            aggregator.PublishEvent(new ScheduledTime(4));
            aggregator.PublishEvent(new ScheduledTime(6));

            Assert.Equal(new long[] { 10, 4 }, _clicks);
        }
    }
}
