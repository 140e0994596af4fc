/*
 * Drives a played game until a statistics event, an animal swipe timing, the day-to-night sun
 * swipe and a lost task exception all show up as analytics lines in the Phone log.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class AnalyticsTests
    {
        /// <summary>
        /// Kept out of the caller so that no reference to the task stays reachable in the test's
        /// frame when the GC runs; the empty continuation never reads the fault, so it stays
        /// unobserved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void LoseFaultedTask() => Task.Run(() => throw new InvalidOperationException("lost")).ContinueWith(t => { }).Wait();

        [Fact]
        public void StatisticsTimingsAndLostExceptionsReachAnalytics()
        {
            var phone = new Phone().Play();
            // 31 seconds of stepped time are enough for one statistics report, which reads zero
            // clicks.
            phone.Step(31);
            Assert.Contains("[analytics] event Statistics_Generated category=Statistics, label=GlobalCLickCounter, value=0", phone.Log);

            var animal = phone.Find("WalkingAnimalBody");
            phone.Swipe(animal.X, animal.Y, animal.X - 400, animal.Y);
            Assert.Matches(@"\[analytics\] event timing name=\w+, value=\d+", phone.Log);

            var sun = phone.Find("sunFace");
            // Dragging the sun upward by 300 ends the day timing and switches the tracked screen
            // to Night.
            phone.Swipe(sun.X, sun.Y, sun.X, sun.Y - 300);
            Assert.Contains("[analytics] event timing name=Day", phone.Log);
            Assert.Contains("screen_name=Night", phone.Log);

            // A task whose fault nobody observes is reported once it is collected.
            LoseFaultedTask();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Matches(@"\[analytics\] event app_exception message=Unhandled: .*; lost;", phone.Log);
        }
    }
}
