/*
 * Checks and requests the app's fixed set of runtime permissions. HasPermissions tests each entry
 * of the shared array, and RequestPermissions asks an activity for all of them at once under one
 * request code.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Droid.Services
{
    public class PermissionsManager : IPermissionsManager
    {
        /// <summary>
        /// Both methods read this array, so an entry added here is both checked and requested.
        /// </summary>
        public static readonly string[] permissions = new string[]{
                Manifest.Permission.Internet,
                Manifest.Permission.AccessWifiState,
                Manifest.Permission.AccessNetworkState,
                Manifest.Permission.CallPhone,
                Manifest.Permission.AccessCoarseLocation,
                Manifest.Permission.AccessFineLocation,
                Manifest.Permission.WriteExternalStorage
         };

        /// <summary>
        /// The activity's permission-result callback receives this code, which lets it match the
        /// answer to this request.
        /// </summary>
        public static readonly int requestCodePermissionAll = ValidatorsConstants.requestCodePermissionAll;

        /// Function validateHasPermission.
        /// <returns> Boolean. </returns>
        public bool HasPermissions()
        {
            Context context = Application.Context;

            // Below Android 6.0 (API 23), permissions are granted at install, so the loop is
            // skipped and the method returns true. A null context also skips the loop.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M && context != null && permissions != null)
            {
                foreach (string permission in permissions)
                {
                    if (ContextCompat.CheckSelfPermission(context, permission) != (int)Permission.Granted)
                    {
                        // The method returns at the first permission that is not granted, so a
                        // single denied entry makes the whole result false.
                        return false;
                    }
                }
            }

            return true;
        }

        /// Function RequestPermissions.
        public static void RequestPermissions(Activity activity)
        {
            ActivityCompat.RequestPermissions(activity, permissions, requestCodePermissionAll);
        }
    }
}
