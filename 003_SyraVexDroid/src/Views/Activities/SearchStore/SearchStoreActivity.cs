/*
 * Lets the user pick a store and returns the choice to the caller. Stores come from StoresDomain
 * and are shown in a list that is filtered as the user types in the toolbar SearchView. Tapping a
 * store copies its fields into the result Intent, saves it through the preferences manager, and
 * finishes the activity. Both dependencies are resolved from the app container when the activity
 * object is created, before OnCreate runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Droid.App;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Droid.Widget;

namespace SyraVex.Droid.Views.Activities.SearchStore
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait,
              Theme = "@style/AppTheme.NoActionBar")]
    public class SearchStoreActivity : BaseActivity
    {
        /// <summary>
        /// Field initializers run at construction, so these services are resolved before OnCreate
        /// runs.
        /// </summary>
        private readonly StoresDomain storesDomain = App.App.GetInstance.GetResolver.Resolve<StoresDomain>();
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        /// <summary>
        /// Assigned twice during OnCreate, once by InitToolbar and once by GetStores, so
        /// storesDomain.Get() runs twice; the second list is the one handed to the adapter.
        /// </summary>
        private List<StoreModel> storeModels = new List<StoreModel>();

        [BindView(Resource.Id.toolbar)]
        readonly Toolbar toolbar;

        [BindView(Resource.Id.recyclerview_stores)]
        readonly RecyclerView recyclerViewStores;

        SearchStoreAdapter adapter;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_search_store);
            Cheeseknife.Bind(this);

            // The adapter must be created after the stores are loaded; the search listeners set in
            // OnCreateOptionsMenu use the adapter.
            InitToolbar();
            GetStores();
            InitRecyclerView();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (menu != null)
            {
                MenuInflater.Inflate(Resource.Menu.menu_search_store, menu);
                var searchManager = (SearchManager)GetSystemService(SearchService);
                var searchView = (SearchView)menu.FindItem(Resource.Id.action_search).ActionView;
                searchView.SetSearchableInfo(searchManager.GetSearchableInfo(ComponentName));
                // An unlimited MaxWidth lets the expanded search field use the whole toolbar
                // width.
                searchView.MaxWidth = int.MaxValue;

                searchView.QueryTextSubmit += (s, e) =>
                {
                    // Marking submit as handled stops the SearchView from running its default
                    // submit action; filtering happens only on text change.
                    e.Handled = true;
                };

                searchView.QueryTextChange += (s, e) =>
                {
                    // Every edit, including clearing the text to an empty string, filters the
                    // adapter again.
                    adapter.Filter.InvokeFilter(e.NewText);
                };
            }
            return base.OnCreateOptionsMenu(menu);
        }

        protected void InitToolbar()
        {
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.search_title);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(ArrowBackIconGenerator.GetArrowIcon(this, Resource.Color.white));
            storeModels = storesDomain.Get().ToList();
        }

        private void InitRecyclerView()
        {
            // Collection<T> wraps the list without copying it; StoreSelected is the callback the
            // adapter invokes when a row is tapped.
            adapter = new SearchStoreAdapter(new Collection<StoreModel>(storeModels), StoreSelected);
            recyclerViewStores.SetLayoutManager(new LinearLayoutManager(this));
            recyclerViewStores.SetAdapter(adapter);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The search item returns true so a tap only expands the search view; any other item,
            // including the up arrow, goes back and returns false.
            if (item != null && item.ItemId == Resource.Id.action_search)
            {
                return true;
            }

            OnBackPressed();
            return false;
        }

        private void StoreSelected(StoreModel storeModel)
        {
            // The Intent that started this activity is reused as the result, and the caller reads
            // the store fields back by these keys.
            var intent = Intent;
            intent.PutExtra("id", storeModel.Id);
            intent.PutExtra("storeId", storeModel.StoreId);
            intent.PutExtra("storeNumber", storeModel.StoreNumber);
            intent.PutExtra("storeName", storeModel.StoreName);
            intent.PutExtra("facility", storeModel.Facility);
            intent.PutExtra("address", storeModel.Address);
            intent.PutExtra("zipCode", storeModel.ZipCode);
            intent.PutExtra("citySnk", storeModel.CitySnk);
            intent.PutExtra("district", storeModel.District);
            intent.PutExtra("districtCode", storeModel.DistrictCode);
            intent.PutExtra("timeZone", storeModel.TimeZone);

            // The result must be set before Finish so it reaches the caller; the store is also
            // saved to preferences so it outlasts this result.
            SetResult(Result.Ok, intent);

            sharedPreferences.SaveStore(storeModel);

            Finish();
        }

        private void GetStores()
        {
            storeModels = storesDomain.Get().ToList();
        }
    }
}
