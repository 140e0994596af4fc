using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android;
using Android.App;
using CocosSharp;
using CocosSharp.Forms;
using Elvelin.MyFarm.Droid;
using Elvelin.MyFarm.Factories;
using Xamarin.Forms;
using Xamarin.InAppBilling;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Elvelin.MyFarm.Tests
{
    /// <summary>
    /// Test helper: starts MainActivity as the device program does (constructor, OnCreate, OnStart,
    /// OnResume), with the game view's clock stepped by the test and what the stand-ins print kept
    /// in Log.
    /// </summary>
    public sealed class Phone
    {
        readonly StringWriter _log = new StringWriter();
        readonly TextWriter _out;
        public readonly Instrumentation Device = new Instrumentation();
        public readonly MainActivity Activity;
        public int? ExitCode;

        public Phone(string dataFolder = null, bool premium = false, string culture = "en-US")
        {
            _out = TextWriter.Synchronized(_log);
            Console.SetOut(_out);
            CultureInfo.CurrentUICulture = new CultureInfo(culture);
            CCGameView.SteppedByCaller = true;
            StandIn.DataFolder = dataFolder ?? NewDataFolder();
            StandIn.ExitHook = code => ExitCode = code;
            InAppBillingServiceConnection.MarkOwnedByTest("premium_version", premium);
            // The game keeps static state; a new start begins from a new process's values.
            typeof(GlobalSettings).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            typeof(GlobalSettings).GetProperty("AllowedToServeFullScreenAd").SetValue(null, false);
            GlobalSettings.CurrentLanguage = null;
            GlobalSettings.PremiumVersion = false;
            Scheduler.GlobalTimer = 0;
            Scheduler.InactivityTimer = 0;
            Entities.BoxEntity.RemovedTemporary = new System.Collections.Generic.List<string>();

            Activity = new MainActivity();
            Device.CallActivityOnCreate(Activity, null);
            Device.CallActivityOnStart(Activity);
            Device.CallActivityOnResume(Activity);
            Step(0.5f);
        }

        public static string NewDataFolder() => Directory.CreateTempSubdirectory("myfarm").FullName;

        /// <summary>Read under the writer's lock, as sounds print from other threads.</summary>
        public string Log
        {
            get
            {
                lock (_out)
                    return _log.ToString();
            }
        }

        public GamePage Page => (GamePage)Xamarin.Forms.Application.Current.MainPage;

        public CCGameView View => ((CocosSharpView)Page.Content).GameView;

        public string Scene => View.Director.RunningScene?.Name;

        public string Screen => View.Screen();

        /// <summary>Advances the game view's clock, a thirtieth of a second a tick.</summary>
        public void Step(float seconds)
        {
            for (var t = 0f; t < seconds; t += 1 / 30f)
                View.Step(1 / 30f);
        }

        public void Tap(float x, float y)
        {
            View.TouchBegan(x, y);
            View.TouchEnded(x, y);
            Step(0.1f);
        }

        public void Swipe(float x1, float y1, float x2, float y2)
        {
            View.TouchBegan(x1, y1);
            for (var i = 1; i <= 5; i++)
                View.TouchMoved(x1 + (x2 - x1) * i / 5, y1 + (y2 - y1) * i / 5);
            View.TouchEnded(x2, y2);
            Step(0.1f);
        }

        /// <summary>Where the screen shows the first node whose line holds the text.</summary>
        public CCPoint Find(string text)
        {
            var line = Screen.Split('\n').FirstOrDefault(l => l.Contains(text));
            Assert.True(line != null, text + " is not on the screen:\n" + Screen);
            var m = Regex.Match(line, @" at \((-?\d+),(-?\d+)\)");
            return new CCPoint(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
        }

        public void Tap(string text, int times = 1)
        {
            var point = Find(text);
            for (var i = 0; i < times; i++)
                Tap(point.X, point.Y);
        }

        /// <summary>The game layer's children of the given kind.</summary>
        public List<T> OnLayer<T>() => View.Director.RunningScene.Children[0].Children.OfType<T>().ToList();

        /// <summary>Taps the centre of the node's box, a little higher by dy.</summary>
        public void Tap(CCNode node, int times = 1, float dy = 0)
        {
            for (var i = 0; i < times; i++)
                Tap(node.BoundingBoxTransformedToWorld.MidX, node.BoundingBoxTransformedToWorld.MidY + dy);
        }

        /// <summary>Waits for what runs in real time (the game's sounds and Task.Delay), stepping the view meanwhile.</summary>
        public void Until(Func<bool> done)
        {
            for (var i = 0; i < 300 && !done(); i++)
            {
                Thread.Sleep(30);
                Step(0.01f);
            }
        }

        public void Back()
        {
            Activity.OnBackPressed();
            Step(0.1f);
        }

        public void Home()
        {
            Device.CallActivityOnPause(Activity);
            Device.CallActivityOnStop(Activity);
        }

        public void Return()
        {
            Device.CallActivityOnRestart(Activity);
            Device.CallActivityOnStart(Activity);
            Device.CallActivityOnResume(Activity);
        }

        /// <summary>Starts the game from the menu's play button.</summary>
        public Phone Play()
        {
            Tap("buttonPlayBig2.png");
            Step(0.5f);
            Assert.Equal("Game", Scene);
            return this;
        }
    }
}
