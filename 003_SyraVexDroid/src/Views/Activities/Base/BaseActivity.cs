/*
 * Base for the app's activities. On creation it asks for the app permissions when they are
 * missing, keeps the connectivity manager, and registers a receiver for connectivity broadcasts.
 * On every resume it checks the session, and on destroy it removes the receiver. When the receiver
 * raises its event and INetworkManager reports a connection, pending records are checked and
 * synced if there are any. Each service is resolved from the App container at the moment it is
 * used.
 */
using Android.Content;
using Android.Content.PM;
using Android.Net;
using Android.OS;
using AndroidX.AppCompat.App;
using Autofac;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.DataAccess;
using SyraVex.Droid.App;
using SyraVex.Droid.Services;
using System;
using System.Threading.Tasks;

namespace SyraVex.Droid.Views.Activities.Base
{
    public class BaseActivity : AppCompatActivity
    {
        protected readonly int requestCodeSearchLocation = ValidatorsConstants.requestCodeSearchLocation;
        protected readonly int requestCodePermissionCamera = ValidatorsConstants.requestCodePermissionCamera;

        NetworkStatusBroadcastReceiver networkStatusBroadcastReceiver;
        protected ConnectivityManager connectivityManager;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The permission request runs before anything else in setup, but it does not wait for
            // the user's answer; the rest of OnCreate continues at once.
            CheckPermissions();
            GetConnectivityManager();
            // The receiver must exist before RegisterBroadcastReceiver runs, because that method
            // subscribes to the receiver's event and would throw a NullReferenceException on a
            // null field.
            GetBroadcastReceiver();
            RegisterBroadcastReceiver();
            SessionManager.checkPictureOptions();
        }

        void CheckPermissions()
        {
            var permissionManager = App.App.GetInstance.GetResolver.Resolve<IPermissionsManager>();

            if (!permissionManager.HasPermissions())
            {
                PermissionsManager.RequestPermissions(this);
            }
        }
        protected override void OnResume()
        {
            base.OnResume();
            // This runs on each resume, not only on creation, so coming back to an activity checks
            // the session again.
            ValidateCurrentSession();
        }

        /// <summary>
        /// Evaluates if there is a current Session
        /// </summary>
        public void ValidateCurrentSession()
        {
            // When ValidateSession returns true, the session is cleaned up with this activity as
            // context. A false result leaves everything as it is.
            if (SessionManager.ValidateSession())
            {
                SessionManager.SessionExpiredToClean(this);
            }
        }

        void GetConnectivityManager()
        {
            connectivityManager = (ConnectivityManager)GetSystemService(ConnectivityService);
        }

        void RegisterBroadcastReceiver()
        {
            networkStatusBroadcastReceiver.ConnectionStatusChanged += OnNetworkStatusChanged;
            RegisterReceiver(networkStatusBroadcastReceiver, new IntentFilter(ConnectivityManager.ConnectivityAction));
        }

        protected override void OnDestroy()
        {
            // Undoes both steps of RegisterBroadcastReceiver, so that neither the receiver nor the
            // system keeps the destroyed activity's handler alive.
            networkStatusBroadcastReceiver.ConnectionStatusChanged -= OnNetworkStatusChanged;
            UnregisterReceiver(networkStatusBroadcastReceiver);
            base.OnDestroy();
        }

        /// <summary>
        /// This is async void because it is an event handler. The receiver cannot await it, so an
        /// exception thrown during sync is raised on the UI context, not back to the sender.
        /// </summary>
        async void OnNetworkStatusChanged(object sender, EventArgs e)
        {
            var networkManager = App.App.GetInstance.GetResolver.Resolve<INetworkManager>();
            if (networkManager.CheckNetworkConnection())
            {
                await ValidateHasRecordsToSyncAsync();
            }
        }

        async Task ValidateHasRecordsToSyncAsync()
        {
            ISyncronizationManager SyncronizationManager = App.App.GetInstance.GetResolver.Resolve<ISyncronizationManager>();
            bool hasRecordsToSync = await SyncronizationManager.ValidateHasRecordsToAsync();
            // Sync runs only when records are pending, so a reconnect with nothing queued costs
            // just the check.
            if (hasRecordsToSync)
            {
                await SyncronizationManager.SyncAsync();
            }
        }
        void GetBroadcastReceiver()
        {
            networkStatusBroadcastReceiver = new NetworkStatusBroadcastReceiver();
        }
    }
}
