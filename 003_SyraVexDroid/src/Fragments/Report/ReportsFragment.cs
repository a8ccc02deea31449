/*
 * Offers report options. The sales option opens SalesReportActivity. The other asks a view model
 * for a new report for the user's store and opens the returned link in whichever app handles it.
 * Views and click handlers are bound by Cheeseknife when the view is created.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Droid.Activities.Reports;
using SyraVex.Droid.App;
using SyraVex.Droid.Fragments.Base;
using SyraVex.Droid.Fragments.IEventHandler;
using SyraVex.Droid.ObservableViewModel;
using SyraVex.Droid.ViewModels;
using System;

namespace SyraVex.Droid.Fragments.Report
{
    public class ReportsFragment : BaseFragment
    {
        readonly IEventHandlerMainMenuActivity eventHandlerMainMenuActivity;
        readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        private NewReportViewModel reportViewModel;

        [BindView(Resource.Id.toolbar)]
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        public ReportsFragment(IEventHandlerMainMenuActivity eventHandlerMainMenuActivity)
        {
            this.eventHandlerMainMenuActivity = eventHandlerMainMenuActivity;
        }

        public ReportsFragment() { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_reports, container, false);
            Cheeseknife.Bind(this, view);
            (eventHandlerMainMenuActivity ?? (IEventHandlerMainMenuActivity)Activity).SetSupportActionBarFragment(toolbar);
            return view;
        }

        [OnClick(Resource.Id.linearlayout_option_sales)]
        private void LinearlayoutOptionSalesOnClick(object sender, EventArgs e)
        {
            Activity.StartActivity(typeof(SalesReportActivity));
        }

        [OnClick(Resource.Id.linearlayout_option_merc)]
        private void LinearlayoutOptionMercOnClick(object sender, EventArgs e)
        {
            // Each tap registers the callbacks again on a new ViewModelManager, while
            // ViewModelProviders gives back the same view model instance for this fragment on
            // later taps.
            var viewModelManager = new ViewModelManager();
            reportViewModel = ViewModelProviders.Of(this).Get(Java.Lang.Class.FromType(typeof(NewReportViewModel))) as NewReportViewModel;
            viewModelManager.AddViewModel(reportViewModel, OnReportSuccess, OnReportError);

            UserModel userModel = sharedPreferences.GetUser();
            // Needs both a stored user and a stored store; if either is null, a null reference
            // throws here.
            reportViewModel.SetParams(userModel.TokenType, userModel.AccessToken, sharedPreferences.GetStore().StoreNumber);
            reportViewModel.InitObserver();
        }

        private void OnReportError(Exception obj)
        {
            Toast.MakeText(Activity, obj.Message, ToastLength.Long).Show();
        }

        private void OnReportSuccess(NewReportModel obj)
        {
            // A missing result or link is dropped silently, with no message to the user.
            if (obj is null || obj.Data is null) return;

            // Data is parsed as a URI and handed to Android with ACTION_VIEW. If no installed app
            // can show it, StartActivity throws ActivityNotFoundException.
            Intent intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse(obj.Data));
            StartActivity(intent);
        }
    }
}
