/*
 * Builds an alert dialog whose only button closes it without running any code.
 */
using Android.App;
using Android.Content;

namespace SyraVex.Droid.Widget.DialogsManager.DialogsType
{
    public class SimpleDialog : BaseDialogManager
    {
        public Dialog CreateDialog(Context context, string tittle, string message, string tittleButton)
        {
            return CreateSimpleAlertDialog(context, tittle, message)
            .SetPositiveButton(tittleButton, (senderAlert, args) => { })
            .Create();
        }
    }
}
