// Stand-in for the system services and platform pieces of Mono.Android the app uses: Android.Net (Uri,
// ConnectivityManager following the device's network switch), Android.Locations (fixes sent by the
// device), SearchManager, NotificationManager, Android.Provider.MediaStore, Android.Webkit.WebView
// (keeps the loaded page), and namespaces the app only names in using directives.
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object, IParcelable
    {
        private readonly string text;

        private Uri(string text, string filePath)
        {
            this.text = text;
            FilePath = filePath ?? (text.StartsWith("file://") ? text.Substring(7) : text.StartsWith("/") ? text : null);
        }

        /// <summary>The local file the uri stands for (file: uris, plain paths, FileProvider uris).</summary>
        internal string FilePath { get; }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString, null);
        }

        internal static Uri ForFile(string authority, string path)
        {
            return new Uri("content://" + authority + path, path);
        }

        /// <summary>Percent-encodes all but letters, digits and _-!.~'()* as Android's Uri.encode does.</summary>
        public static string Encode(string s)
        {
            var encoded = new StringBuilder();
            foreach (var b in Encoding.UTF8.GetBytes(s ?? string.Empty))
            {
                var c = (char)b;
                encoded.Append(b < 128 && (char.IsLetterOrDigit(c) || "_-!.~'()*".Contains(c)) ? c.ToString() : "%" + b.ToString("X2"));
            }
            return encoded.ToString();
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo()
        {
        }

        /// <summary>
        /// Always true in this stub, whereas Android reports whether the network is really
        /// connected; a missing network shows here only as a null ActiveNetworkInfo.
        /// </summary>
        public bool IsConnected => true;
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        internal ConnectivityManager()
        {
        }

        public NetworkInfo ActiveNetworkInfo => ActivityThread.NetworkOn ? new NetworkInfo() : null;
    }
}

namespace Android.Locations
{
    public enum Availability
    {
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);

        void OnProviderDisabled(string provider);

        void OnProviderEnabled(string provider);

        void OnStatusChanged(string provider, Availability status, Bundle extras);
    }

    public class Location : Java.Lang.Object
    {
        /// <summary>
        /// The provider is dropped here, unlike Android's Location, which keeps it as its Provider.
        /// </summary>
        public Location(string provider)
        {
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }
    }

    public class Criteria : Java.Lang.Object
    {
    }

    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string PassiveProvider = "passive";

        private readonly List<ILocationListener> listeners = new List<ILocationListener>();
        private Location last;

        internal LocationManager()
        {
        }

        /// <summary>A listener already registered keeps one registration, as its request is replaced.</summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            // The provider, minTime and minDistance are ignored here, so each listener gets every
            // delivered fix; Android throttles updates by them and per provider.
            listeners.Remove(listener);
            listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener)
        {
            listeners.RemoveAll(registered => registered == listener);
        }

        public string GetBestProvider(Criteria criteria, bool enabledOnly)
        {
            // Always "gps" in this stub, whatever the criteria or enabledOnly, unlike Android,
            // which picks among the device's providers.
            return GpsProvider;
        }

        public Location GetLastKnownLocation(string provider)
        {
            return last;
        }

        /// <summary>A GPS fix: told to the listeners of the GPS and the passive providers.</summary>
        internal void Deliver(double latitude, double longitude)
        {
            last = new Location(GpsProvider) { Latitude = latitude, Longitude = longitude };
            foreach (var listener in listeners.ToList())
            {
                listener.OnLocationChanged(last);
            }
        }
    }
}

namespace Android.App
{
    public class SearchableInfo : Java.Lang.Object
    {
        internal SearchableInfo()
        {
        }
    }

    public class SearchManager : Java.Lang.Object
    {
        internal SearchManager()
        {
        }

        public SearchableInfo GetSearchableInfo(ComponentName componentName)
        {
            // Always a new object here, whereas Android gives null for a component without
            // searchable metadata.
            return new SearchableInfo();
        }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
        }

        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal NotificationManager()
        {
        }

        /// <summary>
        /// Does nothing in this stub; Android registers the channel with the system.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
        }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE";
        public const string ExtraOutput = "output";
    }
}

namespace Android.Webkit
{
    public class WebSettings : Java.Lang.Object
    {
        internal WebSettings()
        {
        }

        public bool JavaScriptEnabled { get; set; }

        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }

        public bool DomStorageEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
    }

    public class WebView : View
    {
        private string html;

        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();

        /// <summary>The text of the loaded page without its markup, for the device's screen.</summary>
        public string PageText
        {
            get
            {
                if (html == null)
                {
                    return null;
                }
                var text = Regex.Replace(html, "<(script|style)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<[^>]*>", " ");
                return Regex.Replace(WebUtility.HtmlDecode(text), "\\s+", " ").Trim();
            }
        }

        public void SetWebViewClient(WebViewClient client)
        {
        }

        public void ClearCache(bool includeDiskFiles)
        {
        }

        public void ClearHistory()
        {
        }

        /// <summary>
        /// Only the markup is kept; the base URL, MIME type, encoding and history URL are ignored,
        /// unlike Android.
        /// </summary>
        public void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            CheckThread();
            html = data;
        }

        /// <summary>
        /// Does nothing here, while Android loads the page again.
        /// </summary>
        public void Reload()
        {
        }
    }
}
