// Stand-in for the Android runtime and system that host the app (Android's ActivityThread, the activity
// manager, the permission, camera and scanner screens): loads the app, runs its main thread until idle,
// keeps the activity stack with its lifecycle, results, dialogs and options menus, the device's state
// (network, location, grants) and what the app showed (toasts, leaving the app). The device program
// (stubs/Device) drives it and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Android.App
{
    public static class ActivityThread
    {
        private static readonly string[] normalPermissions = { Android.Manifest.Permission.Internet, Android.Manifest.Permission.AccessNetworkState, Android.Manifest.Permission.AccessWifiState };
        private static readonly List<Activity> stack = new List<Activity>();
        private static readonly List<(string Kind, string Text)> events = new List<(string, string)>();
        private static readonly List<(Context Owner, BroadcastReceiver Receiver, string Action)> receivers = new List<(Context, BroadcastReceiver, string)>();
        private static readonly List<PendingRequest> permissionRequests = new List<PendingRequest>();
        private static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();
        private static readonly HashSet<Activity> menuRebuilds = new HashSet<Activity>();
        private static HashSet<string> grants;
        private static ExternalScreen camera;
        private static ExternalScreen scanner;

        internal static Application App { get; private set; }

        internal static AppManifest Manifest { get; private set; }

        internal static string DataDir { get; private set; }

        internal static bool NetworkOn { get; private set; } = true;

        /// <summary>The exception that crashed the app, if it did.</summary>
        public static Exception Crash { get; private set; }

        public static Activity TopActivity => stack.LastOrDefault();

        /// <summary>Starts the app as a phone does: its assemblies' type registrations, the [Application]
        /// class and the launcher activity, on the calling thread, which becomes the app's main thread.</summary>
        public static void Launch(string appAssemblyName, string dataDir)
        {
            DataDir = Path.GetFullPath(dataDir);
            Directory.CreateDirectory(Path.Combine(DataDir, "cache"));
            Looper.PrepareMainLooper();
            var app = Assembly.Load(appAssemblyName);
            var folder = Path.GetDirectoryName(app.Location);
            Manifest = new AppManifest(Path.Combine(folder, "AndroidManifest.xml"));
            Resources.Load(app, Path.Combine(folder, "Resources"));
            var grantsFile = Path.Combine(DataDir, "grants");
            grants = new HashSet<string>(File.Exists(grantsFile) ? File.ReadAllLines(grantsFile) : Array.Empty<string>());
            foreach (var assembly in WithReferences(app, new Dictionary<string, Assembly>()))
            {
                assembly.GetType("Java.Interop.__TypeRegistrations")?.GetMethod("RegisterPackages", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)?.Invoke(null, null);
            }
            var types = app.GetTypes();
            var applicationType = types.FirstOrDefault(type => type.IsDefined(typeof(ApplicationAttribute))) ?? typeof(Application);
            var launcher = types.FirstOrDefault(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("No [Activity(MainLauncher = true)] in " + appAssemblyName);
            Run(() =>
            {
                App = (Application)Activator.CreateInstance(applicationType);
                Application.Context = App;
                App.OnCreate();
                StartActivity(null, new Intent(App, launcher), -1);
            });
        }

        /// <summary>Runs an action on the main thread, then the queue until the app is idle.</summary>
        public static void Run(Action action)
        {
            if (Crash == null)
            {
                Looper.MainLooper.Enqueue(action, 0);
                Crash = Looper.MainLooper.RunUntilIdle();
            }
        }

        /// <summary>The toasts ("toast"), departures ("left") and dialogs that went with their screen ("dialog") since the last call.</summary>
        public static IReadOnlyList<(string Kind, string Text)> TakeEvents()
        {
            lock (events)
            {
                var taken = events.ToList();
                events.Clear();
                return taken;
            }
        }

        public static string IdName(int id) => Resources.IdName(id);

        public static int IdByName(string name) => Resources.IdByName(name);

        /// <summary>The title of the action bar, or null when the activity shows none.</summary>
        public static string TitleOf(Activity activity)
        {
            if (activity is AndroidX.AppCompat.App.AppCompatActivity compat && compat.SupportActionBar != null)
            {
                return compat.SupportActionBar.Title;
            }
            var theme = activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Theme ?? "";
            return theme.Contains("NoActionBar") ? null : activity.Title;
        }

        public static IMenu OptionsMenu => TopActivity?.OptionsMenu;

        /// <summary>Whether the action bar shows the up arrow (`menu home`).</summary>
        public static bool HasUpArrow => (TopActivity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar?.HomeAsUp == true;

        public static AlertDialog OpenDialog => TopActivity?.Dialogs.LastOrDefault(dialog => dialog.IsShowing) as AlertDialog;

        public static string[] PermissionRequest => permissionRequests.FirstOrDefault()?.Asked;

        public static (string TopText, string BottomText)? Scanner => scanner == null ? null : (scanner.TopText, scanner.BottomText);

        public static bool CameraOpen => camera != null;

        public static void SelectMenuItem(int id)
        {
            var activity = TopActivity;
            var item = id == Android.Resource.Id.Home ? new MenuItem(id, null) : activity.OptionsMenu.FindItem(id);
            Run(() =>
            {
                if (!activity.OnOptionsItemSelected(item))
                {
                    activity.Fragments.Where(fragment => fragment.HasOptionsMenu).ToList().Any(fragment => fragment.OnOptionsItemSelected(item));
                }
            });
        }

        public static void PressDialogButton(AlertDialog dialog, DialogButtonType which) => Run(() => dialog.Press(which));

        /// <summary>The back key: closes the camera, scanner, permission request or dialog on top, else
        /// tells the activity.</summary>
        public static void PressBack()
        {
            Run(() =>
            {
                if (camera != null || scanner != null)
                {
                    CloseExternal(null);
                }
                else if (permissionRequests.Count > 0)
                {
                    AnswerPermissions(false);
                }
                else if (OpenDialog != null)
                {
                    OpenDialog.Dismiss();
                }
                else
                {
                    TopActivity?.OnBackPressed();
                }
            });
        }

        /// <summary>A tap: as on a phone, the touch goes to the view and then up through its parents until
        /// one takes it (a touch listener that consumes it, or a clickable view, which clicks if enabled).
        /// Returns why nothing could be pressed, or null.</summary>
        public static string Tap(View view)
        {
            string refused = "is not clickable";
            Run(() =>
            {
                for (var target = view; target != null; target = target.Parent)
                {
                    if (target.TouchListener != null && target.Enabled && target.TouchListener.OnTouch(target, new MotionEvent()))
                    {
                        refused = null;
                        return;
                    }
                    if (target.Clickable)
                    {
                        refused = target.Enabled ? null : "is disabled";
                        if (target.Enabled)
                        {
                            target.PerformClick();
                        }
                        return;
                    }
                }
            });
            return refused;
        }

        public static void AnswerPermissionRequest(bool allow) => Run(() => AnswerPermissions(allow));

        public static void ScanCode(string code) => Run(() => CloseExternal(code));

        public static void TakePicture() => Run(() => CloseExternal(""));

        public static void SetNetwork(bool on)
        {
            Run(() =>
            {
                NetworkOn = on;
                var intent = new Intent(ConnectivityManager.ConnectivityAction);
                foreach (var registration in receivers.Where(registration => registration.Action == intent.Action).ToList())
                {
                    registration.Receiver.OnReceive(registration.Owner, intent);
                }
            });
        }

        public static void SendLocation(double latitude, double longitude)
        {
            Run(() => ((LocationManager)GetSystemService(Context.LocationService)).Deliver(latitude, longitude));
        }

        internal static void AddEvent(string kind, string text)
        {
            lock (events)
            {
                events.Add((kind, text));
            }
        }

        internal static string LabelOf(Activity activity)
        {
            return activity.GetType().GetCustomAttribute<ActivityAttribute>()?.Label ?? Manifest.Label;
        }

        internal static Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                {
                    // Only these four services exist here. Any other name gives null, where
                    // Android returns a manager for each of its own services.
                    service = name switch
                    {
                        Context.ConnectivityService => new ConnectivityManager(),
                        Context.LocationService => new LocationManager(),
                        Context.SearchService => new SearchManager(),
                        Context.NotificationService => new NotificationManager(),
                        _ => null
                    };
                    services[name] = service;
                }
                return service;
            }
        }

        internal static void RegisterReceiver(Context owner, BroadcastReceiver receiver, string action)
        {
            receivers.Add((owner, receiver, action));
        }

        internal static void UnregisterReceiver(BroadcastReceiver receiver)
        {
            receivers.RemoveAll(registration => registration.Receiver == receiver);
        }

        internal static bool IsGranted(string permission)
        {
            return normalPermissions.Contains(permission) ? Manifest.Permissions.Contains(permission) : grants.Contains(permission);
        }

        /// <summary>Asks the user for the dangerous permissions not granted yet (those the manifest declares);
        /// with none to ask, the answer comes at once.</summary>
        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var request = new PendingRequest(activity, permissions, requestCode, permissions.Where(p => !IsGranted(p) && Manifest.Permissions.Contains(p)).Distinct().ToArray());
            if (request.Asked.Length > 0)
            {
                permissionRequests.Add(request);
            }
            else
            {
                Looper.MainLooper.Enqueue(() => DeliverPermissions(request), 0);
            }
        }

        internal static void StartActivity(Activity from, Intent intent, int requestCode)
        {
            if (intent.Component != null)
            {
                Looper.MainLooper.Enqueue(() => LaunchActivity(from, intent, requestCode), 0);
                return;
            }
            // Only image capture, dial and view are handled. Any other implicit intent throws
            // ActivityNotFoundException, where Android would start any installed app whose filter
            // matches. Dial and view only record that the user left; the app is neither paused nor
            // stopped as it would be on Android.
            switch (intent.Action)
            {
                case MediaStore.ActionImageCapture:
                    var output = (intent.GetExtra(MediaStore.ExtraOutput) as Net.Uri)?.FilePath;
                    Looper.MainLooper.Enqueue(() => OpenExternal(ref camera, new ExternalScreen(from, requestCode, output)), 0);
                    break;
                case Intent.ActionDial:
                    AddEvent("left", "dial " + intent.Data);
                    break;
                case Intent.ActionView:
                    AddEvent("left", "view " + intent.Data);
                    break;
                default:
                    throw new ActivityNotFoundException("No Activity found to handle " + intent);
            }
        }

        internal static void OpenScanner(string topText, string bottomText, Action<string> completion)
        {
            Looper.MainLooper.Enqueue(() => OpenExternal(ref scanner, new ExternalScreen(null, -1, null) { TopText = topText, BottomText = bottomText, Completion = completion }), 0);
        }

        internal static void CancelScanner(Action<string> completion)
        {
            if (scanner?.Completion == completion)
            {
                CloseExternal(null);
            }
        }

        internal static void Finish(Activity activity)
        {
            if (!activity.IsFinishing)
            {
                activity.IsFinishing = true;
                Looper.MainLooper.Enqueue(() => Finished(activity), 0);
            }
        }

        /// <summary>Rebuilds the options menu (once the current work is done) when one was built already.</summary>
        internal static void InvalidateOptionsMenu(Activity activity)
        {
            if (activity.OptionsMenu != null && menuRebuilds.Add(activity))
            {
                Looper.MainLooper.Enqueue(() =>
                {
                    menuRebuilds.Remove(activity);
                    if (stack.Contains(activity))
                    {
                        BuildMenu(activity);
                    }
                }, 0);
            }
        }

        internal static void Resume(Activity activity)
        {
            activity.Resumed = true;
            activity.PerformResume();
            foreach (var fragment in activity.Fragments.ToList())
            {
                fragment.OnResume();
            }
            if (activity.OptionsMenu == null)
            {
                BuildMenu(activity);
            }
        }

        private static IEnumerable<Assembly> WithReferences(Assembly assembly, Dictionary<string, Assembly> seen)
        {
            if (!seen.TryAdd(assembly.FullName, assembly))
            {
                return seen.Values;
            }
            foreach (var reference in assembly.GetReferencedAssemblies().Where(name => !name.Name.StartsWith("System") && name.Name != "netstandard"))
            {
                try
                {
                    WithReferences(Assembly.Load(reference), seen);
                }
                catch (FileNotFoundException)
                {
                    // Not shipped with the app (a facade of the runtime).
                }
            }
            return seen.Values;
        }

        private static void LaunchActivity(Activity from, Intent intent, int requestCode)
        {
            var existing = stack.FindLastIndex(activity => activity.GetType() == intent.Component && !activity.IsFinishing);
            var singleTop = intent.Flags.HasFlag(ActivityFlags.SingleTop);
            if (intent.Flags.HasFlag(ActivityFlags.ClearTop) && existing >= 0)
            {
                var kept = stack[existing];
                foreach (var above in stack.Skip(existing + 1).Reverse().ToList())
                {
                    Remove(above);
                }
                // The kept activity is only resumed and gets no new intent, unlike Android, which
                // calls OnNewIntent.
                if (singleTop)
                {
                    if (!kept.Resumed)
                    {
                        Resume(kept);
                    }
                    return;
                }
                Remove(kept);
            }
            else if (singleTop && TopActivity?.GetType() == intent.Component && !TopActivity.IsFinishing)
            {
                // The intent is dropped without OnNewIntent, unlike Android's single-top launch.
                return;
            }
            Pause(TopActivity);
            var launched = (Activity)Activator.CreateInstance(intent.Component);
            launched.Intent = intent;
            launched.Caller = requestCode >= 0 ? from : null;
            launched.RequestCode = requestCode;
            stack.Add(launched);
            // Create is followed directly by resume, with no OnStart or OnStop step as on Android.
            launched.PerformCreate();
            if (!launched.IsFinishing)
            {
                Resume(launched);
            }
        }

        private static void Finished(Activity activity)
        {
            if (!stack.Contains(activity))
            {
                return;
            }
            var wasTop = TopActivity == activity;
            Remove(activity);
            if (activity.Caller != null && stack.Contains(activity.Caller))
            {
                activity.Caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            }
            if (wasTop && stack.Count == 0)
            {
                AddEvent("left", "home");
            }
            else if (wasTop && camera == null && scanner == null && !TopActivity.IsFinishing)
            {
                Resume(TopActivity);
            }
        }

        private static void Remove(Activity activity)
        {
            Pause(activity);
            activity.IsFinishing = true;
            stack.Remove(activity);
            foreach (var dialog in activity.Dialogs.OfType<AlertDialog>().Where(dialog => dialog.IsShowing))
            {
                AddEvent("dialog", dialog.Message);
            }
            activity.Dialogs.Clear();
            activity.PerformDestroy();
            receivers.RemoveAll(registration => registration.Owner == activity);
            permissionRequests.RemoveAll(request => request.Activity == activity);
        }

        private static void Pause(Activity activity)
        {
            if (activity != null && activity.Resumed)
            {
                activity.Resumed = false;
                activity.PerformPause();
            }
        }

        private static void BuildMenu(Activity activity)
        {
            var menu = new Menu();
            activity.OnCreateOptionsMenu(menu);
            foreach (var fragment in activity.Fragments.Where(fragment => fragment.HasOptionsMenu).ToList())
            {
                fragment.OnCreateOptionsMenu(menu, activity.MenuInflater);
            }
            activity.OptionsMenu = menu;
        }

        private static void AnswerPermissions(bool allow)
        {
            var request = permissionRequests[0];
            permissionRequests.RemoveAt(0);
            if (allow)
            {
                grants.UnionWith(request.Asked);
                File.WriteAllLines(Path.Combine(DataDir, "grants"), grants.OrderBy(grant => grant));
            }
            DeliverPermissions(request);
        }

        private static void DeliverPermissions(PendingRequest request)
        {
            if (stack.Contains(request.Activity))
            {
                request.Activity.OnRequestPermissionsResult(request.Code, request.Permissions, request.Permissions.Select(p => IsGranted(p) ? Permission.Granted : Permission.Denied).ToArray());
            }
        }

        /// <summary>Another app's screen (camera, scanner) comes over the app, which pauses.</summary>
        private static void OpenExternal(ref ExternalScreen slot, ExternalScreen screen)
        {
            if (slot != null)
            {
                throw new InvalidOperationException("The camera or scanner is already open");
            }
            slot = screen;
            Pause(TopActivity);
        }

        /// <summary>Closes the open camera or scanner: a picture (result ""), a code, or a cancel (null). As on
        /// Android, the camera's result comes before the app resumes; the scanner's code after.</summary>
        private static void CloseExternal(string result)
        {
            var screen = camera ?? scanner;
            if (screen == camera)
            {
                camera = null;
                if (result != null && screen.OutputPath != null)
                {
                    WritePicture(screen.OutputPath);
                }
                if (screen.RequestCode >= 0 && stack.Contains(screen.Caller))
                {
                    screen.Caller.PerformActivityResult(screen.RequestCode, result != null ? Result.Ok : Result.Canceled, null);
                }
            }
            scanner = screen == scanner ? null : scanner;
            if (TopActivity != null && !TopActivity.Resumed && !TopActivity.IsFinishing)
            {
                Resume(TopActivity);
            }
            screen.Completion?.Invoke(result);
        }

        private static void WritePicture(string path)
        {
            // The camera saves a fixed 320 by 240 colour gradient instead of a photo.
            using var image = new Image<Rgba32>(320, 240);
            for (var y = 0; y < image.Height; y++)
            {
                for (var x = 0; x < image.Width; x++)
                {
                    image[x, y] = new Rgba32((byte)(x * 255 / image.Width), (byte)(y * 255 / image.Height), 160);
                }
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            image.SaveAsPng(path);
        }

        private sealed class ExternalScreen
        {
            public ExternalScreen(Activity caller, int requestCode, string outputPath)
            {
                Caller = caller;
                RequestCode = requestCode;
                OutputPath = outputPath;
            }

            public Activity Caller { get; }

            public int RequestCode { get; }

            public string OutputPath { get; }

            public string TopText { get; set; }

            public string BottomText { get; set; }

            public Action<string> Completion { get; set; }
        }

        private sealed class PendingRequest
        {
            public PendingRequest(Activity activity, string[] permissions, int code, string[] asked)
            {
                Activity = activity;
                Permissions = permissions;
                Code = code;
                Asked = asked;
            }

            public Activity Activity { get; }

            public string[] Permissions { get; }

            public int Code { get; }

            public string[] Asked { get; }
        }
    }

    /// <summary>What the host reads from the app's AndroidManifest.xml.</summary>
    internal sealed class AppManifest
    {
        public AppManifest(string path)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            var root = XDocument.Load(path).Root;
            Package = (string)root.Attribute("package");
            VersionName = (string)root.Attribute(android + "versionName");
            VersionCode = (string)root.Attribute(android + "versionCode");
            Label = (string)root.Element("application")?.Attribute(android + "label");
            Permissions = root.Elements("uses-permission").Select(element => (string)element.Attribute(android + "name")).ToHashSet();
        }

        public string Package { get; }

        public string VersionName { get; }

        public string VersionCode { get; }

        public string Label { get; }

        public HashSet<string> Permissions { get; }
    }
}
