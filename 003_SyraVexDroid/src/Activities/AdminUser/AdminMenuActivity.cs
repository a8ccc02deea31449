/*
 * Shows the admin home screen: it reads the logged-in user from preferences and greets them with a
 * name taken from their access token. It also routes each menu option to its own screen. The
 * invoices and pictures options both open ResultAdminActivity and differ only in the "isInvoice"
 * extra, which that screen uses as its title and to choose the file type it fetches. Logout clears
 * the stored session and returns to the login screen. The back button is disabled.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Droid.Views.Activities.Login;
using Java.Lang;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using SyraVex.Droid.ViewModels;
using System;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.Activities.Reports;

namespace SyraVex.Droid.Activities.AdminUser
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AdminMenuActivity : BaseActivity
    {
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();

        [BindView(Resource.Id.textview_first_letter)]
        private readonly TextView textviewFirstLetterName;

        [BindView(Resource.Id.textview_hello)]
        private readonly TextView textviewHelloName;

        private UserModel userModel;

        public AdminMenuActivity() { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_admin_menu);

            Cheeseknife.Bind(this);
            // GetUser must run before the two text assignments below, because both read
            // userModel.AccessToken.
            GetUser();

            // The decoded username is cut with Substring, using the two ValidatorsConstants values
            // as start index and length. A username shorter than start plus length makes Substring
            // throw ArgumentOutOfRangeException, and OnCreate does not catch it.
            textviewFirstLetterName.Text = LoginValidators.GetUsernameByToken(userModel.AccessToken).
                Substring(ValidatorsConstants.initialIndexFirstLetterUsername, ValidatorsConstants.finalIndexLetterUsername);
            // The full decoded username is appended to the localized greeting prefix.
            textviewHelloName.Text = LocationStrings.helloName + LoginValidators.GetUsernameByToken(userModel.AccessToken);
        }

        /// <summary>
        /// Send to inovices
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [OnClick(Resource.Id.linearlayout_option_invoices)]
        private void LinearlayoutOptionInvoicesOnClick(object sender, EventArgs e)
        {
            using (Intent intent = new Intent(this, typeof(ResultAdminActivity)))
            {
                // ResultAdminActivity compares this value with the exact string "Invoice" to
                // request file type 1. It also shows the value as its title.
                intent.PutExtra("isInvoice", "Invoice");
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Logout and start the login activity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [OnClick(Resource.Id.constraintlayout_logout)]
        private void LinearlayoutOptionLogoutOnClick(object sender, EventArgs e)
        {
            // The dialog gets CloseSession as the confirm action and an empty lambda as the cancel
            // action, so cancelling only closes the dialog.
            new Widget.DialogsManager.DialogsType.DialogMultiOptions().CreateDialog(this, GeneralStrings.Warning, "Are you sure you want to Logout?", "Logout", GeneralStrings.Cancel, CloseSession, () => { }).Show();
        }

        /// <summary>
        /// Close session and start the login activity
        /// </summary>
        private void CloseSession()
        {
            // The stored session is cleared before navigation, so the login screen starts with no
            // user.
            sharedPreferences.Logout();
            Intent loginActivity = new Intent(this, typeof(Views.Activities.Login.LoginActivity));
            // ClearTop and SingleTop together make an existing LoginActivity in the task come to
            // the front. The activities above it are removed, and that instance receives the
            // intent instead of being recreated. Finish then removes this menu as well.
            loginActivity.SetFlags(ActivityFlags.ClearTop);
            loginActivity.AddFlags(ActivityFlags.SingleTop);
            StartActivity(loginActivity);
            Finish();
        }

        /// <summary>
        /// Send to pictures
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [OnClick(Resource.Id.linearlayout_option_pictures)]
        private void LinearlayoutOptionPicturesOnClick(object sender, EventArgs e)
        {
            using (Intent intent = new Intent(this, typeof(ResultAdminActivity)))
            {
                // Any value other than "Invoice" leads ResultAdminActivity to request file type 2.
                intent.PutExtra("isInvoice", "Cooler Pictures");
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Send to reports
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [OnClick(Resource.Id.linearlayout_option_reports)]
        private void LinearlayoutOptionReportsOnClick(object sender, EventArgs e)
        {
            using (Intent intent = new Intent(this, typeof(ReportsAdminActivity)))
            {
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Funcion para conseguir el usuario logueado
        /// </summary>
        private void GetUser()
        {
            userModel = sharedPreferences.GetUser();
        }

        /// <summary>
        /// The override leaves the body empty, so the back button does nothing here and logout is
        /// the only way out of this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }
    }
}
