/*
 * Plays the game through Phone and checks the sky, land objects, vehicles and day and night.
 * Sounds are checked by counting "play effect" lines in the captured log. Heard waits for a count
 * and then requires it exactly, and Quiet waits until an entity's sound has ended. Together they
 * make sure a tap is judged only after earlier sounds have finished. One test checks
 * TouchDescription on its own against 1280 by 720 bounds, with no game running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using CocosSharp;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Interfaces;
using Elvelin.MyFarm.Touch;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class SkyTests
    {
        /// <summary>
        /// The sound is escaped because paths hold dots, which would otherwise match any character.
        /// With an empty sound every played effect is counted, and the tests use that total to
        /// notice any new sound.
        /// </summary>
        static int Plays(Phone phone, string sound) => Regex.Matches(phone.Log, "play effect " + Regex.Escape(sound)).Count;

        static void Heard(Phone phone, string sound, int times = 1)
        {
            // Until gives up after 300 rounds of 30 ms sleeps. The exact check that follows makes
            // an extra play fail the test as surely as a missing one.
            phone.Until(() => Plays(phone, sound) >= times);
            Assert.Equal(times, Plays(phone, sound));
        }

        /// <summary>
        /// Waits in real time, with the game's clock held (a flying object leaves after 5 s of it),
        /// until the entity's sound has ended; its play task completes just after it clears IsPlaying.
        /// </summary>
        static void Quiet(BaseEntity entity)
        {
            // The wait is capped at 10000 ms, and the test then goes on even if the sound still
            // plays.
            SpinWait.SpinUntil(() => !entity.Sound.IsPlaying, 10000);
            Thread.Sleep(100);
        }

        [Fact]
        public void BigCloudRainsSmallCloudWhistlesAndCloudsThatLeaveAreReplaced()
        {
            var phone = new Phone().Play();
            var clouds = phone.OnLayer<Cloud>();
            // The game starts with four clouds.
            Assert.Equal(4, clouds.Count);

            // A ScaleCustom above 0.9 picks the big cloud and one below picks the small one.
            phone.Tap(clouds.First(c => c.ScaleCustom > 0.9));
            Heard(phone, "Sounds/rain01.wav");
            // A second tap while the cloud still whistles is not played over it.
            phone.Tap(clouds.First(c => c.ScaleCustom < 0.9), 2);
            Heard(phone, "Sounds/wind01.wav");
            // The pause gives a second play from the double tap time to reach the log before the
            // count is checked.
            Thread.Sleep(300);
            Assert.Equal(1, Plays(phone, "Sounds/wind01.wav"));

            // 90 seconds is 2700 ticks. Except keeps the clouds that were not in the first list,
            // so at least two are new objects.
            phone.Step(90);
            Assert.Equal(4, phone.OnLayer<Cloud>().Count);
            Assert.True(phone.OnLayer<Cloud>().Except(clouds).Count() >= 2);
        }

        [Fact]
        public void SunLaughsMoonsOwlHootsAndSwipingDownOnEitherSwitchesDayAndNight()
        {
            var phone = new Phone().Play();
            var sun = phone.OnLayer<Sun>().Single();
            var moon = phone.OnLayer<MoonWithOwl>().Single();
            phone.Tap(sun);
            Heard(phone, "Sounds/laugh02.wav");

            // Swipes from the sun's start straight down to y 200. The three seconds that follow
            // let the switch finish.
            phone.Swipe(sun.StartPoint.X, sun.StartPoint.Y, sun.StartPoint.X, 200);
            phone.Step(3);
            Assert.Equal(DayTime.Night, GlobalSettings.Instance.DayTime);
            Assert.Equal(DayTimeService.SkyNightColor, phone.View.Director.RunningScene.Children[0].Color);
            Assert.True(sun.PositionWorldspace.Y < 0);
            Assert.Equal(moon.StartPoint, moon.Position);
            // A tap at this point in the sky makes one flying object, and by night it must be a
            // night object.
            phone.Tap(900, 400);
            Assert.Equal(DayTime.Night, phone.OnLayer<IDynamicObject>().Single().DayTimeAllowed);

            phone.Tap(moon.Owl);
            Heard(phone, "Sounds/owl01.wav");
            // Waits for the owl's frame to return to owlBlue1.png before the second tap, which
            // must then be heard a second time.
            phone.Until(() => moon.Owl.SpriteFrame.TextureFilename.EndsWith("owlBlue1.png"));
            phone.Tap(moon.Owl);
            Heard(phone, "Sounds/owl01.wav", 2);

            phone.Swipe(moon.StartPoint.X, moon.StartPoint.Y, moon.StartPoint.X, 200);
            phone.Step(3);
            Assert.Equal(DayTime.Day, GlobalSettings.Instance.DayTime);
            Assert.Equal(DayTimeService.SkyDayColor, phone.View.Director.RunningScene.Children[0].Color);
            Assert.Equal(sun.StartPoint, sun.Position);
        }

        [Fact]
        public void SkyTapFliesGrassTapLandsTappingThemAnswersAndADragBlowsBubbles()
        {
            var phone = new Phone().Play();
            phone.Tap(900, 400);
            var flying = (BaseEntity)phone.OnLayer<IDynamicObject>().Single();
            Heard(phone, flying.Sound.Url);
            Quiet(flying);
            // Tapping the flying object replays its own sound.
            phone.Tap(flying);
            Heard(phone, flying.Sound.Url, 2);

            var sounds = Plays(phone, "");
            // A tap this low lands in the grass, below GrassMaxY.
            phone.Tap(400, 60);
            var land = (BaseEntity)phone.OnLayer<IDynamicLandObject>().Single();
            Assert.True(land.PositionWorldspace.Y < GlobalSettings.Instance.GrassMaxY);
            phone.Until(() => Plays(phone, "") > sounds); // its greeting
            Quiet(land);
            sounds = Plays(phone, "");
            phone.Tap(land);
            // A mushroom answers by leaving the layer. Any other land object answers with a new
            // sound while it stays on the layer.
            Func<bool> answered = () => land is Mushroom ? land.Parent == null : Plays(phone, "") > sounds && land.Parent != null;
            phone.Until(answered);
            Assert.True(answered());

            var others = phone.OnLayer<IDynamicObject>().Count;
            // The drag moves in five steps from (500,400) to (800,450).
            phone.Swipe(500, 400, 800, 450);
            Assert.NotEmpty(phone.OnLayer<Bubble>());
            Assert.Equal(others, phone.OnLayer<IDynamicObject>().Count(o => !(o is Bubble))); // the drag's end is no tap
        }

        [Fact]
        public void TouchDescriptionGivesDirectionByPercentagesOfTheBounds()
        {
            // Start and end are one second apart, inside 1280 by 720 bounds.
            TouchDescription Touch(float x1, float y1, float x2, float y2) =>
                new TouchDescription(new CCPoint(x1, y1), DateTime.Now, new CCPoint(x2, y2), DateTime.Now.AddSeconds(1), new CCRect(0, 0, 1280, 720));

            Assert.Equal(Direction.Right, Touch(100, 100, 356, 100).Direction);
            // 256 of 1280 is 20 percent, and 360 of 720 is 50 percent. The 3 is the number of
            // decimal places compared.
            Assert.Equal(20, Touch(100, 100, 356, 100).DistanceXPerc, 3);
            Assert.Equal(Direction.Left, Touch(356, 100, 100, 100).Direction);
            Assert.Equal(Direction.Top, Touch(100, 100, 100, 460).Direction);
            Assert.Equal(50, Touch(100, 100, 100, 460).DistanceYPerc, 3);
            Assert.Equal(Direction.Bottom, Touch(100, 460, 100, 100).Direction);
            // A touch that does not move has no direction.
            Assert.Null(Touch(100, 100, 100, 100).Direction);
            // 200 of 1280 is less than 150 of 720, so this longer sideways move counts as upward.
            Assert.Equal(Direction.Top, Touch(0, 0, 200, 150).Direction);
        }

        [Fact]
        public void TapGoesToTheFrontCloudOverTheSunToTheSunUnderABackCloudAndToTheAnimalBeforeTheSky()
        {
            var phone = new Phone().Play();
            // The sun's position is taken before any cloud is moved. CoverSun puts the cloud half
            // its width to the right and 20 points above it.
            var sun = phone.OnLayer<Sun>().Single().Position;
            var clouds = phone.OnLayer<Cloud>();
            void CoverSun(Cloud cloud) => cloud.Position = sun + new CCPoint(cloud.ScaledContentSize.Width / 2, 20);

            // A cloud with the RainbowAndStars order lies behind the sun, so the tap reaches the
            // sun and it laughs.
            var back = clouds.First(c => c.ZOrder == (int)LayerOrder.RainbowAndStars);
            CoverSun(back);
            phone.Tap(sun.X, sun.Y);
            Heard(phone, "Sounds/laugh02.wav");
            // The big front cloud takes the tap and rains. The unchanged laugh count and no wind
            // show that neither the sun nor a small cloud answered.
            var front = clouds.First(c => c.ZOrder == (int)LayerOrder.Clouds && c.ScaleCustom > 0.9);
            CoverSun(front);
            phone.Tap(sun.X, sun.Y);
            Heard(phone, "Sounds/rain01.wav");
            Assert.Equal(1, Plays(phone, "Sounds/laugh02.wav"));
            Assert.Equal(0, Plays(phone, "Sounds/wind01.wav"));

            var head = phone.Find("WalkingAnimalHead");
            var sounds = Plays(phone, "");
            // The point 40 above the head is sky, yet no flying object appears, because the animal
            // takes the tap.
            phone.Tap(head.X, head.Y + 40);
            Assert.True(head.Y + 40 > GlobalSettings.Instance.GrassMaxY);
            Assert.Empty(phone.OnLayer<IDynamicObject>());
            phone.Until(() => Plays(phone, "") > sounds);
            Assert.True(Plays(phone, "") > sounds);
        }

        [Fact]
        public void EveryFourthTickAVehicleComesByAndATapOnItPlaysItsSound()
        {
            var phone = new Phone().Play();
            // 39 seconds bring no vehicle, and 42 seconds bring exactly one.
            phone.Step(39);
            Assert.Empty(phone.OnLayer<IDynamicObject>());
            phone.Step(3);
            var vehicle = (BaseEntity)phone.OnLayer<IDynamicObject>().Single();
            Assert.Contains(vehicle.GetType().Name, "Aeroplane Tractor Train PoliceCar");
            Heard(phone, vehicle.Sound.Url);
            // A tap is heard once the drive's own sound has ended.
            Quiet(vehicle);
            // Taps 30 points above the centre of the vehicle's box.
            phone.Tap(vehicle, dy: 30);
            Heard(phone, vehicle.Sound.Url, 2);
        }
    }
}
