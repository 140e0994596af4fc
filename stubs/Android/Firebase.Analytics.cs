// Stand-in for Firebase Analytics: prints each logged event with its parameters.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        static readonly FirebaseAnalytics _instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => _instance;

        public void LogEvent(string name, Bundle parameters) => Android.StandIn.Print("[analytics] event " + name + " " + parameters);
    }
}
