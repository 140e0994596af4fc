// Stand-in for Mono.Android's Android.OS: Bundle, Build, BuildVersionCodes, Process.
using System.Collections.Generic;
using System.Linq;

namespace Android.OS
{
    public class Bundle
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutString(string key, string value) => _values[key] = value;
        public void PutLong(string key, long value) => _values[key] = value;

        public override string ToString() => string.Join(", ", _values.Select(v => v.Key + "=" + v.Value));
    }

    public enum BuildVersionCodes
    {
        JellyBean = 16,
        Lollipop = 21,
        P = 28
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// This stub always gives P, whereas on Android this is the running device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
        }
    }

    public static class Process
    {
        public static int MyPid() => System.Environment.ProcessId;

        public static void KillProcess(int pid) => StandIn.Exit(0);
    }
}
