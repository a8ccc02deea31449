/*
 * Base for view models that compute one result on a thread-pool thread and post it, or the thrown
 * exception, to callbacks on the Android main looper. The posted lambdas read the callback fields
 * only when they run, so SetCallbacks must come first. Each InitObserver call starts another load.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using AndroidX.Lifecycle;

namespace SyraVex.Droid.ObservableViewModel
{
    public abstract class BaseViewModel<T> : ViewModel
    {
        private Action<T> onSuccess;
        private Action<Exception> onError;

        protected abstract T LoadInBackground();

        internal void SetCallbacks(Action<T> onSuccess, Action<Exception> onError)
        {
            this.onSuccess = onSuccess;
            this.onError = onError;
        }

        public void InitObserver()
        {
            Task.Run(() =>
            {
                try
                {
                    T result = LoadInBackground();
                    new Handler(Looper.MainLooper).Post(() => onSuccess(result));
                }
                catch (Exception exception)
                {
                    new Handler(Looper.MainLooper).Post(() => onError(exception));
                }
            });
        }
    }
}
