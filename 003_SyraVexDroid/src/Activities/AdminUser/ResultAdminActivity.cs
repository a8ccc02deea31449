/*
 * Holds three admin screens that turn server data into navigation. ReportsAdminActivity opens the
 * sales report or store search. For the remaining option, it fetches a report through
 * NewReportViewModel, using the stored user token and store, and opens the returned link.
 * ResultAdminActivity waits for a store search to return Ok and then fetches invoice or picture
 * documents through ImagesViewModel. It serializes a non-empty result to JSON in the "reports"
 * extra, and ResImageActivity deserializes that extra into a vertical image list.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.Views.Activities.Base;
using Newtonsoft.Json;
using SyraVex.Droid.ViewHelper.Adapters;
using AndroidX.RecyclerView.Widget;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using SyraVex.Droid.ViewModels;
using Java.Lang;
using System;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.Activities.Reports;

namespace SyraVex.Droid.Activities.AdminUser
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReportsAdminActivity : BaseActivity
    {
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        private NewReportViewModel reportViewModel;
        private UserModel userModel;
        private StoreModel storeModel;

        public ReportsAdminActivity() { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_reports_admin);

            Cheeseknife.Bind(this);
        }

        [OnClick(Resource.Id.relativelayout_option_list)]
        private void GoToListAlrezaOnClick(object sender, EventArgs e)
        {

            Intent searchActivity = new Intent(this, typeof(Views.Activities.SearchStore.SearchStoreActivity));
            StartActivityForResult(searchActivity, requestCodeSearchLocation);
        }

        [OnClick(Resource.Id.linearlayout_option_sales)]
        private void LinearlayoutOptionSalesOnClick(object sender, EventArgs e)
        {
            using (Intent intent = new Intent(this, typeof(SalesReportActivity)))
            {
                StartActivity(intent);
            }
        }

        [OnClick(Resource.Id.linearlayout_option_merc)]
        private void LinearlayoutOptionMercOnClick(object sender, EventArgs e)
        {

            // Order matters here. The view model and callbacks must be registered, and the user
            // and store loaded, before GetReport calls SetParams with values from all three.
            InitViewModels();
            GetUser();
            GetStore();
            GetReport();

        }

        private void GetUser()
        {
            userModel = sharedPreferences.GetUser();
        }

        private void GetStore()
        {
            storeModel = sharedPreferences.GetStore();
        }

        private void InitViewModels()
        {
            ViewModelManager managerReport = new ViewModelManager();
            // ViewModelProviders.Of(this).Get returns the same NewReportViewModel instance for
            // this activity while it lives. Repeated clicks therefore reuse the view model, but
            // each click builds a fresh ViewModelManager for it.
            reportViewModel = ViewModelProviders.Of(this).Get(Class.FromType(typeof(NewReportViewModel))) as NewReportViewModel;
            managerReport.AddViewModel(reportViewModel, OnReportSuccess, OnReportError);
        }

        private void GetReport()
        {
            // Sends the token type, access token and store number read from preferences, then
            // starts observing. The result arrives through OnReportSuccess or OnReportError.
            reportViewModel.SetParams(userModel.TokenType, userModel.AccessToken, storeModel.StoreNumber);
            reportViewModel.InitObserver();
        }

        private void OnReportError(System.Exception obj)
        {
            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }

        private void OnReportSuccess(NewReportModel obj)
        {
            // A null response or a null Data field ends the method quietly, with no message to the
            // user.
            if (obj is null || obj.Data is null) return;

            // Data is treated as a URI string and opened with ACTION_VIEW, so the system picks the
            // app that displays it.
            Android.Net.Uri uri = Android.Net.Uri.Parse(obj.Data);
            Intent intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }
    }

    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]

    public class ResImageActivity : BaseActivity
    {
        [BindView(Resource.Id.recyclerview_fileDocuments1)]
        private readonly RecyclerView recyclerview_fileDocuments1;

        private List<DocumentsModel> documents = new List<DocumentsModel>();
        private string documentsJson = "";


        public ResImageActivity() { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_reports_list);

            Cheeseknife.Bind(this);

            // In the shown code, only ResultAdminActivity.OnImagesSuccess starts this screen, and
            // it always fills "reports" with a JSON array of documents.
            documentsJson = Intent.GetStringExtra("reports");

            documents = JsonConvert.DeserializeObject<List<DocumentsModel>>(documentsJson);

            LinearLayoutManager linearManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            // The adapter receives the deserialized list directly. The recycler is made visible
            // after the layout manager and adapter are both set.
            ImagesAdminAdapter imagesAdapter = new ImagesAdminAdapter(documents);
            recyclerview_fileDocuments1.SetLayoutManager(linearManager);
            recyclerview_fileDocuments1.SetAdapter(imagesAdapter);
            recyclerview_fileDocuments1.Visibility = ViewStates.Visible;
        }
    }

    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ResultAdminActivity : BaseActivity
    {
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        private ImagesViewModel imagesViewModel;

        [BindView(Resource.Id.textview_result_title)]
        private readonly TextView textviewResultTitle;

        public ResultAdminActivity() { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_result_admin);

            Cheeseknife.Bind(this);

            // The title is the raw "isInvoice" extra, such as "Invoice" or "Cooler Pictures" from
            // AdminMenuActivity.
            textviewResultTitle.Text = Intent.GetStringExtra("isInvoice");
        }

        [OnClick(Resource.Id.relativelayout_option_list)]
        private void GoToListAlrezaOnClick(object sender, EventArgs e)
        {
            Intent searchActivity = new Intent(this, typeof(Views.Activities.SearchStore.SearchStoreActivity));
            StartActivityForResult(searchActivity, requestCodeSearchLocation);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only an Ok result from the store search triggers a fetch; a cancelled search leaves
            // the screen unchanged. GetImages reads the store from preferences, not from data.
            if (requestCode == requestCodeSearchLocation && resultCode == Result.Ok)
            {
                GetImages();
            }
        }

        private void GetImages()
        {
            ViewModelManager managerImages = new ViewModelManager();
            imagesViewModel = ViewModelProviders.Of(this).Get(Class.FromType(typeof(ImagesViewModel))) as ImagesViewModel;
            managerImages.AddViewModel(imagesViewModel, OnImagesSuccess, OnImagesError);

            UserModel userModel = sharedPreferences.GetUser();
            // The extra "Invoice" gives typeFile 1. "Cooler Pictures", or a missing extra, gives
            // 2.
            int typeFile = Intent.GetStringExtra("isInvoice") == "Invoice" ? 1 : 2;
            // The last argument is a query fragment with a leading ampersand. For a stored store
            // number 1234, it is "&storeNumber=1234".
            imagesViewModel.SetParams(userModel.TokenType, userModel.AccessToken, typeFile, "&storeNumber=" + sharedPreferences.GetStore().StoreNumber);
            imagesViewModel.InitObserver();
        }

        private void OnImagesError(System.Exception obj)
        {
            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }

        private void OnImagesSuccess(DocumentsTutorialModel obj)
        {
            // A null response, a null document list or an empty list all end in the same
            // empty-data toast, with no navigation.
            if (obj is null || obj.Documents is null || !obj.Documents.Any())
            {
                Toast.MakeText(this, GeneralStrings.ErrorEmptyDataMessage, ToastLength.Long).Show();
                return;
            }

            using (Intent intent = new Intent(this, typeof(ResImageActivity)))
            {
                // The documents are passed as JSON text under "reports", which ResImageActivity
                // deserializes back into a List of DocumentsModel.
                intent.PutExtra("reports", JsonConvert.SerializeObject(obj.Documents));
                StartActivity(intent);
            }
        }
    }
}
