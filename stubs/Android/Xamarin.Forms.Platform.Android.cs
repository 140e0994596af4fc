// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init and FormsApplicationActivity, over the real
// Xamarin.Forms; the page is "rendered" by handing the CocosSharpView its game view.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using CocosSharp.Forms;
using Xamarin.Forms.Internals;
using XApplication = Xamarin.Forms.Application;

namespace Xamarin.Forms
{
    public static class Forms
    {
        /// <summary>
        /// Both arguments are ignored here, and the system resources are an empty dictionary.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new StandInPlatformServices();
            DependencyService.Register<ISystemResourcesProvider, StandInSystemResources>();
        }

        sealed class StandInSystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        sealed class StandInPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !StandIn.IsUiThread;
            /// <summary>
            /// Always light here, whatever theme the device uses.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => StandIn.Post(action);

            /// <summary>
            /// Throws here, whereas Xamarin.Forms on Android calls back on a repeating timer until
            /// the callback returns false, so Device.StartTimer cannot run under this stub.
            /// </summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

            /// <summary>
            /// Only prints the address; nothing is opened in another app.
            /// </summary>
            public void OpenUriAction(Uri uri) => StandIn.Print("[android] open " + uri);

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Micro ? 10 : size == NamedSize.Small ? 14 : size == NamedSize.Large ? 22 : 18;

            public Color GetNamedColor(string name) => Color.Default;
            public void QuitApplication() => StandIn.Print("[android] quit application");
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
            /// <summary>
            /// Throws, so Xamarin.Forms animations, which are driven by a ticker, fail under this
            /// stub.
            /// </summary>
            public Ticker CreateTicker() => throw new NotSupportedException();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        XApplication _application;
        bool _started;
        bool _stopped;

        protected void LoadApplication(XApplication application)
        {
            XApplication.Current = application;
            _application = application;
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            if (_application == null)
                return;
            if (!_started)
            {
                _started = true;
                _application.SendStart();
                // Rendering the page gives its CocosSharpView a game view.
                var page = _application.MainPage;
                if (page != null)
                    ((IElementController)page).Descendants().OfType<CocosSharpView>().FirstOrDefault()?.Render();
            }
            else if (_stopped)
            {
                _application.SendResume();
            }
            _stopped = false;
            _application.MainPage?.SendAppearing();
        }

        protected internal override void OnStop()
        {
            base.OnStop();
            if (_application == null)
                return;
            _stopped = true;
            _application.MainPage?.SendDisappearing();
            _application.SendSleep();
        }

        public override void OnBackPressed()
        {
            if (_application?.MainPage?.SendBackButtonPressed() == true)
                return;
            base.OnBackPressed();
        }
    }
}
