/*
 * Decides when a full-screen interstitial ad may be shown, by counting ScheduledTime ticks from
 * the event aggregator. While no ad is showing and serving is not yet allowed, each tick advances
 * a wait counter, and every 20th counted tick sets the shared
 * GlobalSettings.AllowedToServeFullScreenAd flag. A GoBackToMenu event publishes a
 * ShowFullScreenAd request unless the game is premium or on its first run, then resets the wait
 * counter and clears the flag. The showing state ends on FullScreenAdClosed or after six ticks of
 * the other branch.
 */
using System.Dynamic;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Interfaces;
using Autofac;
using EventAggregatorPortable;
using GlobalEvents = EventAggregatorPortable.GlobalEvents;

namespace Elvelin.MyFarm.Factories
{
    public class AdsService:
         ISubscriber<ScheduledTime>,
         ISubscriber<FullScreenAdClosed>,
         ISubscriber<WalkingAnimalChanged>,
         ISubscriber<GlobalEvents.GoBackToMenu>
    {
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Ticks counted while no ad is showing and serving is not allowed; reset to 0 when an ad
        /// is requested.
        /// </summary>
        private int _fullScreenTimer;
        private bool _fullScreenIsShowing;
        private int _showCnt;
        /// <summary>
        /// Ticks counted in the showing-or-allowed branch; every sixth one clears the showing
        /// state, so it ends even without a FullScreenAdClosed event.
        /// </summary>
        private int _fullScreenIsShowingTmr;

        public AdsService(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            // Registers this instance for every ISubscriber event the class implements.
            _eventAggregator.SubscribeEvent(this);
        }

        public void OnEventHandler(ScheduledTime e)
        {
            // The else branch also runs when an ad is allowed but not yet showing, so the six-tick
            // counter keeps running in that state too.
            if (!_fullScreenIsShowing && !GlobalSettings.AllowedToServeFullScreenAd)
            {
                _fullScreenTimer++;
            }
            else
            {
                _fullScreenIsShowingTmr++;
                if (_fullScreenIsShowingTmr % 6 == 0)
                {
                    _fullScreenIsShowingTmr = 0;
                    _fullScreenIsShowing = false;
                }
            }
            var condition = 20;
            if (this._showCnt == 0)
            {
                condition = 20;
            }
            // Example: after 20 counted ticks with no ad, 20 % 20 == 0 sets the flag; the first
            // branch stops counting once the flag is set, so the timer holds at 20 until an ad is
            // requested. The > 0 check keeps a zeroed timer from matching.
            if (_fullScreenTimer > 0 && _fullScreenTimer % condition == 0)
            {
                GlobalSettings.AllowedToServeFullScreenAd = true;
            }
        }

        private void RequestFullScreenAd(string source)
        {
            // Premium or first-run sessions publish nothing and leave every counter and the flag
            // untouched.
            if (GlobalSettings.PremiumVersion || GlobalSettings.FirstRun)
            {
                return;
            }
            _eventAggregator.PublishEvent(new ShowFullScreenAd(AdType.Interstitial, source: source));
            // Marking the ad as showing and zeroing the wait means the next allowance needs
            // another 20 counted ticks.
            _fullScreenIsShowing = true;
            _fullScreenTimer = 0;
            _showCnt++;
            GlobalSettings.AllowedToServeFullScreenAd = false;
        }

        public void OnEventHandler(FullScreenAdClosed e)
        {
            _fullScreenIsShowing = false;
        }

        public void OnEventHandler(WalkingAnimalChanged e)
        {
        }

        public void OnEventHandler(GlobalEvents.GoBackToMenu e)
        {
            RequestFullScreenAd("onMenu");
        }
    }
}
