// Stand-in for the floating-action-button widgets of the FAB library binding (com.github.clans.fab):
// a menu that starts closed with its buttons hidden and opens or closes when clicked, and its buttons.
// 001's TypeMap maps the Java names to these classes.
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Clans.FabLib
{
    public class FloatingActionButton : ImageView
    {
        public FloatingActionButton(Context context) : base(context)
        {
            Clickable = true;
        }
    }

    public class FloatingActionMenu : ViewGroup
    {
        private bool opened;

        public FloatingActionMenu(Context context) : base(context)
        {
            Click += (sender, e) => Show(!opened);
        }

        public override void AddView(View child)
        {
            base.AddView(child);
            child.Visibility = opened ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The animate argument is ignored and the buttons hide at once, whereas the library
        /// animates the close when it is true.
        /// </summary>
        public void Close(bool animate)
        {
            Show(false);
        }

        private void Show(bool open)
        {
            opened = open;
            for (var i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Visibility = open ? ViewStates.Visible : ViewStates.Gone;
            }
        }
    }
}
