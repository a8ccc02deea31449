/*
 * Lets a signed-in user confirm the store they work in, then loads that store's data before
 * opening the main menu. The store can come from three places: the one saved in preferences, the
 * nearest store to a location fix, or the result returned by the store search screen. All three
 * write the shared storeModel field. Once storeModel is non-null, later location callbacks leave
 * it alone. Loading runs in two stages: the hypothetical inventory request must succeed before the
 * catalog request starts, and only the catalog success opens the main menu. In OnCreate, views are
 * bound and view models and the user are loaded before anything that reads them.
 */
using System;
using System.Linq;
using SyraVex.Droid.Views.Activities.Base;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Lifecycle;
using CheeseBind;
using Android.Locations;
using Android.Widget;
using SyraVex.Droid.ViewModels;
using Android.Content;
using SyraVex.Droid.ObservableViewModel;
using Autofac;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Domain;
using GeoCoordinatePortable;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.Views.Activities.SearchStore;
using SyraVex.Droid.Views.Activities.MainMenu;
using SyraVex.Droid.App;
using SyraVex.Droid.Widget.DialogsManager.DialogsType;
using SyraVex.Droid.Services;

namespace SyraVex.Droid.Views.Activities.Location
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LocationActivity : BaseActivity, ILocationListener
    {

        /// <summary>
        /// Resolved from the app-wide container when the activity object is constructed, so it is
        /// available before OnCreate runs.
        /// </summary>
        readonly StoresDomain storesDomain = App.App.GetInstance.GetResolver.Resolve<StoresDomain>();
        readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();

        #region ButterKnife

        /// <summary>
        /// Every field in this region stays null until Cheeseknife.Bind runs in OnCreate.
        /// </summary>
        [BindView(Resource.Id.activity_location_textview_first_letter_name)]
        readonly TextView textviewFirstLetterName;

        [BindView(Resource.Id.activity_location_textview_hello_name)]
        readonly TextView textviewHelloName;

        [BindView(Resource.Id.activity_location_textview_started)]
        readonly TextView textviewStarted;

        [BindView(Resource.Id.activity_location_textview_caution_message)]
        readonly TextView textviewCautionMessage;

        [BindView(Resource.Id.activity_location_textview_caution_message_place)]
        readonly TextView textviewCautionMessagePlace;

        [BindView(Resource.Id.activity_location_textview_store_location)]
        readonly TextView textviewStoreLocation;

        [BindView(Resource.Id.activity_location_button_no)]
        readonly Button buttonNo;

        [BindView(Resource.Id.activity_location_button_yes)]
        readonly Button buttonYes;

        [BindView(Resource.Id.progressBar)]
        readonly ProgressBar progressBar;

        #endregion

        /// <summary>
        /// Assigned in InitializeLocationManager; OnPause and OnResume assume it is already set.
        /// </summary>
        LocationManager locationManager;
        ViewModelManager viewModelManager;
        HypotheticalInventoryViewModel hypotheticalViewModel;
        /// <summary>
        /// Not created up front: it is obtained and registered only inside OnHypotheticalSuccess,
        /// once the first stage has succeeded.
        /// </summary>
        CatalogHypotheticalInventoryViewModel catalogHypoteticalVM;

        UserModel userModel;
        /// <summary>
        /// Null means no store is chosen yet. A non-null value makes OnLocationChanged return early
        /// and lets the yes button start loading.
        /// </summary>
        StoreModel storeModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_location);

            // Must run before AddTexts, AddStoreName or any progress bar change, since those write
            // to the bound views.
            Cheeseknife.Bind(this);

            viewModelManager = new ViewModelManager();

            // InitViewModels and GetUser must come before ValidateUserHasAlreadySession, because
            // that method may call GetHypothetical, which uses hypotheticalViewModel and the
            // user's tokens.
            InitViewModels();
            GetUser();
            ValidateUserHasAlreadySession();
            InitializeLocationManager();
            AddTexts();
        }

        void InitializeLocationManager()
        {
            locationManager = (LocationManager)GetSystemService(LocationService);
            // Subscribes this activity to GPS fixes, throttled by a minimum time and a minimum
            // distance between updates.
            locationManager.RequestLocationUpdates(LocationManager.GpsProvider, ValidatorsConstants.minTimeLocationLoad,
                ValidatorsConstants.minDistanceLocation, this);
            // An empty Criteria places no requirement on the provider, and false allows disabled
            // providers, so this returns the platform's cached last fix if it has one.
            var location = locationManager.GetLastKnownLocation(locationManager.GetBestProvider(new Criteria(), false));
            if (location == null)
            {
                location = locationManager.GetLastKnownLocation(locationManager.GetBestProvider(new Criteria(), false));
                // When there is no cached fix, the passive provider is also registered, so fixes
                // requested by other apps can reach OnLocationChanged.
                locationManager.RequestLocationUpdates(LocationManager.PassiveProvider,
                    ValidatorsConstants.minTimeLocationLoad,
                    ValidatorsConstants.minDistanceLocation, this);
            }
            // Called even with a null location: OnLocationChanged then only hides the progress
            // bar, or returns at once if a store is already chosen.
            OnLocationChanged(location);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            // Only results from the store search screen are handled, and resultCode is not
            // checked, so any returned intent carrying data is accepted.
            if (requestCode == requestCodeSearchLocation)
            {
                if (data != null)
                {
                    // Rebuilds the store from extras keyed by field name; a missing storeId falls
                    // back to ValidatorsConstants.zero. Setting storeModel here also stops later
                    // location fixes from replacing the user's choice.
                    storeModel = new StoreModel
                    {
                        Id = data.GetStringExtra("id"),
                        StoreId = data.GetIntExtra("storeId", ValidatorsConstants.zero),
                        StoreNumber = data.GetStringExtra("storeNumber"),
                        StoreName = data.GetStringExtra("storeName"),
                        Facility = data.GetStringExtra("facility"),
                        Address = data.GetStringExtra("address"),
                        ZipCode = data.GetStringExtra("zipCode"),
                        CitySnk = data.GetStringExtra("citySnk"),
                        District = data.GetStringExtra("district"),
                        DistrictCode = data.GetStringExtra("districtCode"),
                        TimeZone = data.GetStringExtra("timeZone"),
                    };

                    // Persisting the store lets ValidateUserHasAlreadySession restore it the next
                    // time this screen opens.
                    sharedPreferences.SaveStore(storeModel);

                    textviewCautionMessagePlace.Text = storeModel.StoreName;
                }
            }
        }

        protected override void OnPause()
        {
            // Stops fixes while in the background. OnResume re-registers only the GPS provider,
            // not the passive one.
            locationManager.RemoveUpdates(this);
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            locationManager.RequestLocationUpdates(LocationManager.GpsProvider, ValidatorsConstants.minTimeLocationLoad,
                ValidatorsConstants.minDistanceLocation, this);
        }

        void AddTexts()
        {
            // The second Substring argument is a length, not an end index. A username shorter than
            // start plus length throws here.
            textviewFirstLetterName.Text = LoginValidators.GetUsernameByToken(userModel.AccessToken).Substring(ValidatorsConstants.initialIndexFirstLetterUsername, ValidatorsConstants.finalIndexLetterUsername);
            textviewHelloName.Text = LocationStrings.helloName + LoginValidators.GetUsernameByToken(userModel.AccessToken);
            textviewStarted.Text = LocationStrings.messageStarted;
            textviewCautionMessage.Text = LocationStrings.cautionMessage;
            textviewStoreLocation.Text = LocationStrings.storeLocation;
            buttonYes.Text = GeneralStrings.yes;
            buttonNo.Text = GeneralStrings.no;
        }

        void AddStoreName()
        {
            // Falls back to the prompt text when no store has been chosen.
            textviewCautionMessagePlace.Text = storeModel != null ? storeModel.StoreName : LocationStrings.chooseStore;
        }

        [OnClick(Resource.Id.activity_location_button_no)]
        void GoToListAlrezaOnClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(this, typeof(SearchStoreActivity));
            // The chosen store comes back through OnActivityResult under the same request code.
            StartActivityForResult(intent, requestCodeSearchLocation);
        }

        [OnClick(Resource.Id.activity_location_button_yes)]
        void GoToMainMenuOnClick(object sender, EventArgs e)
        {
            // Without a store there is no store number to load, so a warning is shown instead.
            if (storeModel == null)
            {
                new SimpleDialog().CreateDialog(this, GeneralStrings.Warning, LocationStrings.pleaseSelectStore,
                    GeneralStrings.Ok).Show();
                return;
            }
            GetHypothetical(storeModel.StoreNumber);
            sharedPreferences.SaveStore(storeModel);
        }



        void ShowProgressBar()
        {
            progressBar.Visibility = ViewStates.Visible;
        }

        void HideProgressBar()
        {
            progressBar.Visibility = ViewStates.Gone;
        }

        void EnableInteractionsView()
        {
            // Restores touch input that DisableInteractionsView blocked; both the error paths and
            // the catalog success path call this.
            Window.ClearFlags(WindowManagerFlags.NotTouchable);
        }

        void DisableInteractionsView()
        {
            // NotTouchable makes the whole window ignore touches while a request is in flight.
            Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
        }

        void ValidateUserHasAlreadySession()
        {
            // A saved store with a non-empty Id counts as an existing session. Loading then starts
            // automatically, so on success the user goes straight to the main menu without
            // pressing yes.
            if (!string.IsNullOrEmpty(sharedPreferences.GetStore().Id))
            {
                storeModel = sharedPreferences.GetStore();
                GetHypothetical(storeModel.StoreNumber);
                AddStoreName();
            }
        }

        void InitViewModels()
        {
            hypotheticalViewModel = ViewModelProviders.Of(this).Get(Java.Lang.Class.FromType(typeof(HypotheticalInventoryViewModel))) as HypotheticalInventoryViewModel;
            // Routes the view model's results to OnHypotheticalSuccess or OnHypotheticalError.
            viewModelManager.AddViewModel<DataHypotheticalModel>(hypotheticalViewModel, OnHypotheticalSuccess, OnHypotheticalError);
        }

        void GetUser()
        {
            userModel = sharedPreferences.GetUser();
        }

        void GetStore(double latitude, double longitude)
        {
            // With no stores stored locally, storeModel stays null and the label is left
            // unchanged.
            if (storesDomain.Get().Count() == ValidatorsConstants.zero)
                return;
            // The nearest store is computed from the current coordinate. AddStoreName shows the
            // prompt text if the result is null.
            storeModel = storesDomain.ValidateDistanceBetweenStores(new GeoCoordinate(latitude, longitude));
            AddStoreName();
        }

        void GetHypothetical(string storeNumber)
        {
            // The token type and access token come from the saved user. InitObserver starts the
            // request, whose results arrive through the callbacks registered in InitViewModels.
            hypotheticalViewModel.SetParams(userModel.TokenType, userModel.AccessToken, storeNumber);
            hypotheticalViewModel.InitObserver();
            DisableInteractionsView();
            ShowProgressBar();
        }

        void OnHypotheticalSuccess(DataHypotheticalModel obj)
        {
            // Second stage, run only after the inventory loads. It uses storeModel.StoreNumber
            // rather than the number passed to GetHypothetical.
            catalogHypoteticalVM = ViewModelProviders.Of(this).Get(Java.Lang.Class.FromType(typeof(CatalogHypotheticalInventoryViewModel))) as CatalogHypotheticalInventoryViewModel;
            viewModelManager.AddViewModel<DataCategoryHypotheticalModel>(catalogHypoteticalVM, OnCatalogSuccess, onCatalogError);
            catalogHypoteticalVM.SetParams(userModel.TokenType, userModel.AccessToken, storeModel.StoreNumber);
            catalogHypoteticalVM.InitObserver();
        }

        void OnHypotheticalError(System.Exception obj)
        {
            HideProgressBar();
            EnableInteractionsView();
            // On failure the user stays on this screen with touch re-enabled and can try again.
            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }

        void OnCatalogSuccess(DataCategoryHypotheticalModel obj)
        {
            HideProgressBar();
            EnableInteractionsView();
            StartActivity(typeof(MainMenuActivity));
            // Finish removes this screen from the back stack, so back from the main menu does not
            // return here.
            Finish();
        }

        void onCatalogError(System.Exception obj)
        {
            HideProgressBar();
            EnableInteractionsView();
            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }


        public void OnLocationChanged(Android.Locations.Location location)
        {
            // Once a store is set, every later fix is ignored, so the nearest-store lookup stops
            // after the first successful choice.
            if (storeModel != null)
                return;
            progressBar.Visibility = ViewStates.Gone;
            if (location != null)
            {
                GetStore(location.Latitude, location.Longitude);
            }
        }

        public void OnProviderDisabled(string provider)
        {
            // The spinner is hidden even when a store is already chosen.
            progressBar.Visibility = ViewStates.Gone;
            if (storeModel != null)
                return;
            // The warning appears only when no store exists yet; AddStoreName then shows the
            // prompt to choose one.
            Toast.MakeText(this, LocationStrings.locationNotAvailable, ToastLength.Long).Show();
            AddStoreName();
        }

        public void OnProviderEnabled(string provider)
        {
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

    }
}
