/*
 * Shared base for the dialog types.
 */
using Android.App;
using Android.Content;

namespace SyraVex.Droid.Widget.DialogsManager
{
    public class BaseDialogManager
    {
        /// <summary>
        /// Returns the builder, not a dialog, so each subclass can add its buttons before calling
        /// Create.
        /// </summary>
        protected AlertDialog.Builder CreateSimpleAlertDialog(Context context, string tittle, string message)
        {
            return new AlertDialog.Builder(context)
                .SetTitle(tittle)
                .SetMessage(message);
        }
    }
}
