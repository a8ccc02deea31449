/*
 * Reports whether the device has a connected network, using a ConnectivityManager that the
 * constructor obtains once from the application context.
 */
using Android.App;
using Android.Content;
using Android.Net;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Droid.Platform
{
    public class NetworkService : INetworkManager
    {
        internal readonly ConnectivityManager connectivityManager;
        public NetworkService()
        {
            connectivityManager = (ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
        }
        public bool CheckNetworkConnection()
        {
            // A null ActiveNetworkInfo means there is no default network, so the check
            // short-circuits to false before IsConnected is read.
            return connectivityManager.ActiveNetworkInfo != null && connectivityManager.ActiveNetworkInfo.IsConnected;
        }
    }
}
