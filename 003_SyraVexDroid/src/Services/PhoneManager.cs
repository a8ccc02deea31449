/*
 * Opens the system dialer with the given number filled in, and the user places the call from
 * there.
 */
using Android.App;
using Android.Content;
using Android.Net;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Droid.Services
{
    public class PhoneManager : IPhoneService
    {
        private const string TEL = "tel:";

        public void MakeCall(string phoneNumber)
        {
            // Encode escapes characters in the number before it is appended to the tel: scheme.
            Uri number = Uri.Parse(TEL + Uri.Encode(phoneNumber));
            Intent intent = new Intent(Intent.ActionDial, number);
            // The intent is started from the application context rather than an activity, which
            // requires NewTask.
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
