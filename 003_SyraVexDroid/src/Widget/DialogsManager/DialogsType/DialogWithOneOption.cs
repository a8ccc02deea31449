/*
 * Builds an alert dialog with a single positive button that runs the given action when tapped.
 */
using System;
using Android.App;
using Android.Content;

namespace SyraVex.Droid.Widget.DialogsManager.DialogsType
{
    public class DialogWithOneOption : BaseDialogManager
    {
        public Dialog CreateDialog(Context context, string tittle, string message, string tittlePositiveButton, Action possitiveAction)
        {
            // Only Create is called, so showing the dialog is left to the caller.
            return CreateSimpleAlertDialog(context, tittle, message)
                .SetPositiveButton(tittlePositiveButton, (senderAlert, args) => { possitiveAction.Invoke(); })
                .Create();
        }
    }
}
