/*
 * Only stores the success and error callbacks in the view model; it does not start loading.
 */
using System;

namespace SyraVex.Droid.ObservableViewModel
{
    public class ViewModelManager
    {
        public void AddViewModel<T>(BaseViewModel<T> viewModel, Action<T> onSuccess, Action<Exception> onError)
        {
            viewModel.SetCallbacks(onSuccess, onError);
        }
    }
}
