/*
 * Hosts the farm game on Android. The constructor builds the service objects and subscribes the
 * activity to the event aggregator. OnCreate shows a splash dialog, starts analytics, reads the
 * screen size, prepares preferences, Xamarin.Forms, billing, immersive UI and the banner, and then
 * loads App. The game talks back by publishing events, and each OnEventHandler overload turns one
 * event into analytics, ad display, billing, lock task mode or opening an outside page. OnStop
 * starts a 30-second exit countdown that OnStart cancels, and OnDestroy kills the process. Most
 * steps sit in try/catch blocks that only report to analytics, so one failing step lets the rest
 * continue.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using Android.Gms.Ads;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Elvelin.MyFarm.Droid.Ads;
using Elvelin.MyFarm.Droid.Analyticts;
using Elvelin.MyFarm.Droid.InAppBilling;
using Elvelin.MyFarm.Droid.Settings;
using Android.Graphics;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using EventAggregatorPortable;
using GlobalEvents = EventAggregatorPortable.GlobalEvents;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Firebase.Analytics;
using SharedPreferences = Elvelin.MyFarm.Droid.Settings.SharedPreferences;
using Debug = System.Diagnostics.Debug;
using CocosSharp;
using CocosSharp.Forms;

namespace Elvelin.MyFarm.Droid
{
    /// <summary>
    /// Landscape only. Because ScreenSize and Orientation are listed as handled changes, Android
    /// does not recreate the activity for them, so OnCreate, with its splash and billing
    /// connection, does not rerun on rotation or resize.
    /// </summary>
    [Activity(Label = "@string/app_name", Theme = "@style/Theme.Main", MainLauncher = true, Icon = "@drawable/icon", ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation)]
    
    public class MainActivity : FormsApplicationActivity,
        ISubscriber<ExitRequest>,
        ISubscriber<WalkingAnimalChanged>,
        ISubscriber<LockToggled>,
        ISubscriber<ShowFullScreenAd>,
        ISubscriber<FullScreenAdClosed>,
        ISubscriber<DayTimeChanged>,
        ISubscriber<GlobalEvents.StatisticsGenerated>,
        ISubscriber<BuyPremiumRequest>,
        ISubscriber<ShowRateApp>,
        ISubscriber<FullScreenReq>,
        ISubscriber<MenuLoaded>,
        ISubscriber<MenuHidden>,
        ISubscriber<OpenFbRequest>,
        ISubscriber<BoxRemoveReq>,
        ISubscriber<ShowDeveloperPage>,
        ISubscriber<GlobalEvents.ReportEvent>
    {


        /// <summary>
        /// Used twice here: to subscribe this activity in the constructor and to publish
        /// StopRequest in OnStop.
        /// </summary>
        private EventAggregator _eventAggregator;
        private GoogleAnalyticts _gaService;
        private SharedPreferences _sharedPreferences;
        /// <summary>
        /// Application context, not the activity. It is passed to MobileAds, analytics and
        /// preferences.
        /// </summary>
        private Context _mContext;
        private AdmobInterstitial _admobInterstital;
        private AdmobBanner _admobBanner;
        private InAppBillingService _inAppBilling;

        /// <summary>
        /// Splash dialog created in ShowDialogSplash and dismissed by the MenuLoaded handler.
        /// </summary>
        private Android.App.Dialog _dialog;

        private App _app;
        /// <summary>
        /// The three fields below belong to the exit countdown started in OnStop. _cts is replaced
        /// on every stop, and OnStart cancels only the latest one.
        /// </summary>
        private Task _stopTask;
        private CancellationToken _token;
        private CancellationTokenSource _cts;
        private FirebaseAnalytics _firebaseAnalytics;


        /// <summary>
        /// Subscription happens here, before OnCreate, so handlers can be called before OnCreate
        /// has assigned _inAppBilling, _dialog and _app.
        /// </summary>
        public MainActivity()
        {
            _eventAggregator = EventAggregator.NewInstance;
            _eventAggregator.SubscribeEvent(this);
            _gaService = GoogleAnalyticts.Instance;
            _mContext = Android.App.Application.Context;
            _admobInterstital = new AdmobInterstitial();
            // The banner receives the activity itself, while the interstitial is built without it.
            _admobBanner = new AdmobBanner(this);
            _sharedPreferences = new SharedPreferences(_mContext);
        }

        

        #region Events handlers

        /// <summary>
        /// On Lollipop and later, leaves lock task mode before exiting, then stores the play time
        /// so it is saved before the process ends.
        /// </summary>
        public void OnEventHandler(ExitRequest e)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                StopLockTask();
            }
            _sharedPreferences.SavePlayTime();
            Exit();
        }

        #endregion

        protected override void OnStart()
        {
            // Cancels the countdown from the last OnStop. Before the first stop _cts is still
            // null, so the null-conditional call does nothing.
            _cts?.Cancel();
            // Preloads the interstitial on each start so it is ready when a ShowFullScreenAd event
            // arrives.
            _admobInterstital.Preload();
            base.OnStart();
        }

        protected override void OnStop()
        {
            // Tells subscribers the activity is leaving the foreground before the countdown
            // begins.
            _eventAggregator.PublishEvent(new StopRequest());
            base.OnStop();
            _cts = new CancellationTokenSource();
            _token = _cts.Token;
            // The local copy pins this stop's token. A later OnStop that replaces _token and _cts
            // does not change what this loop checks, and the next OnStart cancels the newest
            // source.
            var token = _token;
            // Exit countdown: 30 one-second waits, with this stop's token checked after each.
            // Coming back within, say, 12 s cancels it; staying away 30 s ends the process. The
            // token passed to Task.Run only stops a run that has not started yet.
            _stopTask = Task.Run(async () =>
            {
                for (var i = 0; i < 30; i++)
                {
                    await Task.Delay(1000);
                    if (token.IsCancellationRequested)
                        return;
                }
                // Runs on a thread-pool thread, not the UI thread.
                Exit();
            }, _token);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // After the base call, kills this process, so no static state survives into the next
            // launch.
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        protected override void OnResume()
        {
            base.OnResume();
            try
            {
                // Reapplies the immersive flags on every resume, so returning from another app or
                // an ad restores fullscreen.
                SetUiOptions();
            }
            catch (Exception e)
            {
                _gaService.TrackException("Set UI Options: " + e.Message + "; " + e.InnerException?.Message + ";");
            }
        }

        /// <summary>
        /// On Lollipop and later, both FinishAndRemoveTask and FinishAffinity run, since the checks
        /// are not exclusive. JavaSystem.Exit(0) then runs on every API level.
        /// </summary>
        void Exit()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                FinishAndRemoveTask();
            }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.JellyBean)
            {
                FinishAffinity();
            }
            Java.Lang.JavaSystem.Exit(0);
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Ads are initialized before the banner is created further down and before the
            // interstitial preloads in OnStart.
            MobileAds.Initialize(_mContext);
            // If the google_app_id resource equals this literal, startup stops here with an
            // exception, before any other step runs.
            if (GetString(Resource.String.google_app_id) == "YOUR-APP-ID")
            {
                throw new Exception("Invalid google-services.json file.  Make sure you've downloaded your own config file and added it to your app project with the 'GoogleServicesJson' build action.");
            }

            try
            {
                // Shown early so it covers the screen while Forms and App load. It stays up until
                // two seconds after MenuLoaded.
                ShowDialogSplash();
            }
            catch (Exception e)
            {
                _gaService.TrackException("Show dialog Splash: " + e.Message + "; " + e.InnerException?.Message + ";");
            }

            _gaService.Initialize(_mContext);
            _gaService.TrackPage("Day", this);

            // Hooks are installed after analytics is initialized, because every hook reports
            // through _gaService.
            TrackUnhandledExceptions();



            try
            {
                // The catch text below reuses the preferences label, so a report with that label
                // can come from either SetScreenSize or SetActivityOnAppStart.
                SetScreenSize();
            }
            catch (Exception e)
            {
                _gaService.TrackException("Shared preferences init: " + e.Message + "; " + e.InnerException?.Message + ";");
            }

            try
            {
                _sharedPreferences.SetActivityOnAppStart();
            }
            catch (Exception e)
            {
                _gaService.TrackException("Shared preferences init: " + e.Message + "; " + e.InnerException?.Message + ";");
            }

            // Must run before App is constructed and before Device.OpenUri is used in the Facebook
            // handler.
            Xamarin.Forms.Forms.Init(this, bundle);


            try
            {
                // Built with the activity. Purchase results return through OnActivityResult, which
                // forwards them to HandleBilling.
                _inAppBilling = new InAppBillingService(this);
                _inAppBilling.Connect();
            }
            catch (Exception e)
            {
                _gaService.TrackException("In. app. billing: " + e.Message + "; " + e.InnerException?.Message + ";");
            }

            try
            {
                SetUiOptions();
            }
            catch (Exception e)
            {
                _gaService.TrackException("Set UI Options: " + e.Message + "; " + e.InnerException?.Message + ";");
            }

            try
            {
                // Create may return null, and then no view is added. The layout params use -1,
                // which is MatchParent, for both width and height.
                var layout = _admobBanner.Create();
                if (layout != null)
                {
                    LinearLayout.LayoutParams wrapContentLayout = new LinearLayout.LayoutParams(-1, -1);
                    AddContentView(layout, wrapContentLayout);
                }

            }
            catch (Exception e)
            {
                _gaService.TrackException("AdmobBanner Creation: " + e.Message + "; " + e.InnerException?.Message + ";");
            }

            try
            {
                // App is built only after Forms.Init above. If construction fails, it is reported
                // and the activity stays without Forms content.
                _app = new App();
                LoadApplication(_app);
            }
            catch (Exception e)
            {
                _gaService.TrackException("App: " + e.Message + "; " + e.InnerException?.Message + ";");
            }
            
        }

        /// <summary>
        /// Registers three process-wide hooks. Only the Android one sets Handled, which marks the
        /// exception as handled and stops it from ending the app. The other two only report the
        /// message, inner message and stack trace.
        /// </summary>
        void TrackUnhandledExceptions()
        {

            AndroidEnvironment.UnhandledExceptionRaiser +=
                (sender, args) =>
                {
                    var e = args.Exception;
                    _gaService.TrackException("Unhandled: " + e.Message + "; " + e.InnerException?.Message + "; " + e.StackTrace + ";");
                    args.Handled = true;
                };

            AppDomain.CurrentDomain.UnhandledException +=
                (sender, args) =>
                {
                    var e = args.ExceptionObject as Exception;
                    _gaService.TrackException("Unhandled: " + e.Message + "; " + e.InnerException?.Message + "; " + e.StackTrace + ";");
                };

            TaskScheduler.UnobservedTaskException +=
                (sender, args) =>
                {
                    var e = args.Exception;
                    _gaService.TrackException("Unhandled: " + e.Message + "; " + e.InnerException?.Message + "; " + e.StackTrace + ";");
                };
        }

        /// <summary>
        /// GetRealSize includes the system bar areas. The larger side always becomes Width, so a
        /// reading of 1080x1920 is stored as Width 1920 and Height 1080, matching the landscape
        /// lock.
        /// </summary>
        private void SetScreenSize()
        {
            // The 1,1 values are only initial values that GetRealSize overwrites.
            var size = new Android.Graphics.Point(1, 1);
            WindowManager.DefaultDisplay.GetRealSize(size);
            if (size.X > size.Y)
            {
                GamePage.Width = size.X;
                GamePage.Height = size.Y;
            }
            else
            {
                GamePage.Width = size.Y;
                GamePage.Height = size.X;
            }
            
        }

        /// <summary>
        /// ORs the flags into the current visibility, so bits already set are kept. The result
        /// hides the status and navigation bars, lays content out behind them and keeps sticky
        /// immersive mode, so bars shown by a swipe hide again.
        /// </summary>
        public void SetUiOptions()
        {
            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            var view = Window.DecorView;
            var uiOptions = (int)view.SystemUiVisibility;

            uiOptions |= (int)SystemUiFlags.LowProfile;
            uiOptions |= (int)SystemUiFlags.Fullscreen;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.LayoutHideNavigation;
            uiOptions |= (int)SystemUiFlags.LayoutFullscreen;
            uiOptions |= (int)SystemUiFlags.ImmersiveSticky;

            view.SystemUiVisibility = (StatusBarVisibility)uiOptions;
        }

        public void OpenRateApp()
        {
            try
            {
                // The market URI is built from this app's package name. NoHistory with NewTask and
                // MultipleTask keeps the store out of this activity's back stack.
                Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + ApplicationContext.PackageName);
                Intent i = new Intent(Intent.ActionView, uri);
                i.AddFlags(ActivityFlags.NoHistory | ActivityFlags.NewDocument | ActivityFlags.NewTask | ActivityFlags.MultipleTask);

                _gaService.TrackEvent(GlobalEvents.GACategories.Event, "Open_Rate");
                ApplicationContext.StartActivity(i);
            }
            catch (Exception e)
            {
                _gaService.TrackException("Rate app: " + e.Message + "; " + e.InnerException?.Message + ";");
            }
        }

        public void OpenDeveloperPage()
        {
            try
            {
                // Opens the developer's store page as a web URL, tracked as Developer_Page, with
                // the same intent flags as OpenRateApp.
                Android.Net.Uri uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/developer?id=Example+Maker");
                Intent i = new Intent(Intent.ActionView, uri);
                i.AddFlags(ActivityFlags.NoHistory | ActivityFlags.NewDocument | ActivityFlags.NewTask | ActivityFlags.MultipleTask);

                _gaService.TrackEvent(GlobalEvents.GACategories.Event, "Developer_Page");
                ApplicationContext.StartActivity(i);
            }
            catch (Exception e)
            {
                _gaService.TrackException("Developer page: " + e.Message + "; " + e.InnerException?.Message + ";");
            }
        }

        public void ShowDialogSplash()
        {
            // The style gives a fullscreen dialog that hides the game until MenuLoaded.
            _dialog = new Android.App.Dialog(this, Resource.Style.DialogFullscreen);
            _dialog.Window.AddFlags(WindowManagerFlags.Fullscreen);
            _dialog.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
            // The drawable id is looked up by field name with reflection. If the field does not
            // exist, GetField returns null, the next call throws, and the catch in OnCreate
            // reports it.
            var id = (int)typeof(Resource.Drawable).GetField("splashscreen_v2b").GetValue(null);
            _dialog.Window.SetBackgroundDrawableResource(id);

            var view = _dialog.Window.DecorView;
            var uiOptions = (int)view.SystemUiVisibility;

            // Uses fewer flags than SetUiOptions: the layout flags are not set on the dialog's
            // view.
            uiOptions |= (int)SystemUiFlags.LowProfile;
            uiOptions |= (int)SystemUiFlags.Fullscreen;
            uiOptions |= (int)SystemUiFlags.HideNavigation;
            uiOptions |= (int)SystemUiFlags.ImmersiveSticky;

            view.SystemUiVisibility = (StatusBarVisibility)uiOptions;
            _dialog.Show();
        }

        public void OnEventHandler(WalkingAnimalChanged e)
        {
            // Sends how long the previous animal was shown, as a timing.
            _gaService.TrackTiming(e.PrevAnimal, e.Time);
        }

        /// <summary>
        /// Below Lollipop this does nothing. True starts lock task mode and tracks Lock, while
        /// false only stops it.
        /// </summary>
        public void OnEventHandler(LockToggled e)
        {
            try
            {
                if (Build.VERSION.SdkInt < BuildVersionCodes.Lollipop)
                {
                    return;
                }
                if (e.Value)
                {
                    StartLockTask();
                    _gaService.TrackEvent(GlobalEvents.GACategories.Event, "Lock");
                }
                else
                {
                    StopLockTask();
                }
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Lock toggled: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        public void OnEventHandler(ShowFullScreenAd e)
        {
            try
            {
                // The request is tracked for every ad type, but only Interstitial leads to a show
                // attempt.
                _gaService.TrackEvent(GlobalEvents.GACategories.Event, "AdReq", null, e.Source);

                // The surrounding try covers only the tracking and the posting. The lambda runs
                // later on the UI thread, outside that try.
                RunOnUiThread(() =>
                {
                    if (e.Type == AdType.Interstitial)
                    {
                        _admobInterstital.TryShow();
                    }
                });
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Show full screen ad: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        public void OnEventHandler(FullScreenAdClosed e)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    // An interstitial can change the system UI, so immersive mode is reapplied
                    // once the ad closes.
                    SetUiOptions();
                });
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Close full screen ad: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }
        
        public void OnEventHandler(DayTimeChanged e)
        {
            try
            {
                // Sends a timing for the phase that just ended, then a page view named after the
                // current phase.
                _gaService.TrackTiming(e.Prev, e.Time);
                _gaService.TrackPage(e.Current, this);
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Track day/night time: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        public void OnEventHandler(GlobalEvents.StatisticsGenerated e)
        {
            try
            {
                // ClickCounter is sent as the event value and Name as the label.
                _gaService.TrackEvent(GlobalEvents.GACategories.Statistics, "Statistics_Generated", e.Statistics.ClickCounter, e.Statistics.Name);
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Click counter error: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        /// <summary>
        /// Four independent checks, each matching one enum value. A type matching none of them does
        /// nothing beyond being posted to the UI thread.
        /// </summary>
        public void OnEventHandler(BuyPremiumRequest e)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    if (e.Type == BuyPremiumEnum.PremiumShow)
                    {
                        _gaService.TrackEvent(GlobalEvents.GACategories.Event, "BuyPremiumShow");
                    }
                    if (e.Type == BuyPremiumEnum.PremiumBuyRequest)
                    {
                        _gaService.TrackEvent(GlobalEvents.GACategories.Event, "BuyPremiumClicked");
                        _inAppBilling.BuyProduct();
                    }
                    if (e.Type == BuyPremiumEnum.PremiumRestore)
                    {
                        _gaService.TrackEvent(GlobalEvents.GACategories.Event, "BuyPremiumRestore");
                        _inAppBilling.Restore();
                    }

                    // PremiumBought only hides the banner here. Nothing in this method records
                    // ownership.
                    if (e.Type == BuyPremiumEnum.PremiumBought)
                    {
                        try
                        {
                            HideAdBanner();
                        }
                        catch (Exception ex)
                        {
                            _gaService.TrackException("Ad hide: " + ex.Message + "; " + ex.InnerException?.Message + ";");
                        }
                    }
                });
            }
            catch (Exception exc)
            {                
                _gaService.TrackException("But premium error " + e.Type.ToString() + ": " + exc.Message + "; " + exc.InnerException?.Message + "; " + exc.StackTrace + ";");
            }
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Every activity result is passed to billing without filtering on requestCode.
            _inAppBilling.HandleBilling(requestCode, resultCode, data);
        }

        public void OnEventHandler(ShowRateApp e)
        {
            OpenRateApp();
        }

        public void OnEventHandler(FullScreenReq e)
        {
            try
            {
                RunOnUiThread(() =>
                {
                    SetUiOptions();
                });
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Set UI Options: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        /// <summary>
        /// Waits two seconds after the menu loads before dismissing the splash, then shows the
        /// banner if one was created. The banner Show is posted right after the dismiss, so it runs
        /// after it on the UI thread.
        /// </summary>
        public async void OnEventHandler(MenuLoaded e)
        {
            try
            {
                await Task.Delay(2000);
                RunOnUiThread(() =>
                {
                    // IsShowing guards against a second dismiss when MenuLoaded arrives more than
                    // once.
                    if (_dialog.IsShowing)
                    {
                        _dialog.Dismiss();
                    }
                });
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Dialog hide: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }

            try
            {
                // Ad is null when the banner did not produce an ad view, and then nothing is
                // shown.
                if (_admobBanner != null && _admobBanner.Ad != null)
                {
                    RunOnUiThread(() =>
                    {
                        _admobBanner.Show();
                    });
                }                
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Ad show: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        public async void OnEventHandler(MenuHidden e)
        {
            try
            {
                // Also used by PremiumBought. The menu hiding removes the banner, and MenuLoaded
                // brings it back.
                HideAdBanner();
            }
            catch (Exception ex)
            {
                _gaService.TrackException("Ad hide: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        void HideAdBanner()
        {
            // The null checks run on the calling thread, and only Hide itself is posted to the UI
            // thread.
            if (_admobBanner != null && _admobBanner.Ad != null)
            {
                RunOnUiThread(() =>
                {
                    _admobBanner.Hide();
                });
            }
        }

        public void OnEventHandler(OpenFbRequest e)
        {
            _gaService.TrackEvent(GlobalEvents.GACategories.Event, "Open_Fb");
            // Device.OpenUri is a Forms API and depends on Forms.Init from OnCreate.
            Device.OpenUri(new Uri("https://www.facebook.com/examplemaker/"));
        }

        public void OnEventHandler(BoxRemoveReq e)
        {
            try
            {
                _gaService.TrackEvent(GlobalEvents.GACategories.Statistics, "Box_Removed", null, e.Name);
            }
            catch (Exception ex)
            {
                _gaService.TrackException("BoxRemoved event: " + ex.Message + "; " + ex.InnerException?.Message + ";");
            }
        }

        public void OnEventHandler(ShowDeveloperPage e)
        {
            OpenDeveloperPage();
        }

        public void OnEventHandler(GlobalEvents.ReportEvent e)
        {
            // Passes the category, action and value through unchanged, with no label.
            _gaService.TrackEvent(e.Category, e.Action, e.Value);
        }

        #region Private methods

        /// <summary>
        /// Copies a stream into a byte array in chunks of up to 16 KB until Read returns 0. For
        /// example, a 40 KB stream needs at least three reads and then a final one returning 0. An
        /// empty stream gives an empty array. The input stream is neither disposed nor rewound.
        /// </summary>
        private byte[] ConvertByteArray(Stream input)
        {
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        #endregion
    }
}
