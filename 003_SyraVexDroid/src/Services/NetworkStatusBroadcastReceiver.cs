/*
 * Raises ConnectionStatusChanged, with empty arguments, for each connectivity-change broadcast it
 * receives. Subscribers must read the network state themselves.
 */
using System;
using Android.Content;
using Android.Net;

namespace SyraVex.Droid.Services
{
    public class NetworkStatusBroadcastReceiver : BroadcastReceiver
    {
        public event EventHandler ConnectionStatusChanged;

        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == ConnectivityManager.ConnectivityAction)
            {
                ConnectionStatusChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
