/*
 * Android implementation of the crash analytics platform interface.
 */
using Android.App;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Droid.Services
{
    public class CrashAnalitycsManager : ICrashAnalitycs
    {
        public void InitialiceService()
        {
        }
    }
}
