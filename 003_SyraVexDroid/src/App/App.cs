/*
 * Android application object that builds the Autofac container, calls the Azure Mobile Services
 * CurrentPlatform.Init and registers the notification channel when the process starts. OnCreate
 * stores the instance in a static field so other code can reach it through GetInstance.
 * GetResolver hands out the container and builds it on first access if it does not exist yet.
 * GetContext holds whatever context a caller last passed to SetCurrentContext.
 */
using Android;
using Android.App;
using Android.Content;
using Android.OS;
using Autofac;
using Autofac.Core;
using SyraVex.Droid.DependencyInjection;
using Android.Gms.Common;
using SyraVex.Droid.Services;
using Microsoft.WindowsAzure.MobileServices;

namespace SyraVex.Droid.App
{
    [Application]
    public class App : Application
    {
        private static readonly string TAG = "MainActivity";

        internal static readonly string CHANNEL_ID = "my_notification_channel";
        internal static readonly int NOTIFICATION_ID = 100;

        private static App app;
        IContainer containerDependencies;

        public override void OnCreate()
        {
            base.OnCreate();
            // The static field is set first, so GetInstance returns this framework-created object
            // from here on; the channel is created last because it needs GetSystemService on this
            // context.
            app = this;
            InjectDependencies();
            CurrentPlatform.Init();
            CreateNotificationChannel();
        }

        public static App GetInstance
        {
            get
            {
                // Before OnCreate has run, the field is null and a plain new App is created and
                // cached. That object has not gone through OnCreate, so its container is built
                // lazily by GetResolver.
                if (app == null)
                {
                    app = new App();
                }
                return app;
            }
        }

        public void SetCurrentContext(Context context)
        {
            GetContext = context;
        }

        public Context GetContext { get; private set; }

        void InjectDependencies()
        {
            var setup = new Setup();
            containerDependencies = setup.CreateContainer();
        }

        public IContainer GetResolver
        {
            get
            {
                if (containerDependencies == null)
                {
                    InjectDependencies();
                }
                return containerDependencies;
            }
        }

        public bool IsPlayServicesAvailable()
        {
            // Returns true only when Google Play services report ConnectionResult.Success; every
            // other result code yields false.
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (resultCode != ConnectionResult.Success)
                return false;
            return true;
        }

        void CreateNotificationChannel()
        {
            // Notification channels exist only from API 26 (BuildVersionCodes.O); on older
            // versions the method returns without creating anything.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }


            var channel = new NotificationChannel(CHANNEL_ID, "FCM Notifications", NotificationImportance.Default)
            {
                Description = "Firebase Cloud Messages appear in this channel"
            };

            var notificationManager = (NotificationManager) GetSystemService(NotificationService);
            // Android allows creating a channel whose id already exists, so running this on every
            // start does not add duplicates.
            notificationManager.CreateNotificationChannel(channel);
        }
    }
}
