/*
 * Shows full-screen ads with one InterstitialAd kept for this object's life. Preload builds that
 * ad and its listener on the first call, then requests an ad whenever none is loaded. TryShow
 * shows an ad only if one is loaded, so nothing appears until a Preload has finished loading. The
 * nested listener passes the ad's open and close callbacks to the shared EventAggregator, and
 * every close starts the next Preload.
 */
using Android.App;
using Android.Gms.Ads;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.Droid.Ads
{
    /// <summary>
    /// The full-screen ad. Opening and closing it are published so the game pauses and resumes,
    /// and the next ad is loaded once it closes.
    /// </summary>
    public class AdmobInterstitial
    {
        // Google's published sample interstitial unit.
        private const string AdUnitId = "ca-app-pub-3940256099942544/1033173712";

        private InterstitialAd _interstitialAd;

        public void Preload()
        {
            if (_interstitialAd == null)
            {
                _interstitialAd = new InterstitialAd(Application.Context) { AdUnitId = AdUnitId };
                _interstitialAd.AdListener = new InterstitialListener(this);
            }
            // Calling Preload while an ad is already loaded keeps that ad and does not request
            // another.
            if (!_interstitialAd.IsLoaded)
            {
                _interstitialAd.LoadAd(new AdRequest.Builder().Build());
            }
        }

        public void TryShow()
        {
            if (_interstitialAd != null && _interstitialAd.IsLoaded)
            {
                _interstitialAd.Show();
            }
        }

        private class InterstitialListener : AdListener
        {
            private readonly AdmobInterstitial _owner;

            public InterstitialListener(AdmobInterstitial owner)
            {
                _owner = owner;
            }

            public override void OnAdOpened()
            {
                EventAggregator.Instance.PublishEvent(new FullScreenAdOpened());
            }

            public override void OnAdClosed()
            {
                EventAggregator.Instance.PublishEvent(new FullScreenAdClosed());
                _owner.Preload();
            }
        }
    }
}
