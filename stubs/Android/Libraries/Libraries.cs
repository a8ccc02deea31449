// Stand-ins for the small bindings the app uses: Lottie (with Android.Animation.Animator), Picasso,
// Glide's RequestOptions, PhotoView, Xamarin.Essentials (AppInfo, Browser), ZXing.Net.Mobile (the
// device's scanner answers Scan) and Google Play services' availability (answers: not available).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public interface IAnimatorListener
        {
            void OnAnimationCancel(Animator animation);

            void OnAnimationEnd(Animator animation);

            void OnAnimationRepeat(Animator animation);

            void OnAnimationStart(Animator animation);
        }
    }
}

namespace Com.Airbnb.Lottie
{
    [Register("com/airbnb/lottie/LottieAnimationView")]
    public class LottieAnimationView : ImageView
    {
        /// <summary>
        /// Every animation in this stub ends this fixed 3000 ms after it starts, whatever asset was
        /// set; Lottie takes the duration from the animation itself.
        /// </summary>
        private const long Duration = 3000;
        private readonly List<Android.Animation.Animator.IAnimatorListener> listeners = new List<Android.Animation.Animator.IAnimatorListener>();

        public LottieAnimationView(Context context) : base(context)
        {
        }

        public void SetAnimation(string assetName)
        {
            Source = assetName;
        }

        public void AddAnimatorListener(Android.Animation.Animator.IAnimatorListener listener)
        {
            listeners.Add(listener);
        }

        /// <summary>Starts on the next pass of the main thread and ends after its duration (virtual time).</summary>
        public void PlayAnimation()
        {
            var animator = new LottieValueAnimator();
            var handler = new Handler(Looper.MainLooper);
            handler.Post(() => listeners.ToList().ForEach(listener => listener.OnAnimationStart(animator)));
            handler.PostDelayed(() => listeners.ToList().ForEach(listener => listener.OnAnimationEnd(animator)), Duration);
        }

        private sealed class LottieValueAnimator : Android.Animation.Animator
        {
        }
    }
}

namespace Square.Picasso
{
    public class Picasso : Java.Lang.Object
    {
        private Picasso()
        {
        }

        public static Picasso With(Context context)
        {
            return new Picasso();
        }

        public RequestCreator Load(string path)
        {
            if (path != null && path.Trim().Length == 0)
            {
                throw new ArgumentException("Path must not be empty.");
            }
            return new RequestCreator(path);
        }
    }

    public class RequestCreator : Java.Lang.Object
    {
        private readonly string path;

        internal RequestCreator(string path)
        {
            this.path = path;
        }

        public void Into(ImageView target)
        {
            // Sets the view's source at once on the calling thread, where Picasso fetches and
            // decodes the image in the background before showing it.
            target.Source = path;
        }
    }
}

namespace Com.Bumptech.Glide.Load.Engine
{
    public class DiskCacheStrategy : Java.Lang.Object
    {
        private DiskCacheStrategy()
        {
        }

        public static DiskCacheStrategy All { get; } = new DiskCacheStrategy();
    }
}

namespace Com.Bumptech.Glide.Request
{
    public class RequestOptions : Java.Lang.Object
    {
        private RequestOptions()
        {
        }

        /// <summary>
        /// The strategy argument is ignored here, unlike Glide, whose options keep it.
        /// </summary>
        public static RequestOptions DiskCacheStrategyOf(Load.Engine.DiskCacheStrategy strategy)
        {
            return new RequestOptions();
        }
    }
}

namespace ImageViews.Photo
{
    [Register("com/github/chrisbanes/photoview/PhotoView")]
    public class PhotoView : ImageView
    {
        public PhotoView(Context context) : base(context)
        {
        }
    }
}

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString => ActivityThread.Manifest.VersionName;

        public static string BuildString => ActivityThread.Manifest.VersionCode;
    }

    public enum BrowserLaunchMode
    {
        External = 1
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            // No browser is opened in this stub; the link is only recorded.
            ActivityThread.AddEvent("left", "browser " + uri);
            return Task.CompletedTask;
        }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanningOptions
    {
        public List<BarcodeFormat> PossibleFormats { get; set; } = new List<BarcodeFormat>();

        public bool? AutoRotate { get; set; }

        public bool? TryHarder { get; set; }

        public bool DisableAutofocus { get; set; }

        public bool UseNativeScanning { get; set; }

        public int InitialDelayBeforeAnalyzingFrames { get; set; }

        public int DelayBetweenContinuousScans { get; set; }
    }

    public class MobileBarcodeScanner
    {
        private Action<string> completion;

        public bool UseCustomOverlay { get; set; }

        public string TopText { get; set; }

        public string BottomText { get; set; }

        public static void Initialize(Application app)
        {
        }

        /// <summary>Opens the device's scanner; completes with the code it reads, or null when closed.</summary>
        public Task<Result> Scan(MobileBarcodeScanningOptions options)
        {
            var result = new TaskCompletionSource<Result>();
            var format = options?.PossibleFormats?.FirstOrDefault() ?? BarcodeFormat.QR_CODE;
            completion = code => result.TrySetResult(code == null ? null : new Result(code, System.Text.Encoding.UTF8.GetBytes(code), null, format));
            ActivityThread.OpenScanner(TopText, BottomText, completion);
            return result.Task;
        }

        public void Cancel()
        {
            ActivityThread.CancelScanner(completion);
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        internal const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        private GoogleApiAvailability()
        {
        }

        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context)
        {
            // Gives a fixed "service missing" answer on any device, where Google Play services
            // checks what is installed.
            return ConnectionResult.ServiceMissing;
        }
    }
}
