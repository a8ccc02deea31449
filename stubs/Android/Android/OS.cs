// Stand-in for Android.OS (the main looper and its handlers, Bundle, Build) and for the Android.Runtime
// attributes, Android.Manifest and Android.Resource of Mono.Android. The looper is the app's one main
// thread: a queue of work run by the device, with PostDelayed in virtual time (run once nothing else is
// left), a SynchronizationContext so that awaits come back to it, and the idle check the device waits on.
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Threading;

namespace Android.Runtime
{
    /// <summary>The Java name of a bound class (used by the layout inflater for dotted tags).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE";
            public const string AccessWifiState = "android.permission.ACCESS_WIFI_STATE";
            public const string CallPhone = "android.permission.CALL_PHONE";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }

    /// <summary>The framework's own resource ids.</summary>
    public static class Resource
    {
        public static class Id
        {
            public const int Home = 16908332;
            internal const int Content = 16908290;
        }
    }
}

namespace Android.OS
{
    public interface IParcelable
    {
    }

    /// <summary>
    /// Holds no values in this stub. Android's Bundle is a key-value map.
    /// </summary>
    public sealed class Bundle : Java.Lang.Object
    {
    }

    public enum BuildVersionCodes
    {
        M = 23,
        O = 26,
        Tiramisu = 33
    }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at 33 in this stub. On a device it reports that device's API level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper looper;

        public Handler(Looper looper)
        {
            this.looper = looper;
        }

        public bool Post(Action action)
        {
            looper.Enqueue(action, 0);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            looper.Enqueue(action, delayMillis);
            return true;
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        private readonly object gate = new object();
        private readonly List<(long Due, long Seq, Action Action)> queue = new List<(long, long, Action)>();
        private readonly Thread thread;
        private long sequence;
        private long now;

        private Looper()
        {
            thread = Thread.CurrentThread;
        }

        public static Looper MainLooper { get; private set; }

        internal static bool OnMainThread => MainLooper != null && Thread.CurrentThread == MainLooper.thread;

        /// <summary>Makes the calling thread the app's main thread.</summary>
        internal static void PrepareMainLooper()
        {
            MainLooper = new Looper();
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
            HttpRequests.Listen();
        }

        internal void Enqueue(Action action, long delayMillis)
        {
            lock (gate)
            {
                queue.Add((now + Math.Max(0, delayMillis), sequence++, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Background work that keeps the main thread waiting longer than this is left running.</summary>
        private static readonly TimeSpan BusyLimit = TimeSpan.FromSeconds(60);

        /// <summary>Runs the queue until the app is idle: no work due, none running in the background, no
        /// HTTP request in flight; then delayed work in due order. Returns the first exception thrown.</summary>
        internal Exception RunUntilIdle()
        {
            var sinceWork = System.Diagnostics.Stopwatch.StartNew();
            while (true)
            {
                var action = Take(false);
                if (action == null && !BackgroundIdle() && sinceWork.Elapsed < BusyLimit)
                {
                    continue;
                }
                action ??= Take(true);
                if (action == null)
                {
                    return null;
                }
                sinceWork.Restart();
                try
                {
                    action();
                }
                catch (Exception exception)
                {
                    return exception;
                }
            }
        }

        private Action Take(bool advanceTime)
        {
            lock (gate)
            {
                var best = -1;
                for (var i = 0; i < queue.Count; i++)
                {
                    if (best < 0 || queue[i].Due < queue[best].Due || (queue[i].Due == queue[best].Due && queue[i].Seq < queue[best].Seq))
                    {
                        best = i;
                    }
                }
                if (best < 0 || (queue[best].Due > now && !advanceTime))
                {
                    return null;
                }
                var item = queue[best];
                queue.RemoveAt(best);
                now = Math.Max(now, item.Due);
                return item.Action;
            }
        }

        /// <summary>True when no thread-pool work and no HTTP request has been seen for a few milliseconds
        /// and nothing is due on the queue; waits a little (or until something is posted) otherwise.</summary>
        private bool BackgroundIdle()
        {
            for (var check = 0; check < 3; check++)
            {
                lock (gate)
                {
                    Monitor.Wait(gate, 2);
                    if (queue.Exists(item => item.Due <= now))
                    {
                        return false;
                    }
                }
                ThreadPool.GetMaxThreads(out var maxWorkers, out _);
                ThreadPool.GetAvailableThreads(out var availableWorkers, out _);
                if (maxWorkers - availableWorkers > 0 || ThreadPool.PendingWorkItemCount > 0 || HttpRequests.InFlight > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback callback, object state)
            {
                MainLooper.Enqueue(() => callback(state), 0);
            }

            public override void Send(SendOrPostCallback callback, object state)
            {
                if (OnMainThread)
                {
                    callback(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                MainLooper.Enqueue(() =>
                {
                    try
                    {
                        callback(state);
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0);
                done.Wait();
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        /// <summary>Counts the HttpClient requests in flight (from the runtime's System.Net.Http events).</summary>
        private sealed class HttpRequests : EventListener
        {
            private static int inFlight;
            private static HttpRequests listener;

            public static int InFlight => Volatile.Read(ref inFlight);

            public static void Listen()
            {
                listener ??= new HttpRequests();
            }

            protected override void OnEventSourceCreated(EventSource eventSource)
            {
                if (eventSource.Name == "System.Net.Http")
                {
                    EnableEvents(eventSource, EventLevel.Informational);
                }
            }

            protected override void OnEventWritten(EventWrittenEventArgs eventData)
            {
                if (eventData.EventName == "RequestStart")
                {
                    Interlocked.Increment(ref inFlight);
                }
                else if (eventData.EventName == "RequestStop")
                {
                    Interlocked.Decrement(ref inFlight);
                }
            }
        }
    }
}
