/*
 * Builds an alert dialog with a positive button and a negative button, each running its own
 * caller-supplied action.
 */
using System;
using Android.App;
using Android.Content;

namespace SyraVex.Droid.Widget.DialogsManager.DialogsType
{
    public class DialogMultiOptions : BaseDialogManager
    {
        public Dialog CreateDialog(Context context, string tittle, string message, string tittlePositiveButton, string tittleNeggativeButton,
            Action possitiveAction, Action neggativeAction)
        {
            // The dialog is created but not shown, so the caller must call Show. Each action runs
            // from the button's click handler.
            return CreateSimpleAlertDialog(context, tittle, message)
            .SetPositiveButton(tittlePositiveButton, (senderAlert, args) => { possitiveAction.Invoke(); })
            .SetNegativeButton(tittleNeggativeButton, (senderAlert, args) => { neggativeAction.Invoke(); })
            .Create();
        }
    }
}
