using System.Threading;
using Elvelin.MyFarm.Factories;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class LifecycleTests
    {
        [Fact]
        public void HomeStopsMusicAndSchedulerReturnStartsThemAgainAndStayingAwayThirtySecondsExits()
        {
            var phone = new Phone().Play();
            phone.Home();
            Assert.Contains("stop music", phone.Log);
            Assert.True(phone.View.Paused);

            Thread.Sleep(1500);
            var mark = phone.Log.Length;
            phone.Return();
            Thread.Sleep(1500);
            Assert.False(phone.View.Paused);
            phone.Until(() => phone.Log.Substring(mark).Contains("play music Sounds/backgroundLong.wav loop"));
            Assert.Contains("play music Sounds/backgroundLong.wav loop", phone.Log.Substring(mark));
            var ticks = Scheduler.GlobalTimer;
            phone.Step(25);
            Assert.Equal(ticks + 2, Scheduler.GlobalTimer);

            // A return and a new stop between two of the first countdown's checks: the first
            // countdown ends, the new one counts from the new stop.
            phone.Home();
            Thread.Sleep(5500);
            phone.Return();
            phone.Home();
            Thread.Sleep(28000);
            Assert.Null(phone.ExitCode);
            // Thirty one-second waits: a busy machine lets each run a little long.
            for (var i = 0; i < 60 && phone.ExitCode == null; i++)
                Thread.Sleep(100);
            Assert.Equal(0, phone.ExitCode);
            Assert.True(phone.Activity.IsFinishing);
        }
    }
}
