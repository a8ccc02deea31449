/*
 * Runs the audit screen. On creation it loads rows either from the saved audit list or from the
 * full category list, saves each row back into the audit store, and binds the rows to a
 * RecyclerView whose adapter receives this activity. Quantity edits go straight to AuditsDomain,
 * keyed by buyer item code and split into store and store-warehouse counts. Submitting from the
 * toolbar menu asks for confirmation, then queues the validated rows for sync with the start time
 * taken at creation and the submit time, and returns to the main menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.Services;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Droid.Views.Activities.MainMenu;
using SyraVex.Droid.Widget;
using SyraVex.Droid.Widget.DialogsManager.DialogsType;

namespace SyraVex.Droid.Views.Activities.Audits
{
    [Activity(WindowSoftInputMode = SoftInput.AdjustResize, Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AuditsActivity : BaseActivity, IEventHanlderAuditAdapter
    {
        
        /// <summary>
        /// Dependencies are resolved from the application's Autofac container when the fields are
        /// initialised, so they exist before OnCreate runs.
        /// </summary>
        private readonly AuditsDomain auditsDomain = App.App.GetInstance.GetResolver.Resolve<AuditsDomain>();
        private readonly CategoriesDomain categoriesDomain = App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>();
        private readonly IPreferencesManager sharedPreferences = App.App.GetInstance.GetResolver.Resolve<IPreferencesManager>();
        /// <summary>
        /// Handed to the adapter as a ref argument; GetAudits replaces this list, so it has to run
        /// before InitRecyclerView passes it on.
        /// </summary>
        private IList<CategoryModel> products = new List<CategoryModel>();
        private DateTime startDateRecord;
        /// <summary>
        /// Stays Manual unless GetAudits finds saved audits; the value goes out with the sync data.
        /// </summary>
        private int kindOfMethod = (int)KindOfMethodRecord.Manual;

        [BindView(Resource.Id.toolbar)]
        private readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        [BindView(Resource.Id.textview_caution_message)]
        private readonly TextView textviewCautionMessage;

        [BindView(Resource.Id.textview_sku)]
        private readonly TextView textviewSku;

        [BindView(Resource.Id.textview_category)]
        private readonly TextView textviewCategory;

        [BindView(Resource.Id.textview_torvitec_quantity)]
        private readonly TextView textviewTorvitecQuantity;

        [BindView(Resource.Id.textview_torvovio_quantity)]
        private readonly TextView textviewTorvovioQuantity;

        [BindView(Resource.Id.recyclerview_audits)]
        private readonly RecyclerView recyclerViewAudits;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Order matters here: binding must come before the toolbar and text setup, which use
            // the bound views, and loading must come before the adapter is created from the list.
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_audits);
            Cheeseknife.Bind(this);
            InitToolbar();
            GetAudits();
            AddTexts();
            SaveStartDateRecord();
            InitRecyclerView();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.success_menu, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the submit item opens the confirmation, and its Cancel action does nothing. Any
            // other item, including the home arrow, goes back and reports the event as unhandled.
            if (item != null && item.ItemId == Resource.Id.menu_add_product)
            {
                var dialogMultiOption = new DialogMultiOptions();
                dialogMultiOption.CreateDialog(this, GeneralStrings.Warning, InventoryStrings.SubmitMessage,GeneralStrings.submit,GeneralStrings.Cancel,
                    FinishAudits,()=>{}).Show();
                return true;
            }

            OnBackPressed();

            return false;
        }

        private void InitToolbar()
        {

            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.Audits);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            toolbar.SetBackgroundColor(new Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.colorPrimary)));
            SupportActionBar.SetHomeAsUpIndicator(ArrowBackIconGenerator.GetArrowIcon(this, Resource.Color.colorWhite));
        }

        private void AddTexts()
        {
            textviewCautionMessage.Text = AuditsStrings.AlertAudits;
            textviewSku.Text = AuditsStrings.HeadSku;
            textviewCategory.Text = AuditsStrings.HeadCategory;
            textviewTorvitecQuantity.Text = AuditsStrings.HeadAlrezaQuantity;
            textviewTorvovioQuantity.Text = AuditsStrings.HeadTorvovioQuantity;
        }

        private void InitRecyclerView()
        {
            var auditsAdapter = new AuditsAdapter(ref products, this);
            recyclerViewAudits.SetLayoutManager(new LinearLayoutManager(this));
            recyclerViewAudits.SetAdapter(auditsAdapter);
            // The cache size equals the row count, so every row's view can be kept off screen
            // instead of being rebound.
            recyclerViewAudits.SetItemViewCacheSize(products.Count);
        }

        public void ShowAlertMax()
        {
            var simpleDialog = new SimpleDialog();

            simpleDialog.CreateDialog(this,
                GeneralStrings.Warning, AuditsStrings.MaxQuantityMessage, GeneralStrings.Ok).Show();
        }

        protected void GoToMainMenu()
        {
            var backToMenu = new Intent(this, typeof(MainMenuActivity));

            backToMenu.SetFlags(ActivityFlags.ClearTop);
            backToMenu.AddFlags(ActivityFlags.SingleTop);
            StartActivity(backToMenu);
            Finish();
        }

        private void SaveStartDateRecord()
        {
            startDateRecord = DateTime.Now;
        }

        private void FinishAudits()
        {
            // When ValidateSession returns true, the session is cleaned up and nothing is saved or
            // sent.
            if (SessionManager.ValidateSession())
            {
                SessionManager.SessionExpiredToClean(this);
                return;
            }

            // The sent flag is stored before the sync rows are built.
            sharedPreferences.SaveSendAudit();
            string token = sharedPreferences.GetFCMToken();
            var store = sharedPreferences.GetStore();
            var user = sharedPreferences.GetUser();
            // Only the rows returned by the quantity validator are queued for sync.
            ICollection<CategoryModel> checkedProducts = InventoryValidators
                .ValidateEmptyFieldQuantity(products);
            // A new CategoriesDomain is resolved here instead of using the field. The record
            // covers the span from startDateRecord to the moment of submission.
            App.App.GetInstance.GetResolver.Resolve<CategoriesDomain>()
                .SaveCategoriesToSync(checkedProducts.ToList(), store.Id, user.Email, startDateRecord,
                     DateTime.Now, kindOfMethod, token);
            var dialogWithOneOption = new DialogWithOneOption();
            dialogWithOneOption.CreateDialog(this,
                GeneralStrings.Success, GeneralStrings.InformationSaved, GeneralStrings.Ok, GoToMainMenu).Show();
        }


        public void GetAudits()
        {
            List<CategoryModel> categories = categoriesDomain.Get().ToList();
            int categoryCount = categories.Count;

            List<CategoryModel> audits = auditsDomain.Get().ToList();
            int auditsCount = audits.Count;
            // Audit rows are used only when their count equals the category count. For example, 12
            // categories with 12 saved audits reuse the audits, while 12 with 0 or 12 with 10
            // start again from the categories.
            products = auditsCount != categoryCount ? categories : audits;
                
            // Every chosen row is saved through AuditsDomain, including rows that were just read
            // from it.
            foreach (var product in products)
            {
                SaveAudits(product);
            }

            // Any saved audit switches the method to machine-assisted, even when the category list
            // was the one used.
            if (auditsCount > 0)
                kindOfMethod = (int)KindOfMethodRecord.MachineAssistedSearchExactTerm;
        }

        public void SaveAudits(CategoryModel categoryModel)
        {
            auditsDomain.Save(categoryModel);
        }

        /// <summary>
        /// Sets the store count for the item with this buyer code; the warehouse method below
        /// differs only in the place value.
        /// </summary>
        public void UpdateStoreQuantityAudits(string buyerItemCode, string quantity)
        {
            auditsDomain.UpdateQuantity(new UpdateQuantityLocalModel
            {
                BuyerItemCode = buyerItemCode,
                Quantity = quantity,
                RegisterType = RegisterType.Audits,
                AuditsPlaceQuantityAvailable = AuditsPlaceQuantityAvailable.Store
            });
        }

        public void UpdateTorvovioQuantityAudits(string buyerItemCode, string quantity)
        {
            auditsDomain.UpdateQuantity(new UpdateQuantityLocalModel
            {
                BuyerItemCode = buyerItemCode,
                Quantity = quantity,
                RegisterType = RegisterType.Audits,
                AuditsPlaceQuantityAvailable = AuditsPlaceQuantityAvailable.StoreWarehouse
            });
        }
    }
}
