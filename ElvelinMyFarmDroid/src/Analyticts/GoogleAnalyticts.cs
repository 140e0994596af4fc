/*
 * Each report is a Bundle of parameters logged as one Firebase event through the shared Instance.
 * Pages become screen_view events, timings become timing events and exceptions become
 * app_exception events, while TrackEvent uses the action itself as the event name. Every call goes
 * through Firebase, which uses the context given to Initialize or, if Initialize has not run yet,
 * the application context.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Firebase.Analytics;
using GlobalEvents = EventAggregatorPortable.GlobalEvents;

namespace Elvelin.MyFarm.Droid.Analyticts
{
    /// <summary>
    /// Reports pages, events, timings and exceptions to Firebase Analytics.
    /// </summary>
    public class GoogleAnalyticts
    {
        private FirebaseAnalytics _firebaseAnalytics;

        public static GoogleAnalyticts Instance { get; } = new GoogleAnalyticts();

        // An exception can be reported before Initialize, so the application context is used then.
        private FirebaseAnalytics Firebase => _firebaseAnalytics ?? (_firebaseAnalytics = FirebaseAnalytics.GetInstance(Application.Context));

        public void Initialize(Context context)
        {
            // This replaces any instance already made from the application context, so later
            // reports use this context.
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        }

        public void TrackPage(string name, Activity activity)
        {
            var bundle = new Bundle();
            bundle.PutString("screen_name", name);
            bundle.PutString("screen_class", activity.GetType().Name);
            Firebase.LogEvent("screen_view", bundle);
        }

        public void TrackEvent(GlobalEvents.GACategories category, string action, long? value = null, string label = null)
        {
            var bundle = new Bundle();
            bundle.PutString("category", category.ToString());
            // Label and value are added only when given, so TrackEvent(Statistics, "tap", 3) logs
            // the event "tap" with category=Statistics and value=3 and no label.
            if (label != null)
            {
                bundle.PutString("label", label);
            }
            if (value != null)
            {
                bundle.PutLong("value", value.Value);
            }
            Firebase.LogEvent(action, bundle);
        }

        public void TrackTiming(string name, long time)
        {
            var bundle = new Bundle();
            bundle.PutString("name", name);
            bundle.PutLong("value", time);
            Firebase.LogEvent("timing", bundle);
        }

        public void TrackException(string message)
        {
            var bundle = new Bundle();
            bundle.PutString("message", message);
            Firebase.LogEvent("app_exception", bundle);
        }
    }
}
