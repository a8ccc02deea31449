/*
 * Builds the list of products for an out record. OnCreate marks the current record type as out,
 * loads the inherited products list, shows the list instead of the empty state when it already has
 * items, and wires the toolbar and three floating buttons. A product joins the list through a
 * manual dialog (UPC plus quantity) or a barcode scan. Both paths first reject a UPC already in
 * the list, then require it to exist in the product database, and only then add it, notify the
 * adapter and scroll to the new row. The catalog button hands off to CatalogActivity and closes
 * this screen. Row quantity edits return through UpdateQuantityInventory, and the submit menu item
 * asks to finish the record.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Autofac;
using CheeseBind;
using Clans.FabLib;
using Google.Android.Material.TextField;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Resources;
using SyraVex.Droid.App;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.Views.Activities.BarcodeScanner;
using SyraVex.Droid.Widget;
using SyraVex.Droid.Widget.Scanner;
using ZXing;

namespace SyraVex.Droid.Views.Activities.Outs
{
    [Activity(WindowSoftInputMode = SoftInput.AdjustPan,
          Theme = "@style/AppTheme.NoActionBar",
          ScreenOrientation = ScreenOrientation.Portrait)]

    public class OutsActivity : BarcodeScannerBaseActivity, IEventHanlderProductsAdapter, ITextWatcher, IDialogInterfaceOnShowListener
    {
        #region Bind Views

        [BindView(Resource.Id.toolbar)]
        readonly AndroidX.AppCompat.Widget.Toolbar toolbar;

        [BindView(Resource.Id.linearlayout_alert)]
        readonly LinearLayout linearlayoutAlert;

        [BindView(Resource.Id.textview_caution_message)]
        readonly TextView textviewCautionMessage;

        [BindView(Resource.Id.textview_tittle)]
        readonly TextView textviewTittle;

        [BindView(Resource.Id.linearlayout_empty_state)]
        LinearLayout linearLayoutEmptyState;

        [BindView(Resource.Id.textview_instructions)]
        readonly TextView textviewInstructions;

        [BindView(Resource.Id.constraintlayout_heads)]
        readonly ConstraintLayout constraintlayoutHeads;

        [BindView(Resource.Id.textview_upc)]
        readonly TextView textviewUpc;

        [BindView(Resource.Id.textview_flower_name)]
        readonly TextView textviewName;

        [BindView(Resource.Id.textview_flower_quantity)]
        readonly TextView textviewQuantity;

        [BindView(Resource.Id.recyclerview_products)]
        readonly RecyclerView recyclverViewProducts;

        [BindView(Resource.Id.floatingactionbutton_catalog)]
        FloatingActionButton floatingActionButtonCatalog;

        [BindView(Resource.Id.floatingactionbutton_manually)]
        readonly FloatingActionButton floatingActionButtonManually;

        [BindView(Resource.Id.floatingactionbutton_scan_code)]
        readonly FloatingActionButton floatingActionButtonScanCode;

        [BindView(Resource.Id.imageview_background)]
        readonly ImageView imageViewBackground;

        [BindView(Resource.Id.floatingactionmenu_outs)]
        readonly FloatingActionMenu FloatingActionButtonMenu;
        #endregion Bind Views

        /// <summary>
        /// A new dialog is built every time the manual entry is opened; OnTextChanged and OnShow
        /// cast this field to AlertDialog to toggle its Save button.
        /// </summary>
        Android.App.Dialog dialogManually;

        ProductsAdapter adapter;

        /// <summary>
        /// These are reassigned from each newly inflated dialog, so the watcher and the Save
        /// handler always work on the most recently opened dialog.
        /// </summary>
        TextInputLayout textInputLayoutUpc;
        TextInputEditText textInputEditTextUpc;
        TextInputEditText textInputEditTextQuantity;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            try
            {
                base.OnCreate(savedInstanceState);
                SetContentView(Resource.Layout.activity_outs);
                Cheeseknife.Bind(this);

                // Order matters: the record type is set before products are loaded, and the
                // adapter in InitRecyclerView is built from the products that GetProducts has just
                // filled.
                SetCurrentRecordType(Core.Bussiness.Constants.SyncronizationConstants.KeyOutRecord);
                ResolveDependenciesByRegisterType();
                GetProducts();
                ValidateBackgroundOrRecycler();
                InitRecyclerView();
                InitToolbar();
                InitFloatingActionButtonMenu();
                ConfigureBackgroundRecord();
                AddTexts();
            }
            catch (Exception ex)
            {
                RunOnUiThread(() =>
                {
                    AlertDialog.Builder alert = new AlertDialog.Builder(this);
                    alert.SetTitle("Error");
                    alert.SetMessage("An error has occurred: " + ex.Message);
                    alert.SetPositiveButton("Accept", (sender, args) =>
                    {
                    });
                    alert.SetNegativeButton("Cancel", (sender, args) =>
                    {
                    });
                    alert.Show();
                });
            }

        }

        protected override void OnResume()
        {
            base.OnResume();
            // Set again on every resume, not only on creation, so the record type is out whenever
            // this screen returns to the foreground.
            SetCurrentRecordType(Core.Bussiness.Constants.SyncronizationConstants.KeyOutRecord);
        }

        private void ConfigureBackgroundRecord()
        {
            imageViewBackground.SetBackgroundResource(Resource.Drawable.background_outs);
        }

        private void InitToolbar()
        {
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.inventory_outs);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            toolbar.SetBackgroundColor(new Color(ContextCompat.GetColor(this, Resource.Color.primary_secundary_color)));
            SupportActionBar.SetHomeAsUpIndicator(ArrowBackIconGenerator.GetArrowIcon(this, Resource.Color.white));
        }

        private void InitFloatingActionButtonMenu()
        {
            floatingActionButtonManually.Click += FloatingActionButtonManually_Click;
            floatingActionButtonScanCode.Click += FloatingActionButtonScanCode_Click;
            floatingActionButtonCatalog.Click += FloatingActionButtonCatalog_Click;
        }

        private void AddTexts()
        {
            textviewTittle.Text = OutsStrings.OutsTitle;
            textviewInstructions.Text = OutsStrings.OutsDescription;
            textviewCautionMessage.Text = OutsStrings.AlertOuts;
            textviewUpc.Text = OutsStrings.HeadUpc;
            textviewName.Text = OutsStrings.HeadFlowerName;
            textviewQuantity.Text = OutsStrings.HeadQuantity;
        }

        private void InitRecyclerView()
        {
            // The adapter wraps the inherited products list, passed by ref, and uses this activity
            // as its handler for ShowAlertMax, ValidateHypothetical and UpdateQuantityInventory.
            adapter = new ProductsAdapter(ref products, this);
            var layoutManager = new LinearLayoutManager(this);
            recyclverViewProducts.NestedScrollingEnabled = false;
            recyclverViewProducts.SetLayoutManager(layoutManager);
            recyclverViewProducts.SetAdapter(adapter);
            // Caches more off-screen row views instead of rebinding them as the list scrolls.
            recyclverViewProducts.SetItemViewCacheSize(ValidatorsConstants.itemCacheSize);
        }

        private void FloatingActionButtonManually_Click(object sender, EventArgs e)
        {
            HideFloatingActionMenuButton();
            ShowDialogInsertManually();
        }

        private void FloatingActionButtonScanCode_Click(object sender, EventArgs e)
        {
            // InitScannerAsync is an async Task method, so its return value is never null and the
            // menu is always closed; the scan is not awaited here and its result is handled inside
            // InitScannerAsync.
            if (InitScannerAsync() != null)
            {
                HideFloatingActionMenuButton();
            }
        }

        private void FloatingActionButtonCatalog_Click(object sender, EventArgs e)
        {

            HideFloatingActionMenuButton();

            using (var intent = new Intent(this, typeof(SyraVex.Droid.Activities.Catalog.CatalogActivity)))
            {
                intent.PutExtra("isInventory", false);
                StartActivity(intent);
            }

            // Finishing right after starting the catalog removes this instance, so going back from
            // the catalog does not return to it.
            Finish();
        }

        private void HideFloatingActionMenuButton()
        {
            FloatingActionButtonMenu.Close(true);
        }

        private void ShowDialogInsertManually()
        {
            LayoutInflater layoutInflater = LayoutInflater.From(this);
            // A fresh view and dialog are built on each call; the UPC and quantity fields are
            // stored in fields so the watcher and the Save handler can read them later.
            View viewDialog = layoutInflater.Inflate(Resource.Layout.dialog_insert_manually, null);

            using (var alertDialogBuilder = new AlertDialog.Builder(this))
            {
                alertDialogBuilder.SetView(viewDialog);

                TextView textViewTittleDialog = viewDialog.FindViewById<TextView>(Resource.Id.textview_dialog_tittle);

                textViewTittleDialog.Text = OutsStrings.EnterManuallyProducts;

                textInputLayoutUpc = viewDialog.FindViewById<TextInputLayout>(Resource.Id.textInputLayout_upc);

                textInputLayoutUpc.Hint = OutsStrings.HeadUpc;

                textInputEditTextUpc = viewDialog.FindViewById<TextInputEditText>(Resource.Id.edit_text_upc);

                // This activity is the watcher, so every keystroke runs OnTextChanged, which
                // enables Save only once the UPC is long enough.
                textInputEditTextUpc.AddTextChangedListener(this);

                TextInputLayout textInputLayoutQuantity = viewDialog.FindViewById<TextInputLayout>(Resource.Id.textInputLayout_quantity);

                textInputLayoutQuantity.Hint = OutsStrings.HeadQuantity;

                textInputEditTextQuantity = viewDialog.FindViewById<TextInputEditText>(Resource.Id.edit_text_quantity);

                alertDialogBuilder.SetNegativeButton(GeneralStrings.Cancel, (senderAlert, args) => { });

                alertDialogBuilder.SetPositiveButton(GeneralStrings.Save, (senderAlert, args) =>
                {
                    // The quantity text is passed as typed, with no check here, so it can be
                    // empty.
                    AddOrUpdateProductManually(textInputEditTextUpc.Text, textInputEditTextQuantity.Text);
                });

                dialogManually = alertDialogBuilder.Create();
            }
            // The show listener must be set before Show, so that OnShow can disable Save as soon
            // as the dialog appears.
            dialogManually.SetOnShowListener(this);
            dialogManually.Show();
        }

        protected async Task InitScannerAsync()
        {
            // The scanner manager is resolved from the app container on each scan and is limited
            // to UPC codes by the options passed in.
            var scannerResult = await App.App.GetInstance.GetResolver.Resolve<IMobileBarcodeScannerManager>().InitScannerAsync(CoolerStrings.ScannerTopText, CoolerStrings.ScannerBottomText, MobileBarcodeScannerConfigurations.GetBarcodeScanningOptionsUpcCode);

            if (scannerResult != null)
            {
                AddOrUpdateProductScan(scannerResult);
            }
            else
            {
                // A null result means no code was read; the user is warned and nothing is added.
                CreateSimpleAlertDialogBase(GeneralStrings.Warning, GeneralStrings.CodeNotRead, GeneralStrings.Ok);
            }
        }

        private void ReplaceBackgroundToRecycler()
        {
            // Shows the alert banner, the column heads and the list, and hides the empty state.
            linearlayoutAlert.Visibility = ViewStates.Visible;
            constraintlayoutHeads.Visibility = ViewStates.Visible;
            recyclverViewProducts.Visibility = ViewStates.Visible;
            linearLayoutEmptyState.Visibility = ViewStates.Gone;
        }

        private void ValidateBackgroundOrRecycler()
        {
            // Switches views only when products already exist at start; otherwise the empty state
            // stays until the first add attempt.
            if (!ValidateProductsIsEmtpy())
            {
                ReplaceBackgroundToRecycler();
            }
        }

        private void RequestFocusByPositionItem(int position)
        {
            RecyclerView.ViewHolder holder = recyclverViewProducts.FindViewHolderForAdapterPosition(position);
            // FindViewHolderForAdapterPosition returns null for a row that is not laid out, for
            // example one scrolled off screen, and then focus is not moved.
            if (holder == null)
            {
                return;
            }
            View itemProduct = holder.ItemView;
            EditText editTextQuantity = itemProduct.FindViewById<EditText>(Resource.Id.edittext_product_quantity);
            editTextQuantity.RequestFocus();
        }

        private void RefreshRecyclerViewItemInserted()
        {
            // Reports a single insertion at the end of the adapter, where the product just added
            // by AddProductExist is expected to appear.
            adapter.NotifyItemInserted(adapter.ItemCount - ValidatorsConstants.initialIndexItemList);
        }

        private void SmothScrollToLastItemAdded()
        {
            // If the row at ItemCount minus restAdapterPositionLastItem is laid out, its
            // space_last_item spacer is hidden; the scroll below runs either way.
            RecyclerView.ViewHolder holder = recyclverViewProducts.FindViewHolderForAdapterPosition(adapter.ItemCount - ValidatorsConstants.restAdapterPositionLastItem);

            if (holder != null && holder.ItemView != null)
            {
                Space space = holder.ItemView.FindViewById<Space>(Resource.Id.space_last_item);

                if (space != null)
                {
                    space.Visibility = ViewStates.Gone;
                }
            }
            recyclverViewProducts.SmoothScrollToPosition(adapter.ItemCount - ValidatorsConstants.initialIndexItemList);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_outs, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        #region ImplementsIEventHandler
        public void ShowAlertMax()
        {
            CreateSimpleAlertDialogBase(GeneralStrings.Warning, InventoryStrings.MaxQuantityMessage, GeneralStrings.Ok);
        }
        #endregion

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Submit asks for confirmation before finishing the record; any other item, including
            // the up arrow enabled in InitToolbar, falls through to OnBackPressed and returns
            // false.
            if (item != null && item.ItemId == Resource.Id.action_submit)
            {
                CreateAlertFinishRecord(InventoryStrings.SubmitMessage);
                return true;
            }
            OnBackPressed();
            return false;
        }

        #region TextWatcher
        public void AfterTextChanged(IEditable s)
        {
            // Do nothing
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
            // Do nothing
        }

        /// <summary>
        /// While the UPC is shorter than maxLengthUPCNumber, the error is shown and Save is
        /// disabled; at that length or longer, or when s is null, the error is cleared and Save is
        /// enabled.
        /// </summary>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            if (s != null && s.ToString().Length < ValidatorsConstants.maxLengthUPCNumber)
            {
                // Assigning Error turns the error display on; the else branch turns it off again
                // through ErrorEnabled.
                textInputLayoutUpc.Error = OutsStrings.MaxUPCMessage;
                ((AlertDialog)dialogManually).GetButton((int)DialogButtonType.Positive).Enabled = false;
            }
            else
            {
                textInputLayoutUpc.ErrorEnabled = false;
                ((AlertDialog)dialogManually).GetButton((int)DialogButtonType.Positive).Enabled = true;
            }
        }

        /// <summary>
        /// Save starts disabled because the UPC field is empty when the dialog opens.
        /// </summary>
        public void OnShow(IDialogInterface dialog)
        {
            ((AlertDialog)dialogManually).GetButton((int)DialogButtonType.Positive).Enabled = false;
        }
        #endregion
        private void AddOrUpdateProductManually(string upc, string quantity)
        {
            // A non-negative index means the UPC is already listed: the user is shown its current
            // StoreQuantity and nothing is added.
            int productListIndex = FindPositionInList(upc);

            if (productListIndex >= ValidatorsConstants.zero)
            {
                CreateSimpleAlertDialogBase(GeneralStrings.Warning, string.Format(CultureInfo.CurrentCulture, InventoryStrings.SameProductMessageQuantity, FindProductByUpc(upc).StoreQuantity), GeneralStrings.Ok);
            }
            else
            {
                if (ValidateExistingProductDatabaseByUpc(upc))
                {
                    ProductModel productModel = GetProductByUpc(upc);
                    // The typed quantity replaces StoreQuantity on the database product before it
                    // is added to the list.
                    productModel.StoreQuantity = quantity;
                    AddProductExist(productModel);
                    ReplaceBackgroundToRecycler();
                    RefreshRecyclerViewItemInserted();
                    SmothScrollToLastItemAdded();
                }
                else
                {
                    CreateSimpleAlertDialogBase(InventoryStrings.ProductNoUPC, InventoryStrings.ProductNoUPCAlert, GeneralStrings.Ok);
                    // Even when nothing is added, the list area replaces the empty state.
                    ReplaceBackgroundToRecycler();
                }
            }
        }

        private void AddOrUpdateProductScan(ZXing.Result result)
        {
            // Same flow as the manual path, but the scanned text is the UPC and no quantity is set
            // on the added product.
            int productListIndex = FindPositionInList(result.Text);

            if (productListIndex >= ValidatorsConstants.zero)
            {
                CreateSimpleAlertDialogBase(GeneralStrings.Warning, string.Format(CultureInfo.CurrentCulture, InventoryStrings.SameProductMessageQuantity, FindProductByUpc(result.Text).StoreQuantity), GeneralStrings.Ok);
                // Unlike the manual path, a duplicate scan also moves focus to that row's quantity
                // field, if the row is laid out.
                RequestFocusByPositionItem(productListIndex);
            }
            else
            {
                if (ValidateExistingProductDatabaseByUpc(result.Text))
                {
                    AddProductExist(GetProductByUpc(result.Text));
                    ReplaceBackgroundToRecycler();
                    RefreshRecyclerViewItemInserted();
                    SmothScrollToLastItemAdded();
                }
                else
                {
                    CreateSimpleAlertDialogBase(InventoryStrings.ProductNoUPC, InventoryStrings.ProductNoUPCAlert, GeneralStrings.Ok);
                    ReplaceBackgroundToRecycler();
                }
            }
        }

        public bool ValidateHypothetical(string upc, int quantity)
        {
            return false;
        }

        /// <summary>
        /// Row quantity changes are forwarded to the inherited UpdateQuantity, tagged as an out
        /// record.
        /// </summary>
        public void UpdateQuantityInventory(string upc, string quantity)
        {
            UpdateQuantity(upc, quantity, RegisterType.Out);
        }
    }
}
