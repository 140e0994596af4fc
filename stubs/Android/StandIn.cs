// Stand-in only (no Android counterpart): the settings and hooks of the Android stand-in that the
// device program and tests use, and the app's single UI thread (Android's main looper).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using Android.Runtime;
using CocosSharp;

namespace Android
{
    public static class StandIn
    {
        /// <summary>The app's data folder (shared preferences live under it).</summary>
        public static string DataFolder { get; set; } = "data";

        public static int ScreenWidth { get; set; } = 1280;
        public static int ScreenHeight { get; set; } = 720;

        /// <summary>When set (tests), JavaSystem.Exit and Process.KillProcess call it instead of ending the program.</summary>
        public static Action<int> ExitHook { get; set; }

        static BlockingCollection<Action> _queue;
        static Thread _uiThread;

        public static void Print(string line) => Console.WriteLine(line);

        /// <summary>Path of a file copied beside the program (resources, manifest).</summary>
        internal static string AppFile(string relativePath) => Path.Combine(AppContext.BaseDirectory, relativePath);

        internal static void Exit(int code)
        {
            Print("[android] process exits (" + code + ")");
            if (ExitHook != null)
                ExitHook(code);
            else
                Environment.Exit(code);
        }

        /// <summary>Starts the UI thread; from then on lifecycle calls, RunOnUiThread, BeginInvokeOnMainThread
        /// and the game view's ticks run on it.</summary>
        public static void StartUiThread()
        {
            _queue = new BlockingCollection<Action>();
            _uiThread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new UiContext());
                foreach (var work in _queue.GetConsumingEnumerable())
                {
                    try
                    {
                        work();
                    }
                    catch (Exception e)
                    {
                        // As on Android: an exception on the main thread crashes the app unless a handler marks it handled.
                        if (!AndroidEnvironment.Raise(e))
                        {
                            Print("[android] app crashed: " + e);
                            Exit(1);
                        }
                    }
                }
            }) { IsBackground = true, Name = "UI thread" };
            _uiThread.Start();
            CCGameView.Dispatcher = Run;
        }

        public static bool IsUiThread => _uiThread == null || Thread.CurrentThread == _uiThread;

        /// <summary>Queues work on the UI thread; without a UI thread (tests) it runs at once.</summary>
        public static void Post(Action work)
        {
            if (_uiThread == null)
                work();
            else
                _queue.Add(work);
        }

        /// <summary>Runs work on the UI thread and waits until it has run.</summary>
        public static void Run(Action work)
        {
            if (IsUiThread)
            {
                work();
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                _queue.Add(() =>
                {
                    try { work(); }
                    finally { done.Set(); }
                });
                done.Wait();
            }
        }

        sealed class UiContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => StandIn.Post(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => Run(() => d(state));
            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
