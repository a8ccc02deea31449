/*
 * Main menu screen shown after login. It greets the user by the name taken from the stored access
 * token, shows the selected store, and offers five options that each start another activity.
 * Before continuing, inventory, outs and audits clear the locally held inventory, outs and audits
 * data when the stored update store differs from the current store or the session date is not
 * today. Every option then checks the store confirmation flag and either opens its activity or
 * goes to the cooler screen first. The close-session menu item logs out, clears local data and
 * returns to login, and asks for confirmation when data is still pending.
 */
using AndroidX.AppCompat.Widget;
using AndroidX.Fragment.App;
using CheeseBind;
using Autofac;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.Fragments.Base;
using SyraVex.Droid.Views.Activities.Cooler;
using SyraVex.Droid.Widget.DialogsManager.DialogsType;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Droid.Views.Activities.Login;
using Android.Content;
using SyraVex.Droid.Fragments.IEventHandler;
using SyraVex.Droid.Views.Activities.Inventory;
using SyraVex.Droid.Views.Activities.Outs;
using SyraVex.Droid.Views.Activities.Audits;
using SyraVex.Droid.Activities.Invoices;
using SyraVex.Droid.Activities.DisplayPictures;

namespace SyraVex.Droid.Fragments.MainMenu
{
    public class MainMenuFragment : BaseFragment
    {
        /// <summary>
        /// Set only by the one-argument constructor; when it is null, InitToolbar falls back to the
        /// host activity.
        /// </summary>
        readonly IEventHandlerMainMenuActivity eventHandlerMainMenuActivity;
        private UserModel userModel;
        /// <summary>
        /// These field initializers run when the fragment object is constructed, before OnAttach,
        /// so the App singleton's container must be obtainable at that point; GetResolver builds it
        /// on first use if needed.
        /// </summary>
        readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        InventoryDomain inventoryDomain = App.App.GetInstance.GetResolver.Resolve<InventoryDomain>();
        OutsDomain outsDomain = App.App.GetInstance.GetResolver.Resolve<OutsDomain>();
        readonly AuditsDomain auditsDomain = App.App.GetInstance.GetResolver.Resolve<AuditsDomain>();

        [BindView(Resource.Id.toolbar)]
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;
        [BindView(Resource.Id.textview_first_letter_name)]
        readonly TextView textviewFirstLetterName;
        [BindView(Resource.Id.textview_hello_name)]
        readonly TextView textviewHelloName;
        [BindView(Resource.Id.textview_caution_message)]
        readonly TextView textviewCautionMessage;
        [BindView(Resource.Id.textview_caution_message_place)]
        readonly TextView textviewCautionMessagePlace;
        [BindView(Resource.Id.textview_what_do_you_want)]
        readonly TextView textviewWhatDoYouWant;
        [BindView(Resource.Id.linearlayout_option_inventory)]
        readonly LinearLayout linearlayoutOptionInventory;
        [BindView(Resource.Id.textview_tittle_inventory)]
        readonly TextView textviewTittleInventory;
        [BindView(Resource.Id.textview_description_inventory)]
        readonly TextView textviewDescriptionInventory;
        [BindView(Resource.Id.linearlayout_option_outs)]
        readonly LinearLayout linearlayoutOptionOuts;
        [BindView(Resource.Id.textview_tittle_outs)]
        readonly TextView textviewTittleOuts;
        [BindView(Resource.Id.textview_description_outs)]
        readonly TextView textviewDescriptionOuts;
        [BindView(Resource.Id.linearlayout_option_audits)]
        readonly LinearLayout linearlayoutOptionAudits;
        [BindView(Resource.Id.textview_tittle_audits)]
        readonly TextView textviewTittleAudits;
        [BindView(Resource.Id.textview_description_audits)]
        readonly TextView textviewDescriptionAudits;
        [BindView(Resource.Id.linearlayout_option_invoices)]
        readonly LinearLayout linearlayoutOptionInvoices;
        [BindView(Resource.Id.textview_tittle_invoices)]
        readonly TextView textviewTittleInvoices;
        [BindView(Resource.Id.textview_description_invoices)]
        readonly TextView textviewDescriptionInvoices;
        [BindView(Resource.Id.linearlayout_option_pictures)]
        readonly LinearLayout linearlayoutOptionPictures;
        [BindView(Resource.Id.textview_tittle_pictures)]
        readonly TextView textviewTittlePictures;
        [BindView(Resource.Id.textview_description_pictures)]
        readonly TextView textviewDescriptionPictures;

