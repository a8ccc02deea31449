/*
 * Hosts four screens behind a bottom navigation bar and swaps them into one content frame.
 * OnCreate binds the views, sets the tab titles and registers this activity as the tab listener,
 * creates the four fragments once, shows the home fragment, then initializes the Azure Mobile
 * Services platform. Every tab tap replaces the frame's content with one of those same fragment
 * instances and adds the swap to the back stack. The back key is overridden to do nothing, and
 * fragments calling OnFragmentBackPressed end up in that same empty override. If any setup step
 * throws, the message is shown in an alert and the remaining steps are skipped.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using CheeseBind;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using SyraVex.Droid.Fragments.IEventHandler;
using SyraVex.Droid.Fragments.MainMenu;
using SyraVex.Droid.Fragments.Messages;
using SyraVex.Droid.Fragments.Report;
using SyraVex.Droid.Fragments.Tutorials;
using SyraVex.Droid.Widget;
using Microsoft.WindowsAzure.MobileServices;
using AndroidX.AppCompat.Widget;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Core.Resources;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace SyraVex.Droid.Views.Activities.MainMenu
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
              Theme = "@style/AppTheme.NoActionBar")]
    public class MainMenuActivity : BaseActivity, IEventHandlerMainMenuActivity, NavigationBarView.IOnItemSelectedListener
    {
        /// <summary>
        /// Filled by Cheeseknife.Bind in OnCreate, so it is null until that call has run.
        /// </summary>
        [BindView(Resource.Id.bottomNavigationView)]
        BottomNavigationView bottomNavigationView;

        /// <summary>
        /// Created once in LoadFragments and reused on every tab selection, so switching back to a
        /// tab shows the same fragment object, not a new one.
        /// </summary>
        Fragment fragmentMainMenu, fragmentReport, fragmentTutorials, fragmentMessages;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The steps below run in order, and an exception stops at the failing step, which can
            // leave the activity only partly set up.
            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_main_menu);
                Cheeseknife.Bind(this);

                // Order matters: the tab listener needs the bound view, and LoadFragments must run
                // before CallDefaultFragment, or a null home fragment would be passed to Replace.
                InitBottomNavigationView();
                LoadFragments();
                CallDefaultFragment();
                CurrentPlatform.Init();
            }
            catch (Exception ex)
            {
                RunOnUiThread(() =>
                {
                    // Both buttons have empty handlers, so either one only dismisses the alert.
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Error");
                    alert.SetMessage("An error has occurred: " + ex.Message);
                    alert.SetPositiveButton("Accept", (sender, args) =>
                    {
                    });
                    alert.SetNegativeButton("Cancel", (sender, args) =>
                    {
                    });
                    alert.Show();
                });
            }

        }

        #region IEventHandlerMainMenuActivity implement
        /// <summary>
        /// Fragments call this to go back, but OnBackPressed below is overridden to do nothing, so
        /// the call has no effect.
        /// </summary>
        public void OnFragmentBackPressed()
        {
            OnBackPressed();
        }
        #endregion

        /// <summary>
        /// Tab titles come from MenuStrings and overwrite any titles in the menu resource;
        /// registering this activity as the listener routes taps to OnNavigationItemSelected.
        /// </summary>
        private void InitBottomNavigationView()
        {
            BottomNavigationViewHelper.SetShiftMode(bottomNavigationView);
            bottomNavigationView.Menu.FindItem(Resource.Id.navigation_menu).SetTitle(MenuStrings.Home);
            bottomNavigationView.Menu.FindItem(Resource.Id.navigation_report).SetTitle(MenuStrings.Report);
            bottomNavigationView.Menu.FindItem(Resource.Id.navigation_tutorials).SetTitle(MenuStrings.Tutorials);
            bottomNavigationView.Menu.FindItem(Resource.Id.navigation_feed).SetTitle(MenuStrings.News);
            bottomNavigationView.SetOnItemSelectedListener(this);

        }

        /// <summary>
        /// Replace removes whatever fragment is in contentFrame, and AddToBackStack(null) records
        /// every switch, so the back stack grows by one entry per tap, even when the same tab is
        /// tapped again.
        /// </summary>
        private void CallTransactionFragment(Fragment fragment)
        {

            SupportFragmentManager.BeginTransaction()
                .Replace(Resource.Id.contentFrame, fragment)
                .AddToBackStack(null)
                .Commit();
        }

        private void CallDefaultFragment()
        {
            CallTransactionFragment(fragmentMainMenu);
        }

        #region BottomNavigationViewEventHandler methods (Implements)
        /// <summary>
        /// Any id not matched below falls back to the home fragment; returning true in every case
        /// lets the bar mark the tapped item as selected.
        /// </summary>
        public bool OnNavigationItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.navigation_menu:
                    CallTransactionFragment(fragmentMainMenu);
                    break;
                case Resource.Id.navigation_report:
                    CallTransactionFragment(fragmentReport);
                    break;
                case Resource.Id.navigation_tutorials:
                    CallTransactionFragment(fragmentTutorials);
                    break;
                case Resource.Id.navigation_feed:
                    CallTransactionFragment(fragmentMessages);
                    break;
                default:
                    CallTransactionFragment(fragmentMainMenu);
                    break;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Not calling the base method disables the system back key, so it neither pops the
        /// fragment back stack nor finishes the activity.
        /// </summary>
        public override void OnBackPressed()
        {
            //No action required
        }

        /// <summary>
        /// Lets a fragment install its own toolbar as this activity's action bar.
        /// </summary>
        public void SetSupportActionBarFragment(Toolbar toolbar)
        {
            SetSupportActionBar(toolbar);
        }

        private void LoadFragments()
        {
            fragmentMainMenu = new MainMenuFragment(this);
            fragmentReport = new ReportsFragment(this);
            fragmentTutorials = new TutorialsFragment(this);
            fragmentMessages = new MessagesFragment(this);
        }

        /// <summary>
        /// Sets the activity title from a string resource id supplied by a fragment.
        /// </summary>
        public void SetTittleSupportActionBarFragment(int resourceStringId)
        {
            this.SetTitle(resourceStringId);
        }
    }
}
