/*
 * Lists the catalog-flagged products from ProductsDomain and filters them as the user types,
 * matching category, UPC or name. The adapter reports a tapped item through
 * IEventCatalogHandler.itemSelected. That reloads the product by UPC and opens a quantity dialog.
 * Saving writes the quantity through InventoryDomain or OutsDomain, as chosen by the "isInventory"
 * extra, and then updates and redraws that row. Both the confirm button and the toolbar back arrow
 * return to the Inventory or Outs screen and finish this one.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using Google.Android.Material.TextField;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Droid.App;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.Views.Activities.Base;
using SyraVex.Droid.Views.Activities.Inventory;
using SyraVex.Droid.Views.Activities.Outs;
using SyraVex.Droid.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using SyraVex.Core.Resources;

namespace SyraVex.Droid.Activities.Catalog
{
    [Activity(Theme = "@style/AppTheme.NoActionBar", WindowSoftInputMode = SoftInput.AdjustPan, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class CatalogActivity : BaseActivity, IEventCatalogHandler, IDialogInterfaceOnShowListener
    {
        private CatalogAdapter adapter;
        private Dialog dialogManually;
        private TextInputEditText textInputEditTextQuantity;

        [BindView(Resource.Id.toolbar)]
        private readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        [BindView(Resource.Id.recyclerview_catalog)]
        private readonly RecyclerView recyclerViewCatalog;

        [BindView(Resource.Id.textviewCautionMessage)]
        private readonly TextView textviewCautionMessage;

        [BindView(Resource.Id.confirm_button)]
        private readonly Button confirmButton;

        [BindView(Resource.Id.edittext_search)]
        private EditText editTextSearch;

        private IList<ProductModel> products = new List<ProductModel>();
        private readonly ProductsDomain productsDomain = App.App.GetInstance.GetResolver.Resolve<ProductsDomain>();
        private readonly InventoryDomain inventoryDomain = App.App.GetInstance.GetResolver.Resolve<InventoryDomain>();
        private readonly OutsDomain outsDomain = App.App.GetInstance.GetResolver.Resolve<OutsDomain>();
        private ProductModel selectedProduct = new ProductModel();
        private bool isInventory = true;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_catalog);
            Cheeseknife.Bind(this);
            InitToolbar();
            GetProducts();
            InitRecyclerView();
            InitSearchEditText();
            // A missing extra defaults to inventory mode. The flag is read last because it is only
            // consulted by later clicks and saves.
            isInventory = Intent.GetBooleanExtra("isInventory", true);
        }

        private void InitSearchEditText()
        {
            // The field is bound by Cheeseknife already, and is looked up again here before the
            // handler is attached.
            editTextSearch = FindViewById<EditText>(Resource.Id.edittext_search);
            editTextSearch.TextChanged += EditTextSearch_TextChanged;
        }

        private void EditTextSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Both the search text and each field are lowercased, so matching ignores case. For
            // example, "COLA" matches a product named "Diet Cola".
            var searchText = editTextSearch.Text.ToLower();
            var filteredList = products.Where(product => 
                product.CategoryName.ToLower().Contains(searchText) || 
                product.Upc.ToLower().Contains(searchText) ||
                product.ProductName.ToLower().Contains(searchText)).ToList();

            // Each change filters the full products list rather than the last result, so clearing
            // the text restores every product. The adapter also receives the search text.
            adapter.UpdateList(filteredList, searchText);
        }

        private void GetProducts()
        {
            var respuesta = productsDomain.Get().ToList();
            if (respuesta != null)
            {
                foreach (var model in respuesta)
                {
                    // Only products whose Catalog flag is true are kept for display and search.
                    if (model.Catalog)
                    {
                        products.Add(model);
                    }
                }
            }
        }

        private void InitToolbar()
        {
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.catalog_toolbar_title);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetHomeAsUpIndicator(ArrowBackIconGenerator.GetArrowIcon(this, Resource.Drawable.arrow_back));

            textviewCautionMessage.Text = "Please select the item that you want to add.";
        }

        /// <summary>
        /// The code does not check which item was pressed, so every menu item, the home arrow
        /// included, acts as back. It opens the mode's list screen and finishes this one.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            //BACK
            if (isInventory)
            {
                Intent mainIntent = new Intent(this, typeof(Views.Activities.Inventory.InventoryActivity));
                StartActivity(mainIntent);
                Finish();
            }
            else
            {
                Intent mainIntent = new Intent(this, typeof(Views.Activities.Outs.OutsActivity));
                StartActivity(mainIntent);
                Finish();
            }

            return false;
        }

        [OnClick(Resource.Id.confirm_button)]
        public void onConfirm(object sender, EventArgs e)
        {
            if (isInventory)
            {
                Intent mainIntent = new Intent(this, typeof(InventoryActivity));
                StartActivity(mainIntent);
                Finish();
            }
            else
            {
                Intent mainIntent = new Intent(this, typeof(OutsActivity));
                StartActivity(mainIntent);
                Finish();
            }
        }

        private void InitRecyclerView()
        {
            // products is passed by ref, so the adapter constructor can reassign this field
            // itself.
            adapter = new CatalogAdapter(ref products, this);
            recyclerViewCatalog.SetLayoutManager(new LinearLayoutManager(this));
            recyclerViewCatalog.SetAdapter(adapter);
            // Sizing the view cache to the product count lets every row stay cached instead of
            // being rebound on scroll.
            recyclerViewCatalog.SetItemViewCacheSize(products.Count);
        }

        void IEventCatalogHandler.itemSelected(string upc)
        {
            // Only space characters are trimmed from the UPC before the lookup; tabs and other
            // whitespace are kept.
            selectedProduct = productsDomain.GetProductByUpc(upc.Trim(new char[] { ' ' }));
            ShowDialogInsertManually();
        }

        private void ShowDialogInsertManually()
        {
            // A second tap while the dialog is open is ignored, so only one quantity dialog exists
            // at a time.
            if (dialogManually != null && dialogManually.IsShowing)
            {
                return;
            }

            LayoutInflater factory = LayoutInflater.From(this);
            View dialogmanuallyView = factory.Inflate(Resource.Layout.dialog_manually, null);
            var alert = new Android.App.AlertDialog.Builder(this);
            alert.SetView(dialogmanuallyView);

            var textview_leyend = dialogmanuallyView.FindViewById<TextView>(Resource.Id.textview_leyend);
            textview_leyend.Text = "Please write the quantity of the product";

            var textinputlayout_quantity = dialogmanuallyView.FindViewById<TextInputLayout>(Resource.Id.textinputlayout_quantity);
            textinputlayout_quantity.Hint = OutsStrings.HeadQuantity;

            this.textInputEditTextQuantity = dialogmanuallyView.FindViewById<TextInputEditText>(Resource.Id.textInputEditText_quantity);

            alert.SetNegativeButton(GeneralStrings.Cancel, (senderAlert, args) => { });
            alert.SetPositiveButton(GeneralStrings.Save, (senderAlert, args) =>
             {
                 // The typed text is passed on as a string without parsing, so an empty field
                 // saves an empty quantity.
                 AddOrUpdateProductManually(textInputEditTextQuantity.Text);
                 dialogManually.Dismiss();

             });

            dialogManually = alert.Create();
            // Registering this activity as the show listener makes OnShow run once the dialog is
            // visible.
            dialogManually.SetOnShowListener(this);
            dialogManually.Show();
        }

        private void AddOrUpdateProductManually(string quantity)
        {
            int indexOfItem;

            if (isInventory)
            {
                // The saved object comes from GetProductByUpc. The matching entry in the full
                // products list, found by UPC, is updated separately so that its row shows the new
                // quantity after NotifyItemChanged.
                indexOfItem = products.IndexOf(products.FirstOrDefault(x => x.Upc == selectedProduct.Upc));
                selectedProduct.StoreQuantity = quantity;
                inventoryDomain.Save(selectedProduct);
                products[indexOfItem].StoreQuantity = quantity;
                adapter.NotifyItemChanged(indexOfItem);
            }
            else
            {
                indexOfItem = products.IndexOf(products.FirstOrDefault(x => x.Upc == selectedProduct.Upc));
                selectedProduct.StoreQuantity = quantity;
                // In outs mode, the same update goes through OutsDomain instead of
                // InventoryDomain.
                outsDomain.Save(selectedProduct);
                products[indexOfItem].StoreQuantity = quantity;
                adapter.NotifyItemChanged(indexOfItem);
            }
        }

        public void OnShow(IDialogInterface dialog)
        {
            (dialogManually as AlertDialog).GetButton((int)DialogButtonType.Positive).Enabled = true;
        }
    }
}
