// Stand-in for Android.Content and Android.Content.PM of Mono.Android: Context (backed by the host),
// Intent with its extras and flags, broadcast receivers, and SharedPreferences kept as an XML file in
// the app's data folder (shared_prefs/NAME.xml), as on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string SearchService = "search";

        public Context ApplicationContext => ActivityThread.App;

        public string PackageName => ActivityThread.Manifest.Package;

        public Java.IO.File CacheDir => new Java.IO.File(Path.Combine(ActivityThread.DataDir, "cache"));

        public Java.Lang.Object GetSystemService(string name)
        {
            return ActivityThread.GetSystemService(name);
        }

        public string GetString(int resId)
        {
            return Res.Resources.GetString(resId);
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // The mode argument is ignored in this stub.
            return SharedPreferences.Open(name);
        }

        /// <summary>
        /// Only the filter's action is registered, and the result is always null, whereas Android
        /// returns the matching sticky broadcast when there is one.
        /// </summary>
        public Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            ActivityThread.RegisterReceiver(this, receiver, filter.Action);
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            ActivityThread.UnregisterReceiver(receiver);
        }

        public void StartActivity(Intent intent)
        {
            if (this is not Activity && !intent.Flags.HasFlag(ActivityFlags.NewTask))
            {
                throw new InvalidOperationException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag");
            }
            ActivityThread.StartActivity(this as Activity, intent, -1);
        }

        public void StartActivity(Type type)
        {
            StartActivity(new Intent(this, type));
        }

        public void StartActivity(Java.Lang.Class type)
        {
            StartActivity(type.Type);
        }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";

        private readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        /// <summary>
        /// The package context is not recorded, unlike Android, whose intent takes its package name
        /// from it.
        /// </summary>
        public Intent(Context packageContext, Type type)
        {
            Component = type;
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        internal Net.Uri Data { get; }

        internal Type Component { get; }

        internal ActivityFlags Flags { get; private set; }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, int value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, bool value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, OS.IParcelable value)
        {
            return Put(name, value);
        }

        public bool HasExtra(string name)
        {
            return extras.ContainsKey(name);
        }

        public string GetStringExtra(string name)
        {
            return extras.GetValueOrDefault(name) as string;
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return extras.GetValueOrDefault(name) is int value ? value : defaultValue;
        }

        public bool GetBooleanExtra(string name, bool defaultValue)
        {
            return extras.GetValueOrDefault(name) is bool value ? value : defaultValue;
        }

        internal object GetExtra(string name)
        {
            return extras.GetValueOrDefault(name);
        }

        private Intent Put(string name, object value)
        {
            extras[name] = value;
            return this;
        }

        public override string ToString()
        {
            return "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "") + (Component != null ? "cmp=" + Component.FullName + " " : "") + "}";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        public IntentFilter(string action)
        {
            Action = action;
        }

        internal string Action { get; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        /// <summary>
        /// Both arguments are dropped in this stub, whereas Android's ComponentName keeps the
        /// package and class name.
        /// </summary>
        public ComponentName(string package, string className)
        {
        }
    }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);

        bool GetBoolean(string key, bool defValue);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor Clear();

        void Apply();
    }

    /// <summary>One preferences file, read once and written back on Apply.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly string path;

        private SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
            {
                foreach (var element in XDocument.Load(path).Root.Elements())
                {
                    var key = (string)element.Attribute("name");
                    values[key] = element.Name == "boolean" ? (bool)element.Attribute("value") : element.Value;
                }
            }
        }

        public static SharedPreferences Open(string name)
        {
            lock (open)
            {
                if (!open.TryGetValue(name, out var preferences))
                {
                    preferences = new SharedPreferences(Path.Combine(ActivityThread.DataDir, "shared_prefs", name + ".xml"));
                    open[name] = preferences;
                }
                return preferences;
            }
        }

        public string GetString(string key, string defValue)
        {
            lock (values)
            {
                // A stored value of another type gives the default here, and the same holds in
                // GetBoolean, unlike Android, which throws a ClassCastException.
                return values.GetValueOrDefault(key) is string value ? value : defValue;
            }
        }

        public bool GetBoolean(string key, bool defValue)
        {
            lock (values)
            {
                return values.GetValueOrDefault(key) is bool value ? value : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private void Write(Dictionary<string, object> changes, bool clear)
        {
            lock (values)
            {
                if (clear)
                {
                    values.Clear();
                }
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        values.Remove(change.Key);
                    }
                    else
                    {
                        values[change.Key] = change.Value;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                new XDocument(new XElement("map", values.Select(pair => pair.Value is bool flag
                    ? new XElement("boolean", new XAttribute("name", pair.Key), new XAttribute("value", flag))
                    : new XElement("string", new XAttribute("name", pair.Key), pair.Value)))).Save(path);
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences preferences;
            private readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            private bool clear;

            public Editor(SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value)
            {
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public void Apply()
            {
                // Apply writes the XML file before it returns here, whereas Android updates memory
                // at once and writes the file in the background.
                preferences.Write(changes, clear);
            }
        }
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public enum ScreenOrientation
    {
        Portrait = 1
    }
}
