/*
 * Base fragment that keeps the context it is attached to and, on request, looks up the system
 * ConnectivityManager for subclasses to read from the protected field.
 */
using AndroidX.Fragment.App;
using Android.Content;
using Android.Locations;
using Android.Net;
using System;
using Android.OS;

namespace SyraVex.Droid.Fragments.Base
{
    public class BaseFragment : Fragment
    {
        Context context;
        protected ConnectivityManager connectivityManager;

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            this.context = context ?? throw new ArgumentNullException(nameof(context));
        }

        protected void GetConnectivityManager()
        {
            // Does nothing before OnAttach has stored a context, and fetches the service only
            // once; later calls keep the cached manager.
            if(context != null && connectivityManager == null)
            {
                connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            }
        }
        
    }
}
