// Stand-in for the Android device: launches the activity marked MainLauncher, then reads commands from
// standard input, one a line: tap X Y, swipe X1 Y1 X2 Y2, back, home, return, wait SECONDS, screen, quit.
// Options: --data DIR (the app's data folder, default "data"), --size WIDTHxHEIGHT (default 1280x720).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;
using Android;
using Android.App;
using CocosSharp;
using CocosSharp.Forms;
using Xamarin.Forms;

for (var i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--data")
        StandIn.DataFolder = args[i + 1];
    else if (args[i] == "--size")
    {
        var size = args[i + 1].Split('x');
        StandIn.ScreenWidth = int.Parse(size[0]);
        StandIn.ScreenHeight = int.Parse(size[1]);
    }
}

// The app is the assembly beside the program that builds on the Android stand-in.
var androidAssembly = typeof(Activity).Assembly.GetName().Name;
var activityType = Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
    .Select(path => AssemblyLoadContext.Default.LoadFromAssemblyName(AssemblyName.GetAssemblyName(path)))
    .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == androidAssembly))
    .SelectMany(a => a.GetTypes())
    .First(t => typeof(Activity).IsAssignableFrom(t) && t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);

var instrumentation = new Instrumentation();
Activity activity = null;
StandIn.StartUiThread();
StandIn.Run(() =>
{
    activity = (Activity)Activator.CreateInstance(activityType);
    instrumentation.CallActivityOnCreate(activity, null);
    instrumentation.CallActivityOnStart(activity);
    instrumentation.CallActivityOnResume(activity);
});

CCGameView GameView() =>
    Xamarin.Forms.Application.Current?.MainPage is Page page
        ? ((IElementController)page).Descendants().OfType<CocosSharpView>().FirstOrDefault()?.GameView
        : null;

// Touches are queued on the UI thread (where the game view ticks) and delivered on its loop.
void Touch(Action<CCGameView> touch)
{
    StandIn.Run(() => { if (GameView() is CCGameView view) touch(view); });
    Thread.Sleep(40);
}

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    float F(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
    switch (words[0])
    {
        case "tap":
            Touch(v => v.TouchBegan(F(1), F(2)));
            Touch(v => v.TouchEnded(F(1), F(2)));
            break;
        case "swipe":
            Touch(v => v.TouchBegan(F(1), F(2)));
            for (var step = 1; step <= 5; step++)
            {
                var t = step / 5f;
                Touch(v => v.TouchMoved(F(1) + (F(3) - F(1)) * t, F(2) + (F(4) - F(2)) * t));
            }
            Touch(v => v.TouchEnded(F(3), F(4)));
            break;
        case "back":
            StandIn.Run(() => activity.OnBackPressed());
            break;
        case "home":
            StandIn.Run(() =>
            {
                instrumentation.CallActivityOnPause(activity);
                instrumentation.CallActivityOnStop(activity);
            });
            break;
        case "return":
            StandIn.Run(() =>
            {
                instrumentation.CallActivityOnRestart(activity);
                instrumentation.CallActivityOnStart(activity);
                instrumentation.CallActivityOnResume(activity);
            });
            break;
        case "wait":
            Thread.Sleep(TimeSpan.FromSeconds(double.Parse(words[1], CultureInfo.InvariantCulture)));
            break;
        case "screen":
            StandIn.Run(() => Console.WriteLine((GameView()?.Screen() ?? "(no game view)").TrimEnd('\n')));
            break;
        case "quit":
            Environment.Exit(0);
            break;
        default:
            Console.Error.WriteLine("unknown command: " + line);
            break;
    }
}
Environment.Exit(0);
