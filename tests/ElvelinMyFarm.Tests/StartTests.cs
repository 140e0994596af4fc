/*
 * Starts the game through Phone and checks what appears on the way. The menu and its music come
 * first, then the splash dialog is dismissed and the banner shows. A second test starts twice on
 * one data folder. Phone resets the static settings, so the run count and first run date can only
 * come from what the first start saved.
 */
using System.Threading;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMenuWithMusicThenDropsTheSplashAndShowsTheBanner()
        {
            var phone = new Phone();

            Assert.Equal("Menu", phone.Scene);
            Assert.Contains("play music Sounds/backgroundLong.wav", phone.Log);
            Assert.Contains("screen_name=Day", phone.Log);
            Assert.Contains("\"NO ADS\"", phone.Screen);
            Assert.DoesNotContain("dialog dismissed", phone.Log);
            // Waits 1900 ms of real time. It then polls up to 50 times, 50 ms apart, stepping the
            // view meanwhile.
            Thread.Sleep(1900);
            for (var i = 0; i < 50 && !phone.Log.Contains("dialog dismissed"); i++)
            {
                Thread.Sleep(50);
                phone.Step(0.05f);
            }
            Assert.Contains("dialog dismissed", phone.Log);
            Assert.Contains("banner visible", phone.Log);
        }

        [Fact]
        public void SecondStartCountsOneMoreRun()
        {
            // Both starts share this folder, so the second one reads what the first one saved.
            var data = Phone.NewDataFolder();
            new Phone(data);
            Assert.True(GlobalSettings.FirstRun);
            Assert.Equal(1, GlobalSettings.RunCntValue);
            var firstDate = GlobalSettings.FirstRunDate;

            new Phone(data);
            Assert.False(GlobalSettings.FirstRun);
            Assert.Equal(2, GlobalSettings.RunCntValue);
            Assert.Equal(firstDate, GlobalSettings.FirstRunDate);
        }
    }
}
