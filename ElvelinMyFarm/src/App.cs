/*
 * Hosts the game in a Xamarin.Forms application. GamePage becomes the main page on start and is
 * paused on sleep. On resume it is resumed after a one-second delay, and then GameResumed and
 * FullScreenReq events are published.
 */
namespace Elvelin.MyFarm
{
    using System.Threading.Tasks;

    using CocosSharp;

    using Entities;
    using Entities.System;

    using EventAggregatorPortable;

    using Events;

    using Language;

    using Xamarin.Forms;

    public class App : Application
    {
        public App()
        {
        }

        protected override void OnStart()
        {
            MainPage = new GamePage();
        }

        public void Pause()
        {
            (MainPage as GamePage)?.Pause();
        }

        public void Resume()
        {
            if (MainPage != null)
            {
                (MainPage as GamePage).Resume();
            }
        }

        protected override void OnSleep()
        {
            Pause();
        }

        protected override void OnResume()
        {
            // The resume work runs inside Task.Run, so OnResume returns without waiting for the
            // one-second delay. The two events are published only after GamePage.Resume has
            // returned.
            Task.Run(async () =>
                {
                    await Task.Delay(1000);
                    Resume();
                    EventAggregator.Instance.PublishEvent(new GameResumed());
                    EventAggregator.Instance.PublishEvent(new FullScreenReq());
                });
        }
    }
}
