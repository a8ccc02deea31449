/*
 * Contract for the activity hosting the fragments: a back-press hook, installing a toolbar as the
 * support action bar, and setting its title from a string resource id.
 */
namespace SyraVex.Droid.Fragments.IEventHandler
{
    public interface IEventHandlerMainMenuActivity
    {
        void OnFragmentBackPressed();
        void SetSupportActionBarFragment(AndroidX.AppCompat.Widget.Toolbar toolbar);
        void SetTittleSupportActionBarFragment(int resourceStringId);
    }
}
