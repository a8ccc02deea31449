/*
 * Signs a user in and loads setup data before moving on to the location screen or the admin menu.
 * A saved session skips the form entirely. Otherwise a bottom sheet holds the credentials form.
 * Submitting it runs a chain of calls: login returns a token, which is saved as the user; then
 * parameters load; then the installed version is compared with the published one. Users with the
 * checked role go to the admin menu, and everyone else loads categories and then opens the
 * location screen. While the update dialog is showing, navigation waits until it is dismissed and
 * then runs the same callback again.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.CoordinatorLayout.Widget;
using AndroidX.Lifecycle;
using CheeseBind;
using Google.Android.Material.BottomSheet;
using Google.Android.Material.TextField;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.Services;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Droid.Views.Activities.Location;
using SyraVex.Droid.ViewModels;
using Xamarin.Essentials;
using Android.Widget;
using Autofac;
using Java.Lang;
using SyraVex.Droid.Activities.AdminUser;
using Android.Content;
using Environment = System.Environment;
using SyraVex.Droid.App;
using SyraVex.Droid.Widget.DialogsManager.DialogsType;



namespace SyraVex.Droid.Views.Activities.Login
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan)]
    public class LoginActivity : BaseActivity, View.IOnTouchListener, View.IOnLongClickListener, IDialogInterfaceOnShowListener
    {
        /// <summary>
        /// Settings are read by key for both the published app version and the support phone
        /// number.
        /// </summary>
        readonly SettingsDomain settingsDomain = App.App.GetInstance.GetResolver.Resolve<SettingsDomain>();
        readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        readonly IPhoneService phoneService = App.App.GetInstance.GetResolver.Resolve<IPhoneService>();

        #region ButterKnife

        [BindView(Resource.Id.activity_login_linearlayout_button_login)]
        readonly LinearLayout LinearLayoutButtonLogin;

        [BindView(Resource.Id.progressBar)]
        readonly ProgressBar progressBar;

        [BindView(Resource.Id.activity_login_textview_login)]
        readonly TextView TextViewLogin;

        [BindView(Resource.Id.bottomSheetBehavior)]
        readonly FrameLayout FrameLayoutBottomSheetBehavior;

        [BindView(Resource.Id.edit_text_user_email)]
        readonly TextInputLayout EditTextUserEmail;

        [BindView(Resource.Id.text_input_edit_text_email)]
        readonly TextInputEditText TextInputEditTextEmail;

        [BindView(Resource.Id.edit_text_password)]
        readonly TextInputLayout EditTextPassword;

        [BindView(Resource.Id.text_input_edit_text_password)]
        readonly TextInputEditText TextInputEditTextPassword;

        [BindView(Resource.Id.edit_text_forgot_password)]
        readonly EditText EditTextForgotYourPassword;

        [BindView(Resource.Id.activity_location_textview_caution_message)]
        readonly TextView TextViewCautionMessage;

        [BindView(Resource.Id.activity_login_textview_check_box_clock)]
        readonly CheckBox CheckBoxPersonIsAtWorkClockIn;

        [BindView(Resource.Id.button_login_action)]
        readonly Button ButtonLoginAction;

        [BindView(Resource.Id.login_coordinator_content)]
        readonly CoordinatorLayout coordinatorLayoutContentLogin;

        [BindView(Resource.Id.activity_login_textview_version_app)]
        readonly TextView TextViewAppVersion;

        #endregion

        #region Variables

        /// <summary>
        /// Created from the FrameLayout in CreateBottomSheetDialog, which must run before either
        /// state setter is used.
        /// </summary>
        BottomSheetBehavior BottomSheetViewContentLogin;
        LoginViewModel loginViewModel;
        ParametersViewModel parametersViewModel;
        CategoriesViewModel categoriesViewModel;

        /// <summary>
        /// The email and password are captured when the form is submitted, so OnLoginSuccess can
        /// store them beside the returned token.
        /// </summary>
        string email;
        string password;
        string phoneNumber;
        
        /// <summary>
        /// Null until a version mismatch is found. Once it is set, CheckVersion never builds a
        /// second dialog for this activity instance.
        /// </summary>
        Dialog updateVersionDialog;

        #endregion

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_login);
            Cheeseknife.Bind(this);

            // Autologin may start another activity and call Finish, but OnCreate still runs the
            // remaining setup afterward.
            Autologin();
            InitViewModels();
            GetPhoneNumber();
            CreateBottomSheetDialog();
            AddTexts();
            AddListeners();
            
            // The form starts hidden and is revealed only through the login button layout's click
            // handler.
            SetStateBottomSheetViewLoginHidden();
            SetVersionLabel();
        }

        void CheckVersion()
        {
            // Reads the published version from stored settings and checks it against the installed
            // one.
            var publishedVersion = settingsDomain.GetSettingsByKey(ParametersSettingsConstants.AppVersionA);

            CheckVersion(publishedVersion);
        }

        void SetVersionLabel()
        {
            TextViewAppVersion.SetText("Version: " + AppInfo.VersionString + " Build: " + AppInfo.BuildString, null);
        }

        void CheckVersion(string publishedVersion)
        {
            // Skipped when the activity is finishing or a dialog already exists, so at most one
            // update prompt is created.
            if (!IsFinishing && updateVersionDialog == null)
            {
                var currentAppVersion = AppInfo.VersionString;

                // This is plain string inequality. Any difference, including a newer installed
                // build or a missing setting, shows the prompt.
                if (currentAppVersion != publishedVersion)
                {
                    var warningDialogBuilder = new AlertDialog.Builder(this);
                    warningDialogBuilder.SetMessage("You don't seem to have your app updated, go to Play Store and update it!");
                    // The only button opens the store listing in an external browser. Clicking an
                    // AlertDialog button also dismisses the dialog, which fires any DismissEvent
                    // handlers that were added.
                    warningDialogBuilder.SetNegativeButton(GeneralStrings.Ok,
                        async (senderAlert, args) =>
                        {
                            var playStoreLink = "https://play.google.com/store/apps/details?id=co.com.kendalfloral.syravex_droid";
                            await Browser.OpenAsync(playStoreLink, BrowserLaunchMode.External);
                        });

                    updateVersionDialog = warningDialogBuilder.Create();
                    warningDialogBuilder.Dispose();
                    // With outside touches not cancelling it, the dialog can only be closed
                    // through its button or back.
                    updateVersionDialog.SetCanceledOnTouchOutside(false);

                    if (!IsFinishing)
                        updateVersionDialog.Show();
                }
            }
        }

        /// <summary>
        /// An empty override, so back does nothing on this screen.
        /// </summary>
        public override void OnBackPressed() { }

        void AddTexts()
        {
            TextViewLogin.Text = LoginStrings.loginButton;
            EditTextUserEmail.Hint = LoginStrings.usernameTittle;
            EditTextPassword.Hint = LoginStrings.passwordTittle;
            EditTextForgotYourPassword.Text = LoginStrings.forgotPasswordTittle;
            TextViewCautionMessage.Text = LoginStrings.informationUserClockIn;
            CheckBoxPersonIsAtWorkClockIn.Text = LoginStrings.confirmationUserClockIn;
            ButtonLoginAction.Text = LoginStrings.loginButton;
        }

        void AddListeners()
        {
            LinearLayoutButtonLogin.Click += SetStateBottomSheetViewLoginExtend;
            EditTextForgotYourPassword.Click += MakeCall;
            // A touch anywhere on the content reaches OnTouch, which opens the sheet; long clicks
            // are consumed by OnLongClick.
            coordinatorLayoutContentLogin.SetOnTouchListener(this);
            coordinatorLayoutContentLogin.SetOnLongClickListener(this);
        }

        void MakeCall(object sender, System.EventArgs e)
        {
            // With no phone number in settings, a dialog asks the user to contact human resources
            // instead of dialling.
            if (string.IsNullOrEmpty(phoneNumber))
            {
                new SimpleDialog().CreateDialog(this, GeneralStrings.Warning, LoginStrings.pleaseContactHumanResources,
                    GeneralStrings.Ok).Show();
                return;
            }
            phoneService.MakeCall(phoneNumber);
        }

        void ShowResponseError()
        {
            HideProgressBar();
            EnableButtonLogin();
            Toast.MakeText(this, GeneralStrings.ErrorMessage, ToastLength.Long).Show();
        }

        [OnClick(Resource.Id.button_login_action)]
        void ButtonLoginActionOnClick(object sender, System.EventArgs e)
        {
            // The validator returns an empty or null string when the email, password and clock-in
            // checkbox are all valid. Otherwise it returns the message to show.
            var loginValidator =
                LoginValidators.IsNullOrEmpty(TextInputEditTextEmail.Text, TextInputEditTextPassword.Text,
                    CheckBoxPersonIsAtWorkClockIn.Checked);

            if (string.IsNullOrEmpty(loginValidator))
            {
                email = TextInputEditTextEmail.Text;
                password = TextInputEditTextPassword.Text;
                loginViewModel.SetParams(TextInputEditTextEmail.Text, TextInputEditTextPassword.Text);
                // Starts the login request; the result arrives in OnLoginSuccess or OnLoginError.
                loginViewModel.InitObserver();
                ShowProgressBar();
            }
            else
            {
                new SimpleDialog().CreateDialog(this, GeneralStrings.Warning, loginValidator, GeneralStrings.Ok).Show();
            }
        }



        void CreateBottomSheetDialog()
        {
            BottomSheetViewContentLogin = BottomSheetBehavior.From(FrameLayoutBottomSheetBehavior);
        }

        void SetStateBottomSheetViewLoginExtend(object sender, System.EventArgs e)
        {
            BottomSheetViewContentLogin.State = BottomSheetBehavior.StateExpanded;
        }

        void SetStateBottomSheetViewLoginHidden()
        {
            BottomSheetViewContentLogin.State = BottomSheetBehavior.StateHidden;
        }

        void HideControlLoginButtonViewBottomSheet()
        {
            LinearLayoutButtonLogin.Visibility = ViewStates.Gone;
        }



        void ShowProgressBar()
        {
            progressBar.Visibility = ViewStates.Visible;
        }

        void HideProgressBar()
        {
            progressBar.Visibility = ViewStates.Gone;
        }

        void EnableButtonLogin()
        {
            ButtonLoginAction.Enabled = true;
        }

        void Autologin()
        {
            // Auto-login needs a session in preferences while SessionManager.ValidateSession
            // returns false.
            if (sharedPreferences.ValidateSession() && !SessionManager.ValidateSession())
            {
                // Users whose saved roles include the checked role string go to the admin menu;
                // all others go to the location screen.
                if (sharedPreferences.GetUser().Role.Count() > 0 && sharedPreferences.GetUser().Role.Contains("Alreza.App.Analyst"))
                {
                    using (Intent changeActivityIntent = new Intent(this, typeof(AdminMenuActivity)))
                    {
                        StartActivity(changeActivityIntent);
                    }
                    Finish();
                }
                else
                {
                    using (var changeActivityIntent = new Intent(this, typeof(LocationActivity)))
                        StartActivity(changeActivityIntent);
                    Finish();
                }


            }
        }

        void InitViewModels()
        {
            // A local manager; each view model is tied to this activity and registered with its
            // own success and error callbacks.
            var viewModelManager = new ViewModelManager();
            loginViewModel = ViewModelProviders.Of(this).Get(Class.FromType(typeof(LoginViewModel))) as LoginViewModel;
            viewModelManager.AddViewModel<TokenModel>(loginViewModel, OnLoginSuccess, OnLoginError);
            parametersViewModel = ViewModelProviders.Of(this).Get(Class.FromType(typeof(ParametersViewModel))) as ParametersViewModel;
            viewModelManager.AddViewModel<ParametersModel>(parametersViewModel, OnParametersSuccess, OnParametersError);
            categoriesViewModel = ViewModelProviders.Of(this).Get(Class.FromType(typeof(CategoriesViewModel))) as CategoriesViewModel;
            viewModelManager.AddViewModel<DataCategoryModel>(categoriesViewModel, OnCategoriesSuccess, OnCategoriesError);
        }

        void GetPhoneNumber()
        {
            // Read once at creation; MakeCall uses the stored value.
            phoneNumber = settingsDomain.GetSettingsByKey(ParametersSettingsConstants.TorvovioNumber);
        }

        void OnLoginError(System.Exception obj)
        {
            HideProgressBar();
            EnableButtonLogin();
            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }


        void OnLoginSuccess(TokenModel obj)
        {

            // The user, with the current time as LastSync, is saved before the parameters request,
            // because OnParametersSuccess reads it back from preferences.
            UserModel userModel = new UserModel()
            {
                Email = email,
                Password = password,
                TokenType = obj.TokenType,
                AccessToken = obj.AccessToken,
                LastSync = System.DateTime.Now,
                Role = obj.Role
            };
            sharedPreferences.SaveUser(userModel);
            sharedPreferences.SaveStartDateSession(System.DateTime.Now);


            // The parameters request is authorised with the token just received.
            parametersViewModel.SetParams(obj.TokenType, obj.AccessToken);
            parametersViewModel.InitObserver();
        }

        void OnParametersSuccess(ParametersModel obj)
        {
            var userModel = sharedPreferences.GetUser();

            // The version is checked only after parameters load, so the update prompt can appear
            // mid-chain.
            CheckVersion();

            if (userModel.Role.Count() > 0 && userModel.Role.Contains("Alreza.App.Analyst"))
            {
                // Example: the versions differ, so the dialog shows and this returns. When the
                // user taps OK, the dialog is dismissed and this method runs again. The dialog is
                // no longer showing and the guard in CheckVersion blocks a second one, so the
                // admin menu opens.
                if (updateVersionDialog != null && updateVersionDialog.IsShowing)
                {
                    updateVersionDialog.DismissEvent += (sender, args) => OnParametersSuccess(obj);
                    return;
                }
                using (Intent changeActivityIntent = new Intent(this, typeof(AdminMenuActivity)))
                {
                    StartActivity(changeActivityIntent);
                }
                Finish();
            }
            else
            {
                // Users without the checked role continue to the categories request with the saved
                // token.
                categoriesViewModel.SetParams(userModel.TokenType, userModel.AccessToken);
                categoriesViewModel.InitObserver();
            }

        }

        void OnParametersError(System.Exception obj)
        {
            // Parameter and category failures both show a generic message rather than the
            // exception text.
            ShowResponseError();
        }

        void OnCategoriesError(System.Exception obj)
        {
            ShowResponseError();
        }

        public bool OnLongClick(View v)
        {
            // Returning true consumes the long click.
            return true;
        }

        void OnCategoriesSuccess(DataCategoryModel obj)
        {
            HideProgressBar();
            EnableButtonLogin();
            Console.WriteLine(obj);
            // The same deferral as in OnParametersSuccess: the spinner is already hidden, and
            // navigation reruns this method after the update dialog is dismissed.
            if (updateVersionDialog != null && updateVersionDialog.IsShowing)
            {
                updateVersionDialog.DismissEvent += (sender, args) => OnCategoriesSuccess(obj);
                return;
            }
            StartActivity(typeof(LocationActivity));
            Finish();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Any touch on the content triggers the login layout's click handler, which opens the
            // sheet, then hides that layout; returning true consumes the touch.
            LinearLayoutButtonLogin.PerformClick();
            HideControlLoginButtonViewBottomSheet();
            return true;
        }
        /// <summary>
        /// Disables the update dialog's positive button; the cast assumes updateVersionDialog is a
        /// non-null AlertDialog when this is called.
        /// </summary>
        public void OnShow(IDialogInterface dialog)
        {
            ((AlertDialog)updateVersionDialog).GetButton((int)DialogButtonType.Positive).Enabled = false;
        }

    }
}
