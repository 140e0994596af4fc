/*
 * Play-through tests of the farm's creatures: talking and boxed walking animals, the tree's birds
 * and fruit carousel, the balloon box, the rules that dismiss a box, the touch pattern that
 * removes each box, and wrap-around in the walking-animal list. They drive the game through Phone
 * taps, swipes and time steps and read its screen text and log. Two helpers poll for work the game
 * finishes off the test thread: Heard waits for a sound line and SwipeTree waits for the fruit to
 * change. Tests that use EventAggregator.Instance or GlobalSettings create a Phone first and reset
 * PremiumVersion after changing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CocosSharp;
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Entities.Features;
using Elvelin.MyFarm.Enums;
using Elvelin.MyFarm.Events;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Language;
using EventAggregatorPortable;
using Xunit;

namespace Elvelin.MyFarm.Tests
{
    public class AnimalTests
    {
        // Sounds start on the thread pool (the game's own Task.Run), so their line comes a moment later.
        static void Heard(Phone phone, params string[] sounds)
        {
            // Polls up to 200 times at 25 ms, about five seconds, and stops as soon as any one of
            // the sounds appears.
            for (var i = 0; i < 200 && !sounds.Any(s => phone.Log.Contains("play effect " + s)); i++)
                Thread.Sleep(25);
            Assert.Contains(sounds, s => phone.Log.Contains("play effect " + s));
        }

        /// <summary>
        /// Collects the name of every box-removal request published on the aggregator it is
        /// subscribed to.
        /// </summary>
        class Removals : ISubscriber<BoxRemoveReq>
        {
            public readonly List<string> Names = new List<string>();
            public void OnEventHandler(BoxRemoveReq e) => Names.Add(e.Name);
        }

        // Swipes the tree; the fruit is swapped after the game's own real-time Task.Delay, on the view's next tick.
        static void SwipeTree(Phone phone, TreeWithFruits tree, float dx)
        {
            // The current fruit is taken before the swipe so the loop can see it change.
            var fruit = tree.CurrentFruit;
            // A horizontal swipe of length dx centred on 1225,175; a positive dx goes right and a
            // negative one goes left.
            phone.Swipe(1225 - dx / 2, 175, 1225 + dx / 2, 175);
            // Waits at most 60 rounds of 50 ms plus a 0.03 s step, about three seconds, for the
            // swap.
            for (var i = 0; i < 60 && tree.CurrentFruit == fruit; i++)
            {
                Thread.Sleep(50);
                phone.Step(0.03f);
            }
            phone.Step(3);
        }

        [Fact]
        public void AnimalTalksSwipeBringsTheBoxedTurtleItsCloudTapsOpenItAndIdleChangesTheAnimal()
        {
            var phone = new Phone().Play();
            var p = phone.Find("WalkingAnimalBody");
            phone.Tap(p.X, p.Y);
            phone.Step(0.1f);
            // After a tap the head shows a frame other than #1 of its five-frame sheet.
            Assert.Matches(@"WalkingAnimalHead \S+#[2-5]", phone.Screen);
            // Any talk sound of an animal under the tapped point is accepted, since more than one
            // may overlap it.
            Heard(phone, phone.OnLayer<WalkingAnimal>().Where(a => a.ContainsPoint(p)).Select(a => a.TalkSound.Url).ToArray());

            // Boxed animals come last, so a swipe right from the first brings the turtle.
            phone.Swipe(p.X, p.Y, p.X + 400, p.Y);
            phone.Step(6);
            var turtle = phone.OnLayer<WalkingAnimal>().OfType<TurtleBox>().Single();
            Assert.Contains("CCLabel \"20\"", phone.Screen);
            phone.Tap(turtle.Box);
            Heard(phone, "Sounds/nunu.wav");
            Assert.Contains(LanguageTexts.BoxRemove, phone.Screen);

            // Two taps on a cloud in the middle of the screen match the turtle box's pattern and
            // open it.
            phone.Tap(phone.OnLayer<Cloud>().First(c => c.PositionWorldspace.X > 300 && c.PositionWorldspace.X < 1100), 2);
            Assert.Null(turtle.Box);
            Assert.DoesNotContain("turtleBox.png", phone.Screen);
            phone.Tap(turtle.TalkBubble);
            Heard(phone, "Sounds/Talks/turtlebox_english.wav");

            // After 49 seconds the turtle is still the only walking animal; 16 more seconds
            // replace it.
            phone.Step(49);
            Assert.Same(turtle, phone.OnLayer<WalkingAnimal>().Single());
            phone.Step(16);
            Assert.DoesNotContain(turtle, phone.OnLayer<WalkingAnimal>());
        }

        [Fact]
        public void TreeTapShowsTheBirdsAndSwipesTurnItThroughTheFruits()
        {
            var phone = new Phone().Play();
            var tree = phone.OnLayer<TreeWithFruits>().Single();
            phone.Tap(tree);
            Assert.Equal(2, tree.Children.OfType<Bird>().Count());
            Heard(phone, "Sounds/birdsLong.wav");

            phone.Step(0.5f);
            SwipeTree(phone, tree, 80);
            Assert.Equal("plums", tree.CurrentFruit.Name);
            SwipeTree(phone, tree, -80);
            SwipeTree(phone, tree, -80);
            Assert.Equal("pears", tree.CurrentFruit.Name);
        }

        [Fact]
        public void BalloonBoxStaysClosedToPlayersWhoFirstRanAfterItsDate()
        {
            // The box is only for players whose first run came before 2018-10-03; a new player
            // starts behind that check, and a tap where the box stands opens no balloons.
            var phone = new Phone().Play();
            var box = phone.OnLayer<BaloonBox>().Single();
            Assert.False(box.Visible);
            phone.Tap(box);
            // Gives any background work the tap could have started time to add balloon kids before
            // the check.
            Thread.Sleep(300);
            Assert.Empty(phone.OnLayer<BaloonKid>());
            Assert.DoesNotContain("kidSmile", phone.Log);
        }

        [Fact]
        public void BoxIsDismissedWhenPremiumWhenItsDaysRunOutOrOnceItsNameIsRemoved()
        {
            // Created only for the global settings and aggregator that the boxes use.
            new Phone();
            var box = new BoxEntity("Images/Fox/foxBox.png", new BoxRemoval("fox"), 3);
            Assert.Equal(3, box.DaysLeft);
            Assert.False(box.IsDismissed());
            GlobalSettings.PremiumVersion = true;
            Assert.True(box.IsDismissed());
            GlobalSettings.PremiumVersion = false;

            // A box with zero days left is dismissed, but one given a date two days ahead is not.
            Assert.True(new BoxEntity("Images/Fox/foxBox.png", new BoxRemoval("fox"), 0).IsDismissed());
            Assert.False(new BoxEntity("Images/Fox/foxBox.png", new BoxRemoval("fox"), 0, DateTime.Now.Date.AddDays(2)).IsDismissed());

            // Every box of the name goes, also one whose twin took the event first.
            var turtles = new[] { new TurtleBox(), new TurtleBox() };
            EventAggregator.Instance.PublishEvent(new BoxRemoveReq("Turtle"));
            Assert.All(turtles, t => Assert.Null(t.Box));
            // A turtle box built after the request is dismissed as well, so the removal outlasts
            // the event; the fox box is unaffected.
            Assert.True(new TurtleBox().Box.IsDismissed());
            Assert.False(box.IsDismissed());
        }

        [Fact]
        public void EachBoxOpensOnItsTouchPatternAndAMissStartsOver()
        {
            var phone = new Phone().Play();
            var removed = new Removals();
            EventAggregator.Instance.SubscribeEvent(removed);
            // Each BoxRemoval is built for its name so that every box name listens for its
            // pattern.
            foreach (var name in new[] { "fox", "bear", "lion", "stork", "turtle", "unicorn", "pinguin", "fish" })
                new BoxRemoval(name);
            var sun = phone.OnLayer<Sun>().Single();
            var tree = phone.OnLayer<TreeWithFruits>().Single();
            var mole = new Mole { Position = new CCPoint(200, 40) };
            var frog = new Frog { Position = new CCPoint(400, 40) };
            EventAggregator.Instance.PublishEvent(new AddGameLayerChild(mole, LayerOrder.OnGrass4));
            EventAggregator.Instance.PublishEvent(new AddGameLayerChild(frog, LayerOrder.OnGrass4));
            var animal = phone.Find("WalkingAnimalBody");

            // Four sun taps, then an animal tap breaks the run; four more still open nothing, and
            // the fifth sun tap in a row removes the bear.
            phone.Tap(sun, 4);
            phone.Tap(animal.X, animal.Y);
            phone.Tap(sun, 4);
            Assert.DoesNotContain("bear", removed.Names);
            phone.Tap(sun);
            Assert.Contains("bear", removed.Names);

            // Three taps on the mole's dirt, three on the frog and two on a middle cloud remove
            // lion, stork and turtle, in that order.
            phone.Tap(mole.Dirt, 3);
            phone.Tap(frog, 3);
            phone.Tap(phone.OnLayer<Cloud>().First(c => c.PositionWorldspace.X > 300 && c.PositionWorldspace.X < 1100), 2);
            // The game's own turtle box listens as "Turtle".
            Assert.Equal(new[] { "bear", "lion", "stork", "turtle" }, removed.Names.Where(n => n != "Turtle").Distinct());
            phone.Tap(tree);
            Assert.Contains("pinguin", removed.Names);

            Assert.DoesNotContain("fish", removed.Names);
            // The fish box needs the tree turned to plums before a tap; the same tap on pears
            // removed the penguin.
            SwipeTree(phone, tree, 80);
            phone.Tap(tree);
            Assert.Contains("fish", removed.Names);

            // Dragging the sun down to y 200 makes it night, then five owl taps remove the fox and
            // one middle-cloud tap removes the unicorn.
            phone.Swipe(sun.StartPoint.X, sun.StartPoint.Y, sun.StartPoint.X, 200);
            phone.Step(3);
            phone.Tap(phone.OnLayer<MoonWithOwl>().Single().Owl, 5);
            Assert.Contains("fox", removed.Names);
            phone.Tap(phone.OnLayer<Cloud>().First(c => c.PositionWorldspace.X > 300 && c.PositionWorldspace.X < 1100));
            Assert.Contains("unicorn", removed.Names);
        }

        [Fact]
        public void WalkingAnimalsWrapAroundBothWays()
        {
            new Phone();
            var builder = new WalkingAnimalsBuilder();
            var service = new WalkingAnimalsService(EventAggregator.Instance, builder);
            // Right after the first GetNext, GetPrev wraps to the last animal and GetNext wraps
            // back to the first.
            var first = service.GetNext().GetType();
            Assert.Equal(builder.Get(builder.AnimalsCount - 1).Build().GetType(), service.GetPrev().GetType());
            Assert.Equal(first, service.GetNext().GetType());
        }
    }
}
