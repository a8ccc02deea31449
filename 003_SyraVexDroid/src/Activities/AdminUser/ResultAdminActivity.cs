using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Helper;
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
            reportViewModel = ViewModelProviders.Of(this).Get(Class.FromType(typeof(NewReportViewModel))) as NewReportViewModel;
            managerReport.AddViewModel(reportViewModel, OnReportSuccess, OnReportError);
        }

        private void GetReport()
        {
            reportViewModel.SetParams(userModel.TokenType, userModel.AccessToken, storeModel.StoreNumber);
            reportViewModel.InitObserver();
        }

        private void OnReportError(System.Exception obj)
        {
        }

        private void OnReportSuccess(NewReportModel obj)
        {
            if (obj is null || obj.Data is null) return;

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

        private List<DocumentsModel> categories = new List<DocumentsModel>();
        private string imageName = "";


        public ResImageActivity() { }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_reports_list);

            Cheeseknife.Bind(this);

            imageName = Intent.GetStringExtra("reports");

            categories = JsonConvert.DeserializeObject<List<DocumentsModel>>(imageName);

            LinearLayoutManager linearManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false);
            ImagesAdminAdapter imagesAdapter = new ImagesAdminAdapter(categories);
            recyclerview_fileDocuments1.SetLayoutManager(linearManager);
            recyclerview_fileDocuments1.SetAdapter(imagesAdapter);
            recyclerview_fileDocuments1.Visibility = ViewStates.Visible;
        }
    }
}