        /// <summary>
        /// Android recreates fragments through the public parameterless constructor, so both
        /// constructors exist; an instance made that way has no event handler.
        /// </summary>
        public MainMenuFragment(IEventHandlerMainMenuActivity eventHandlerMainMenuActivity)
        {
            this.eventHandlerMainMenuActivity = eventHandlerMainMenuActivity;
        }

        public MainMenuFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_main_menu, container, false);
            // Views must be bound by Cheeseknife before InitToolbar and AddTexts touch them.
            // GetUser must run before AddTexts because AddTexts reads userModel.AccessToken.
            // HasOptionsMenu makes the host call OnCreateOptionsMenu for this fragment.
            Cheeseknife.Bind(this, view);
            HasOptionsMenu = true;
            InitToolbar();
            GetUser();
            AddTexts();
            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Runs every time the fragment returns to the foreground, so the inventory, outs and
            // audits rows are clickable again after coming back from another activity; the
            // invoices and pictures rows are not touched.
            EnableAllOptions();
        }
        private void AddTexts()
        {
            // LoginValidators decodes the username from the access token. Substring takes a start
            // index and a length, so it throws ArgumentOutOfRangeException if the name is shorter
            // than the range the two constants describe.
            textviewFirstLetterName.Text = LoginValidators.GetUsernameByToken(userModel.AccessToken).Substring(ValidatorsConstants.initialIndexFirstLetterUsername, ValidatorsConstants.finalIndexLetterUsername);
            textviewHelloName.Text = string.Concat(LocationStrings.helloName, LoginValidators.GetUsernameByToken(userModel.AccessToken));
            textviewCautionMessage.Text = LocationStrings.cautionMessage;
            // GetStore must return a non-null store here, or the StoreName access throws.
            textviewCautionMessagePlace.Text = sharedPreferences.GetStore().StoreName;
            textviewWhatDoYouWant.Text = MenuStrings.OptionsTitle;
            textviewTittleInventory.Text = MenuStrings.InventoryTitle;
            textviewDescriptionInventory.Text = MenuStrings.InventoryDescription;
            textviewTittleOuts.Text = MenuStrings.OutsTitle;
            textviewDescriptionOuts.Text = MenuStrings.OutsDescription;
            textviewTittleAudits.Text = MenuStrings.AuditsTitle;
            textviewDescriptionAudits.Text = MenuStrings.AuditsDescription;
            textviewDescriptionInvoices.Text = "Take a picture submit your invoices";
            textviewTittleInvoices.Text = "Submit Invoices";
            textviewDescriptionPictures.Text = "Take a picture of the cooler";
            textviewTittlePictures.Text = "Display Pictures";
        }

        /// <summary>
        /// Cheeseknife wires each click handler through the OnClick attribute. Each handler only
        /// forwards its own layout id, so the layout id serves as the option key in
        /// GoToNextActivity and ValidateCooler.
        /// </summary>
        [OnClick(Resource.Id.linearlayout_option_inventory)]
        private void LinearlayoutOptionInventoryOnClick(object sender, EventArgs e)
        {
            GoToNextActivity(Resource.Id.linearlayout_option_inventory);
        }

        [OnClick(Resource.Id.linearlayout_option_outs)]
        private void LinearlayoutOptionOutsOnClick(object sender, EventArgs e)
        {
            GoToNextActivity(Resource.Id.linearlayout_option_outs);
        }

        [OnClick(Resource.Id.linearlayout_option_audits)]
        private void LinearlayoutOptionAuditsOnClick(object sender, EventArgs e)
        {
            GoToNextActivity(Resource.Id.linearlayout_option_audits);
        }

        [OnClick(Resource.Id.linearlayout_option_invoices)]
        private void LinearlayoutOptionInvoicesOnClick(object sender, EventArgs e)
        {
            GoToNextActivity(Resource.Id.linearlayout_option_invoices);
        }

        [OnClick(Resource.Id.linearlayout_option_pictures)]
        private void LinearlayoutOptionPicturesOnClick(object sender, EventArgs e)
        {
            GoToNextActivity(Resource.Id.linearlayout_option_pictures);
        }

        /// <summary>
        /// Final step for every option: when the stored store confirmation is true, the chosen
        /// activity starts directly; otherwise the cooler screen opens first.
        /// </summary>
        private void ValidateCooler(int nextActivity)
        {
            var storeConfirmation = sharedPreferences.GetConfirmationStore();
            if (storeConfirmation)
            {
                  // The cases must list the same layout ids as GoToNextActivity, because any id
                  // not listed here reaches the default and throws.
                  switch (nextActivity)
                {
                    case Resource.Id.linearlayout_option_inventory:
                             Activity.StartActivity(typeof(InventoryActivity));
                        break;

                    case Resource.Id.linearlayout_option_outs:
                        Activity.StartActivity(typeof(OutsActivity));
                        break;
                    
                    case Resource.Id.linearlayout_option_audits:
                        Activity.StartActivity(typeof(AuditsActivity));
                        break;

                    case Resource.Id.linearlayout_option_invoices:
                        Activity.StartActivity(typeof(InvoiceActivity));
                        break;
                    case Resource.Id.linearlayout_option_pictures:
                        Activity.StartActivity(typeof(PicturesOptionsActivity));
                        break;
                    default:
                        throw new ArgumentNullException(GeneralStrings.ErrorMessage);
                }
            }
            else
            {
                // The chosen layout id travels as the int extra "nextActivity", so this key must
                // match what CoolerActivity reads. Example: tapping invoices with no confirmation
                // starts CoolerActivity with nextActivity set to
                // Resource.Id.linearlayout_option_invoices.
                var intent = new Intent(Activity, typeof(CoolerActivity));
                intent.PutExtra("nextActivity", nextActivity);
                Activity.StartActivity(intent);
            }

        }

        /// <summary>
        /// Routes the three data-entry options through their session checks, which may clear local
        /// data; invoices and pictures skip those checks and go straight to ValidateCooler.
        /// </summary>
        private void GoToNextActivity(int nextActivity)
        {
            switch (nextActivity)
            {
                case Resource.Id.linearlayout_option_inventory:
                    ValidateInventoryDeliveryOnlyOnce(nextActivity);
                    break;

                case Resource.Id.linearlayout_option_outs:
                    ValidateOutsDeliveryOnlyOnce(nextActivity);
                    break;

                case Resource.Id.linearlayout_option_audits:
                    ValidateAuditsDeliveryOnlyOnce(nextActivity);
                    break;

                case Resource.Id.linearlayout_option_invoices:
                    ValidateCooler(nextActivity);
                    break;

                case Resource.Id.linearlayout_option_pictures:
                    ValidateCooler(nextActivity);
                    break;

                default:
                    throw new ArgumentNullException(GeneralStrings.ErrorMessage);
            }
        }

        private void ValidateInventoryDeliveryOnlyOnce(int nextActivity)
        {
            // DateTime.Parse uses the current culture and throws if the stored session date is
            // null or cannot be parsed. It runs before the store check, so a bad date stops
            // navigation even when the store branch would apply.
            var sessionStoreDate = DateTime.Parse(sharedPreferences.GetDateSessionAlive());

            // A stored update store whose StoreId differs from the current store's means the store
            // changed, so the audits, inventory and outs held locally are all deleted. When
            // GetUpdateStore is null, only the date check below applies.
            if ((sharedPreferences.GetUpdateStore() != null) && (sharedPreferences.GetStore().StoreId != sharedPreferences.GetUpdateStore().StoreId))
            {
                App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
                App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
                App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
            }
            else
            {
                // Compares calendar days only, in local time. A session date of yesterday 23:50
                // checked today at 00:10 differs and clears the data; a session date from this
                // morning keeps it.
                if (DateTime.Now.Date != sessionStoreDate.Date)
                {
                    App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
                    App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
                    App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
                }
            }

            // Runs after any deletion, so the next screen starts with the data already cleared.
            ValidateCooler(nextActivity);
        }

        private void EnableAllOptions()
        {
            linearlayoutOptionInventory.Clickable = true;
            linearlayoutOptionOuts.Clickable = true;
            linearlayoutOptionAudits.Clickable = true;
        }

        /// <summary>
        /// Same steps as ValidateInventoryDeliveryOnlyOnce, differing only in the option passed on.
        /// A change to the clearing rules has to be made in all three of these methods to keep the
        /// options consistent.
        /// </summary>
        private void ValidateOutsDeliveryOnlyOnce(int nextActivity)
        {
            var sessionStoreDate = DateTime.Parse(sharedPreferences.GetDateSessionAlive());

            if ((sharedPreferences.GetUpdateStore() != null) && (sharedPreferences.GetStore().StoreId != sharedPreferences.GetUpdateStore().StoreId))
            {
                App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
                App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
                App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
            }
            else
            {
                if (DateTime.Now.Date != sessionStoreDate.Date)
                {
                    App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
                    App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
                    App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
                }
            }

            ValidateCooler(nextActivity);
        }

        /// <summary>
        /// The clearing here also covers all three data sets, not only audits.
        /// </summary>
        private void ValidateAuditsDeliveryOnlyOnce(int nextActivity)
        {
            var sessionStoreDate = DateTime.Parse(sharedPreferences.GetDateSessionAlive());

            if ((sharedPreferences.GetUpdateStore() != null) && (sharedPreferences.GetStore().StoreId != sharedPreferences.GetUpdateStore().StoreId))
            {
                App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
                App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
                App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
            }
            else
            {
                if (DateTime.Now.Date != sessionStoreDate.Date)
                {
                    App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
                    App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
                    App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
                }
            }

            ValidateCooler(nextActivity);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // Adds the close-session item; the null-conditional skips inflation when no inflater
            // is supplied.
            inflater?.Inflate(Resource.Menu.close_session_menu, menu);
            base.OnCreateOptionsMenu(menu, inflater);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Both branches return true, telling the host that the selection was consumed.
            if (item?.ItemId == Resource.Id.close_session)
            {
                if (!ValidateUserHasDataPendingForSubmit())
                {
                    CloseSession();
                }
                else
                {
                    // When SessionValidators reports pending inventory, outs or audits data, the
                    // user must confirm. The first button runs CloseSession, and the cancel action
                    // does nothing, which leaves the session open.
                    new DialogMultiOptions().CreateDialog(Activity, GeneralStrings.Warning, 
                        GeneralStrings.WarningMessageBeforeSubmit, GeneralStrings.submit, GeneralStrings.Cancel, () => CloseSession(), () => { }).Show();
                }
                return true;
            }
            else
            {
                // Every other item is passed to the event handler's back-pressed callback.
                eventHandlerMainMenuActivity.OnFragmentBackPressed();
                return true;
            }
        }

        private void CloseSession()
        {
            // Clears the stored login first, then deletes the local audits, inventory, outs and
            // categories data, and only then leaves for the login screen, so these data sets are
            // gone before login appears.
            sharedPreferences.Logout();
            App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<OutsDomain>().DeleteAll();
            App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>().DeleteAll();
            GoToLogin();
        }

        /// <summary>
        /// Shows a single-button warning whose only action closes the session; subclasses can call
        /// it to end the session after showing a message.
        /// </summary>
        protected void CreateAlertFinishRecord(string message)
        {
            new DialogWithOneOption().CreateDialog(Activity, GeneralStrings.Warning, message,
                GeneralStrings.submit, () => CloseSession()).Show();
        }

        protected void GoToLogin()
        {
            Intent intent = new Intent(Activity, typeof(LoginActivity));
            // SetFlags replaces any existing flags with ClearTop, and AddFlags adds SingleTop. An
            // existing LoginActivity in the task is brought forward with the activities above it
            // removed, and it receives the intent instead of being recreated. Finishing the host
            // activity also takes this menu off the back stack.
            intent.SetFlags(ActivityFlags.ClearTop);
            intent.AddFlags(ActivityFlags.SingleTop);
            StartActivity(intent);
            Activity.Finish();
        }

        private bool ValidateUserHasDataPendingForSubmit()
        {
            // Reads the current inventory, outs and audits lists and lets SessionValidators decide
            // whether any of them still needs submitting; true triggers the confirmation dialog.
            return SessionValidators.IsInformationPendingForSubmit(App.App.GetInstance.GetResolver.Resolve<InventoryDomain>().Get(), App.App.GetInstance.GetResolver.Resolve<OutsDomain>().Get(), App.App.GetInstance.GetResolver.Resolve<AuditsDomain>().Get());
        }

        /// <summary>
        /// Uses the injected handler when present, otherwise the host activity, which must
        /// implement IEventHandlerMainMenuActivity or the cast throws InvalidCastException.
        /// </summary>
        private void InitToolbar()
        {
            (eventHandlerMainMenuActivity ?? (IEventHandlerMainMenuActivity)Activity).SetSupportActionBarFragment(toolbar);

        }

        private void GetUser()
        {
            // Loads the saved user; AddTexts dereferences it, so a null result causes a
            // NullReferenceException there.
            userModel = sharedPreferences.GetUser();
        }

    }
}
