// Stand-in for Mono.Android's Android.App: Application, Activity, Dialog, Result, ActivityAttribute,
// and Instrumentation (through which the device program and tests drive the activity lifecycle).
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Application : Context
    {
        static readonly Application _context = new Application();

        public static Context Context => _context;

        /// <summary>The app's assembly (the one holding its Resource class), taken from the first activity.</summary>
        internal static Assembly AppAssembly;
    }

    public enum Result
    {
        Canceled = 0,
        Ok = -1
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Activity : Context
    {
        public Activity()
        {
            Application.AppAssembly = Application.AppAssembly ?? GetType().Assembly;
            Window = new Window("activity");
        }

        public Window Window { get; }
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        public List<View> ContentViews { get; } = new List<View>();
        public bool LockTask { get; private set; }
        public bool IsFinishing { get; private set; }

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();

        /// <summary>Runs at once on the UI thread (or without one), otherwise queues it there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (StandIn.IsUiThread)
                action();
            else
                StandIn.Post(action);
        }

        /// <summary>
        /// The view is only added to ContentViews and layoutParams is ignored here, while on
        /// Android the view is added to the activity's window with those layout parameters.
        /// </summary>
        public void AddContentView(View view, ViewGroup.LayoutParams layoutParams) => ContentViews.Add(view);

        public void StartLockTask()
        {
            LockTask = true;
            StandIn.Print("[android] lock task on");
        }

        public void StopLockTask()
        {
            LockTask = false;
            StandIn.Print("[android] lock task off");
        }

        public void Finish()
        {
            // This stub only sets IsFinishing, whereas on Android finishing also runs the
            // activity's OnPause, OnStop and OnDestroy; this stub never calls them.
            IsFinishing = true;
            StandIn.Print("[android] activity finishes");
        }

        public void FinishAndRemoveTask()
        {
            IsFinishing = true;
            StandIn.Print("[android] activity finishes and its task is removed");
        }

        public void FinishAffinity()
        {
            IsFinishing = true;
            StandIn.Print("[android] activity finishes with its affinity");
        }

        sealed class WindowManagerImpl : IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    /// <summary>Calls the activity's lifecycle methods, as Android's Instrumentation does.</summary>
    public class Instrumentation
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.OnCreate(icicle);
        public void CallActivityOnStart(Activity activity) => activity.OnStart();
        public void CallActivityOnRestart(Activity activity) => activity.OnRestart();
        public void CallActivityOnResume(Activity activity) => activity.OnResume();
        public void CallActivityOnPause(Activity activity) => activity.OnPause();
        public void CallActivityOnStop(Activity activity) => activity.OnStop();
    }

    public class Dialog
    {
        /// <summary>
        /// Both arguments are ignored here, while Android's Dialog uses the context and applies the
        /// given theme.
        /// </summary>
        public Dialog(Context context, int themeResId)
        {
            Window = new Window("dialog");
        }

        public Window Window { get; }
        public bool IsShowing { get; private set; }

        public void Show()
        {
            IsShowing = true;
            var background = Window.BackgroundResource == 0 ? "" : " (" + Context.ResourceName("Drawable", Window.BackgroundResource) + ")";
            StandIn.Print("[android] dialog shown" + background);
        }

        public void Dismiss()
        {
            IsShowing = false;
            StandIn.Print("[android] dialog dismissed");
        }
    }
}
