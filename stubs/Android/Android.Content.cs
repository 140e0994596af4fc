// Stand-in for Mono.Android's Android.Content (Context, Intent, shared preferences) and Android.Content.PM.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Content
{
    public class Context
    {
        static string _packageName;

        public Context ApplicationContext => Android.App.Application.Context;

        /// <summary>The package attribute of the AndroidManifest.xml copied beside the program.</summary>
        public string PackageName => _packageName ??
            (_packageName = (string)XDocument.Load(StandIn.AppFile("Properties/AndroidManifest.xml")).Root.Attribute("package"));

        /// <summary>Maps the id to its name through the app's Resource.String class and reads Resources/values/strings.xml.</summary>
        public string GetString(int resId)
        {
            var name = ResourceName("String", resId);
            return XDocument.Load(StandIn.AppFile("Resources/values/strings.xml")).Root.Elements("string")
                .First(e => (string)e.Attribute("name") == name).Value;
        }

        /// <summary>The field name of a resource id in the app assembly's Resource.{kind} class.</summary>
        internal static string ResourceName(string kind, int id)
        {
            var assembly = Android.App.Application.AppAssembly ?? Assembly.GetEntryAssembly();
            var type = assembly.GetTypes().First(t => t.Name == kind && t.DeclaringType?.Name == "Resource");
            return type.GetFields(BindingFlags.Public | BindingFlags.Static).First(f => (int)f.GetValue(null) == id).Name;
        }

        /// <summary>
        /// This stub only prints the action and data, whereas on Android the matching activity is
        /// launched.
        /// </summary>
        public void StartActivity(Intent intent) => StandIn.Print("[android] start activity " + intent.Action + " " + intent.Data);

        /// <summary>
        /// The mode is ignored, and each call builds a new PreferencesFile that reads the file
        /// again, whereas Android returns the same cached object for a name. A value applied
        /// through one object still reaches a later call, because Apply writes the file.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            new PreferencesFile(Path.Combine(StandIn.DataFolder, "shared_prefs", name + ".xml"));
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        NewDocument = 0x80000,
        MultipleTask = 0x8000000,
        NewTask = 0x10000000,
        NoHistory = 0x40000000
    }

    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }
        public Android.Net.Uri Data { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }
    }

    public interface ISharedPreferences
    {
        int GetInt(string key, int defValue);
        long GetLong(string key, long defValue);
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutLong(string key, long value);
        ISharedPreferencesEditor PutString(string key, string value);
        void Apply();
    }

    /// <summary>A preferences file in Android's XML form (map of int, long and string entries).</summary>
    sealed class PreferencesFile : ISharedPreferences
    {
        readonly string _path;
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public PreferencesFile(string path)
        {
            _path = path;
            if (!File.Exists(path))
                return;
            foreach (var e in XDocument.Load(path).Root.Elements())
            {
                _values[(string)e.Attribute("name")] = e.Name.LocalName == "int" ? (int)e.Attribute("value")
                    : e.Name.LocalName == "long" ? (long)e.Attribute("value") : (object)e.Value;
            }
        }

        public int GetInt(string key, int defValue) => _values.TryGetValue(key, out var v) ? (int)v : defValue;
        public long GetLong(string key, long defValue) => _values.TryGetValue(key, out var v) ? (long)v : defValue;
        public string GetString(string key, string defValue) => _values.TryGetValue(key, out var v) ? (string)v : defValue;
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly PreferencesFile _file;
            readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            public Editor(PreferencesFile file) { _file = file; }

            public ISharedPreferencesEditor PutInt(string key, int value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutLong(string key, long value) { _changes[key] = value; return this; }
            public ISharedPreferencesEditor PutString(string key, string value) { _changes[key] = value; return this; }
            public void Apply()
            {
                // This stub writes the whole map to disk before returning, whereas Android's Apply
                // updates memory at once and writes to disk in the background.
                foreach (var change in _changes)
                    _file._values[change.Key] = change.Value;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_file._path)));
                new XElement("map", _file._values.Select(v => v.Value is string s
                    ? new XElement("string", new XAttribute("name", v.Key), s)
                    : new XElement(v.Value is int ? "int" : "long", new XAttribute("name", v.Key), new XAttribute("value", v.Value))))
                    .Save(_file._path);
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Landscape = 0
    }

    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }
}
