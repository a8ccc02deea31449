/*
 * Makes the first child of a bottom navigation view show labels on every item, then rebuilds the
 * menu so the change takes effect.
 */
using Android.Views;
using Google.Android.Material.BottomNavigation;

namespace SyraVex.Droid.Widget
{
    public static class BottomNavigationViewHelper
    {
        public static void SetShiftMode(ViewGroup bottomNavigationView)
        {
            try
            {
                // A null view is silently skipped.
                if (bottomNavigationView != null)
                {
                    var menu = bottomNavigationView.GetChildAt(0) as BottomNavigationMenuView;
                    menu.LabelVisibilityMode = Google.Android.Material.Navigation.NavigationBarView.LabelVisibilityLabeled;
                    // Without rebuilding, the new label mode would not reach the item views.
                    menu.BuildMenuView();
                }
            }
            catch (Java.Lang.IndexOutOfBoundsException)
            {
            }
        }
    }
}
