/*
 * Shows a sales report, delivered as an HTML string, in a WebView. OnCreate has to call
 * InitViewModels before GetReport, because GetReport uses reportViewModel. GetUser and GetStore
 * must also run first, since their results are passed to SetParams. Results arrive through the
 * callbacks registered with ViewModelManager. An error or empty data shows a toast, and a report
 * string is loaded into the WebView.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.Lifecycle;


using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.ViewModels;
using SyraVex.Droid.Views.Activities.Base;
using Xamarin.Essentials;

using System;
using Android.Webkit;


namespace SyraVex.Droid.Activities.Reports
{
    [Activity(Label = "Sales Report")]
    public class SalesReportActivity : BaseActivity
    {
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();

        private ReportViewModel reportViewModel;

        private UserModel userModel;

        private StoreModel storeModel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.SalesReport);

            Cheeseknife.Bind(this);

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
            var viewModelManager = new ViewModelManager();

            // ViewModelProviders scopes the view model to this activity.
            reportViewModel = ViewModelProviders.Of(this).Get(Java.Lang.Class.FromType(typeof(ReportViewModel))) as ReportViewModel;

            // Registers OnReportSuccess and OnReportError as the receivers of the view model's
            // result.
            viewModelManager.AddViewModel(reportViewModel, OnReportSuccess, OnReportError);
        }

        private void GetReport()
        {
            // Passes the user's token type, access token and the stored store as request
            // parameters. userModel and storeModel must already be loaded.
            reportViewModel.SetParams(userModel.TokenType, userModel.AccessToken, storeModel);

            // Starts observing. The registered callbacks run after this, when the view model
            // produces a result.
            reportViewModel.InitObserver();
        }

        private void OnReportError(Exception obj)
        {
            Toast.MakeText(this, obj.Message, ToastLength.Long).Show();
        }

        private void OnReportSuccess(SalesReportModel obj)
        {
            // A null result and a result with null Data are both treated as an empty report.
            if (obj == null || obj.Data == null)
            {
                DataResponseEmpty();
                return;
            }


            // Get web view
            var webView = FindViewById<WebView>(Resource.Id.webView);

            // Really "make sure" we clear our cache
            webView.ClearCache(true);
            // Cache and history are cleared so that earlier content is not shown with the new
            // report.
            webView.ClearHistory();


            webView.Settings.JavaScriptEnabled = true;
            webView.SetWebViewClient(new WebViewClient());
            webView.Settings.JavaScriptCanOpenWindowsAutomatically = true;
            webView.Settings.DomStorageEnabled = true;


            string html = obj.Data;
            // The HTML is loaded straight from the string as UTF-8, with no base URL, so there is
            // no base to resolve relative links against.
            webView.LoadDataWithBaseURL(null, html, "text/html", "UTF-8", null);
            webView.Reload();
        }

        private void DataResponseEmpty()
        {
            Toast.MakeText(this, GeneralStrings.ErrorEmptyDataMessage, ToastLength.Long).Show();
        }
    }
}
