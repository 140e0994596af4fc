// Stand-in for Google Mobile Ads (Android.Gms.Ads): ads load at once with a blank ad; a shown
// interstitial calls its listener opened, then closed.
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static void Initialize(Context context) => StandIn.Print("[ads] mobile ads initialized");
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdListener
    {
        public virtual void OnAdOpened() { }
        public virtual void OnAdClosed() { }
    }

    public class AdView : View
    {
        public AdView(Context context) : base(context, "banner") { }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest request) => StandIn.Print("[ads] banner loaded (blank ad)");
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = true;
            StandIn.Print("[ads] interstitial loaded (blank ad)");
        }

        /// <summary>
        /// Both listener calls run inside Show here, so a listener that reloads on close does so
        /// before Show returns; Android calls OnAdClosed only when the user dismisses the ad.
        /// </summary>
        public void Show()
        {
            if (!IsLoaded)
                return;
            IsLoaded = false;
            StandIn.Print("[ads] interstitial opened");
            AdListener?.OnAdOpened();
            StandIn.Print("[ads] interstitial closed");
            AdListener?.OnAdClosed();
        }
    }
}
