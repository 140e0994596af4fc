using Android.App;
using Android.Gms.Ads;
using Android.Views;
using Android.Widget;

namespace Elvelin.MyFarm.Droid.Ads
{
    /// <summary>
    /// The banner at the bottom of the screen. It is created hidden; the activity shows it with the
    /// menu and hides it when the menu is left or premium is bought.
    /// </summary>
    public class AdmobBanner
    {
        // Google's published sample banner unit.
        private const string AdUnitId = "ca-app-pub-3940256099942544/6300978111";

        private readonly Activity _activity;

        public AdmobBanner(Activity activity)
        {
            _activity = activity;
        }

        public AdView Ad { get; private set; }

        /// <summary>
        /// Returns the layout holding the loading banner, or null when premium is owned.
        /// </summary>
        public LinearLayout Create()
        {
            if (GlobalSettings.PremiumVersion)
            {
                return null;
            }
            Ad = new AdView(_activity) { AdSize = AdSize.SmartBanner, AdUnitId = AdUnitId, Visibility = ViewStates.Gone };
            Ad.LoadAd(new AdRequest.Builder().Build());

            var layout = new LinearLayout(_activity);
            layout.SetGravity(GravityFlags.Bottom | GravityFlags.CenterHorizontal);
            layout.AddView(Ad);
            return layout;
        }

        public void Show()
        {
            if (Ad != null && !GlobalSettings.PremiumVersion)
            {
                Ad.Visibility = ViewStates.Visible;
            }
        }

        public void Hide()
        {
            if (Ad != null)
            {
                Ad.Visibility = ViewStates.Gone;
            }
        }
    }
}
