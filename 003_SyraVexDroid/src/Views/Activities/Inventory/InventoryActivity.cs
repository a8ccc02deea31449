/*
 * Lets the user build an inventory list of products, shown in a RecyclerView. A product can be
 * added by scanning its code, by typing its UPC and quantity in a dialog, or by going to the
 * catalog. Scanned or typed codes are looked up with the base class helpers. A code already in the
 * list only gives a warning with its current quantity. A code found in the database is added and
 * scrolled into view, and an unknown code gives an alert. The empty-state background is swapped
 * for the list once there are products. Quantity edits and checks coming back through the adapter
 * interface are passed to the base class with the inventory record type.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Text;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using CheeseBind;
using Google.Android.Material.TextField;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Resources;
using SyraVex.Droid.ViewHelper.Adapters;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.Views.Activities.BarcodeScanner;
using Clans.FabLib;
using SyraVex.Droid.Widget;
using Android.Graphics.Drawables;
using System.Reactive;
using SyraVex.Droid.Widget.Scanner;
using Autofac;
using SyraVex.Droid.App;
using Android.Graphics;
using Android.Content.Res;
using SyraVex.Droid.Activities.Catalog;
using ZXing.Mobile;
using AndroidX.RecyclerView.Widget;
using Android.Widget;

namespace SyraVex.Droid.Views.Activities.Inventory
{
    /// <summary>
    /// AdjustResize makes the window shrink when the keyboard opens, so the quantity fields in the
    /// list and in the dialog stay reachable.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.NoActionBar", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustResize)]
    public class InventoryActivity : BarcodeScannerBaseActivity, IEventHanlderProductsAdapter, ITextWatcher, IDialogInterfaceOnShowListener
    {
        #region Components

        [BindView(Resource.Id.toolbar)]
        private AndroidX.AppCompat.Widget.Toolbar toolbar;

        [BindView(Resource.Id.linearlayout_alert)]
        private LinearLayout linearlayoutAlert;

        [BindView(Resource.Id.textview_caution_message)]
        private TextView textviewCautionMessage;

        [BindView(Resource.Id.textview_tittle)]
        private TextView textviewTittle;

        [BindView(Resource.Id.linearlayout_empty_state)]
        private LinearLayout linearLayoutEmptyState;

        [BindView(Resource.Id.textview_instructions)]
        private TextView textviewInstructions;

        [BindView(Resource.Id.constraintlayout_heads)]
        private ConstraintLayout constraintlayoutHeads;

        [BindView(Resource.Id.textview_upc)]
        private TextView textviewUpc;

        [BindView(Resource.Id.textview_name)]
        private TextView textviewName;

        [BindView(Resource.Id.textview_quantity)]
        private TextView textviewQuantity;

        [BindView(Resource.Id.recyclverview_products)]
        private RecyclerView recyclverViewProducts;

        [BindView(Resource.Id.floatingActionButton_catalog)]
        private Clans.FabLib.FloatingActionButton floatingActionButtonCatalog;

        [BindView(Resource.Id.floatingActionButton_manually)]
        private Clans.FabLib.FloatingActionButton floatingActionButtonManually;

        [BindView(Resource.Id.floatingActionButton_scan_code)]
        private Clans.FabLib.FloatingActionButton floatingActionButtonScanCode;

        [BindView(Resource.Id.floatingActionButtonMenu)]
        private Clans.FabLib.FloatingActionMenu FloatingActionButtonMenu;

        [BindView(Resource.Id.imageview_background)]
        private ImageView imageViewBackground;

        /// <summary>
        /// These fields are set again each time the manual dialog is built. OnTextChanged and
        /// OnShow read them, so they always refer to the latest dialog.
        /// </summary>
        private TextInputLayout textInputLayoutUpc;
        private TextInputEditText textInputEditTextUpc;
        private TextInputEditText textInputEditTextQuantity;
        private Dialog dialogManually;

        /// <summary>
        /// Built in InitRecyclerView from the products list. The add methods notify it after
        /// inserting into that list.
        /// </summary>
        private ProductsAdapter adapter;

        #endregion

        #region Override Methods

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_inventory);
            Cheeseknife.Bind(this);
            // The record type is set before dependencies are resolved and products are loaded, and
            // the calls that follow may depend on it.
            SetCurrentRecordType(SyncronizationConstants.KeyInventoryRecord);
            ResolveDependenciesByRegisterType();
            // Products must be loaded before ValidateBackgroundOrRecycler and InitRecyclerView,
            // because both read the products list.
            GetProducts();
            ValidateBackgroundOrRecycler();
            InitRecyclerView();
            InitToolbar();
            InitFloatingActionButtonMenu();
            ConfigureBackgroundRecord();
            AddTexts();
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.inventory, menu);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Only the submit item is handled here, and it asks for confirmation before the record
            // is finished.
            if (item != null && item.ItemId == Resource.Id.action_submit)
            {
                CreateAlertFinishRecord(InventoryStrings.SubmitMessage);
                return true;
            }

            // Every other item, including the toolbar's up arrow, goes back and returns false.
            OnBackPressed();
            return false;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Init all configuration to enable the tolbar.
        /// </summary>
        void InitToolbar()
        {
            SetSupportActionBar(toolbar);
            SupportActionBar.SetTitle(Resource.String.title_inventory_activity);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
            // The colour id is first turned into an ARGB int and then wrapped in Color, because
            // SetBackgroundColor needs a colour value, not a resource id.
            toolbar.SetBackgroundColor(new Color(AndroidX.Core.Content.ContextCompat.GetColor(this, Resource.Color.mediumYellow)));
            SupportActionBar.SetHomeAsUpIndicator(ArrowBackIconGenerator.GetArrowIcon(this, Resource.Color.mediumBlue));
        }

        /// <summary>
        /// Init button configuration for floating action button.
        /// </summary>
        void InitFloatingActionButtonMenu()
        {
            // Handlers are attached once, from OnCreate. Calling this again would attach them
            // twice, and each click would then run twice.
            floatingActionButtonManually.Click += FloatingActionButtonManually_Click;
            floatingActionButtonScanCode.Click += FloatingActionButtonScanCode_Click;
            floatingActionButtonCatalog.Click += FloatingActionButtonCatalog_Click;
        }

        /// <summary>
        /// Configure the image of the background.
        /// </summary>
        private void ConfigureBackgroundRecord()
        {
            imageViewBackground.SetBackgroundResource(Resource.Drawable.backgroud_measure);
        }

        /// <summary>
        /// Add the texts in all fields of the view.
        /// </summary>
        void AddTexts()
        {
            textviewCautionMessage.Text = InventoryStrings.AlertInventory;
            textviewUpc.Text = InventoryStrings.HeadUpc;
            textviewName.Text = InventoryStrings.HeadFlowerName;
            textviewQuantity.Text = InventoryStrings.HeadQuantity;
            textviewTittle.Text = InventoryStrings.EnterQuantityTitle;
            textviewInstructions.Text = InventoryStrings.QuantityDescription;
        }

        /// <summary>
        /// Handles to click on manully button
        /// </summary>
        /// <param name="sender">Traces the request.</param>
        /// <param name="e">This is an EventArgs parameter.</param>
        private void FloatingActionButtonManually_Click(object sender, EventArgs e)
        {
            // The menu is closed before the dialog opens so the open menu does not stay over it.
            HideFloatingActionMenuButton();
            ShowDialogInsertManually();
        }

        /// <summary>
        /// Handles to click on catalog button
        /// </summary>
        /// <param name="sender">Traces the request.</param>
        /// <param name="e">This is an EventArgs parameter.</param>
        private void FloatingActionButtonCatalog_Click(object sender, EventArgs e)
        {
            HideFloatingActionMenuButton();
            ShowCatalog();
        }

        /// <summary>
        /// Show the catalog.
        /// </summary>
        private void ShowCatalog()
        {
            // The extra tells CatalogActivity that it was opened from inventory. The using block
            // only disposes the intent's wrapper after StartActivity has taken it.
            using (Intent intent = new Intent(this, typeof(CatalogActivity)))
            {
                intent.PutExtra("isInventory", true);
                StartActivity(intent);
            }
            // This activity is finished, so it is not left on the back stack behind the catalog.
            Finish();
        }

        /// <summary>
        /// Hide the member of the component if exists.
        /// </summary>
        void HideFloatingActionMenuButton()
        {
            // The true argument closes the menu with its animation.
            FloatingActionButtonMenu.Close(true);
        }

        /// <summary>
        /// Handles to click on scan code button
        /// </summary>
        /// <param name="sender">Traces the request.</param>
        /// <param name="e">This is an EventArgs parameter.</param>
        private void FloatingActionButtonScanCode_Click(object sender, EventArgs e)
        {
            if (InitScannerAsync() != null)
            {
                HideFloatingActionMenuButton();
            }
        }

        /// <summary>
        /// Creates Aert Dialog with Layout and Listeners
        /// </summary>
        void ShowDialogInsertManually()
        {
            // A new dialog and new views are inflated on every call. The field references from any
            // earlier dialog are replaced.
            LayoutInflater layoutInflater = LayoutInflater.From(this);
            View view = layoutInflater.Inflate(Resource.Layout.layout_dialog_inventory, null);
            AlertDialog.Builder dialogBuilder = new AlertDialog.Builder(this);
            dialogBuilder.SetView(view);
            TextView txtTitle = view.FindViewById<TextView>(Resource.Id.textview_title);
            txtTitle.Text = OutsStrings.EnterManuallyProducts;
            textInputLayoutUpc = view.FindViewById<TextInputLayout>(Resource.Id.textinputlayout_upc);
            textInputLayoutUpc.Hint = OutsStrings.HeadUpc;
            textInputEditTextUpc = view.FindViewById<TextInputEditText>(Resource.Id.textinputedittext_upc);
            // This activity is the text watcher, so every edit of the UPC field reaches
            // OnTextChanged. The quantity field has no watcher.
            textInputEditTextUpc.AddTextChangedListener(this);
            TextInputLayout textInputLayoutQuantity = view.FindViewById<TextInputLayout>(Resource.Id.textinputlayout_quantity);
            textInputLayoutQuantity.Hint = OutsStrings.HeadQuantity;
            textInputEditTextQuantity = view.FindViewById<TextInputEditText>(Resource.Id.textinputedittext_quantity);
            // Cancel only closes the dialog. Nothing is added.
            dialogBuilder.SetNegativeButton(GeneralStrings.Cancel, (senderAlert, args) =>
            {
                return;
            });
            dialogBuilder.SetPositiveButton(GeneralStrings.Save,
            (s, args) =>
            {
                // The raw text of both fields is passed on unparsed. The quantity is stored as the
                // typed string.
                AddOrUpdateProductManually(textInputEditTextUpc.Text, textInputEditTextQuantity.Text);
            });

            dialogManually = dialogBuilder.Create();
            dialogBuilder.Dispose();
            // The show listener is set before Show. OnShow can then disable Save at the moment the
            // buttons exist.
            dialogManually.SetOnShowListener(this);
            dialogManually.Show();
        }

        /// <summary>
        /// Initialize a Scanner async with configurations and text.
        /// </summary>
        protected async System.Threading.Tasks.Task InitScannerAsync()
        {
            // These options apply only to this screen's scans, and the times are in milliseconds.
            // Frames are analysed 300 ms after the camera opens, with at least 1000 ms between
            // continuous scans.
            var scanningOptions = new MobileBarcodeScanningOptions
            {
                DisableAutofocus = false,
                UseNativeScanning = true,
                TryHarder = true,
                AutoRotate = true,
                InitialDelayBeforeAnalyzingFrames = 300,
                DelayBetweenContinuousScans = 1000
            };

            var scanResult = await App.App.GetInstance.GetResolver.Resolve<IMobileBarcodeScannerManager>()
                                    .InitScannerAsync(CoolerStrings.ScannerTopText,
                                     CoolerStrings.ScannerBottomText,
                                    scanningOptions);

            // The pattern match rejects a null result, which then gets the not-read warning.
            if (scanResult is ZXing.Result result)
            {
                AddOrUpdateProductScan(result);
                return;
            }

            CreateSimpleAlertDialogBase(GeneralStrings.Warning, GeneralStrings.CodeNotRead, GeneralStrings.Ok);
        }

        /// <summary>
        /// Get the reference for a item RecyclerView.
        /// </summary>
        /// <param name="position">The position for search the item.</param>
        private void RequestFocusByPositionItem(int position)
        {
            // This returns null when the row is not laid out, for example when it is scrolled far
            // off screen. The null-conditional chain then makes the call do nothing.
            var viewHolder = recyclverViewProducts.FindViewHolderForAdapterPosition(position);
            var item = viewHolder?.ItemView?.FindViewById<EditText>(Resource.Id.edittext_product_quantity);
            item?.RequestFocus();
        }

        /// <summary>
        /// Refresh the recyclerView Adapter.
        /// </summary>
        private void RefreshRecyclerViewItemInserted()
        {
            // The position is taken from ItemCount, so this must run after AddProductExist has
            // added the product. Run too early, it would notify a stale position.
            adapter.NotifyItemInserted(adapter.ItemCount - ValidatorsConstants.initialIndexItemList);
        }

        /// <summary>
        /// If the recyclerView has always a space between the last item  and the container of cancel button and submit button,
        /// you need to used to make disapear this view on viewHolder when a the item is bind.
        /// </summary>
        private void SmothScrollToLastItemAdded()
        {
            // Hides the space_last_item spacer of the row found from ItemCount minus
            // restAdapterPositionLastItem. If that row has no view holder yet, the spacer is left
            // alone but the scroll still runs.
            RecyclerView.ViewHolder lastValidViewHolder = recyclverViewProducts.FindViewHolderForAdapterPosition(adapter.ItemCount - ValidatorsConstants.restAdapterPositionLastItem);
            if (lastValidViewHolder != null && lastValidViewHolder.ItemView != null)
            {
                Space itemSpace = lastValidViewHolder.ItemView.FindViewById<Space>(Resource.Id.space_last_item);
                if (itemSpace != null)
                {
                    itemSpace.Visibility = ViewStates.Gone;
                }
            }
            recyclverViewProducts.SmoothScrollToPosition(adapter.ItemCount - ValidatorsConstants.initialIndexItemList);
        }

        /// <summary>
        /// Make visible the recycler view when a product is added from the list.
        /// </summary>
        private void ReplaceBackgroundToRecycler()
        {
            // Shows the alert, headers and list and hides the empty state. Nothing in this class
            // switches back.
            linearlayoutAlert.Visibility = ViewStates.Visible;
            constraintlayoutHeads.Visibility = ViewStates.Visible;
            recyclverViewProducts.Visibility = ViewStates.Visible;
            linearLayoutEmptyState.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Validate if the recycler has products, or not, this to replace the background.
        /// </summary>
        private void ValidateBackgroundOrRecycler()
        {
            // The list is shown at start only when loaded products exist. Otherwise the
            // empty-state layout stays visible.
            if (!ValidateProductsIsEmtpy())
            {
                ReplaceBackgroundToRecycler();
            }
        }

        /// <summary>
        /// Init all configurations of the recycler view.
        /// </summary>
        private void InitRecyclerView()
        {
            // The adapter is built from the products list loaded in GetProducts.
            adapter = new ProductsAdapter(ref products, this);
            LinearLayoutManager layoutManager = new LinearLayoutManager(this);
            // With nested scrolling off, the list does not pass its scroll on to a parent that
            // scrolls.
            recyclverViewProducts.NestedScrollingEnabled = false;
            recyclverViewProducts.SetLayoutManager(layoutManager);
            recyclverViewProducts.SetAdapter(adapter);
            // Up to itemCacheSize off-screen rows are kept without rebinding.
            recyclverViewProducts.SetItemViewCacheSize(ValidatorsConstants.itemCacheSize);
        }

        public void ShowAlertMax()
        {
            // Shows a warning with the maximum-quantity message.
            CreateSimpleAlertDialogBase(GeneralStrings.Warning, InventoryStrings.MaxQuantityMessage, GeneralStrings.Ok);
        }

        #endregion

        #region ITexWatcher Methods

        /// <summary>
        /// Rise event after text has changed.
        /// </summary>
        /// <param name="s">the new character sequence.</param>
        public void AfterTextChanged(IEditable s) { }

        /// <summary>
        /// Rise event before text has changed.
        /// </summary>
        /// <param name="s">The old character sequence.</param>
        /// <param name="start">THe start position.</param>
        /// <param name="count">The count.</param>
        /// <param name="after">The state.</param>
        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) { }

        /// <summary>
        /// Rise event on text has changed.
        /// </summary>
        /// <param name="s">The new character sequence.</param>
        /// <param name="start">The start position.</param>
        /// <param name="before">The before state.</param>
        /// <param name="count">The count.</param>
        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // Runs on each edit of the UPC field. While the text is shorter than
            // maxLengthUPCNumber, the field shows MaxUPCMessage and Save stays disabled.
            if (s != null && s.ToString() != null && s.ToString().Length < ValidatorsConstants.maxLengthUPCNumber)
            {
                textInputLayoutUpc.Error = OutsStrings.MaxUPCMessage;
                ((AlertDialog)dialogManually).GetButton((int)DialogButtonType.Positive).Enabled = false;
                return;
            }

            // At or above that length, the error is cleared and Save is enabled. A null sequence
            // skips the length check and also ends up here.
            textInputLayoutUpc.ErrorEnabled = false;
            ((AlertDialog)dialogManually).GetButton((int)DialogButtonType.Positive).Enabled = true;
        }

        #endregion

        #region IDialogInterfaceOnShowListener Implements

        /// <summary>
        /// The event to repeat when the dialog is show for start configuration.
        /// </summary>
        /// <param name="dialog">The dialog configured.</param>
        public void OnShow(IDialogInterface dialog)
        {
            ((AlertDialog)dialogManually).GetButton((int)DialogButtonType.Positive).Enabled = false;
        }

        #endregion

        #region View Actions

        private void AddOrUpdateProductManually(string upc, string quantity)
        {
            // A position of zero or more means the UPC is already in the list. The product is then
            // left unchanged and the warning shows its current StoreQuantity.
            var positionItemAdded = FindPositionInList(upc);
            if (positionItemAdded >= ValidatorsConstants.zero)
            {
                CreateSimpleAlertDialogBase(GeneralStrings.Warning, String.Format(CultureInfo.CurrentCulture, InventoryStrings.SameProductMessageQuantity, FindProductByUpc(upc).StoreQuantity), GeneralStrings.Ok);
            }
            else if (ValidateExistingProductDatabaseByUpc(upc))
            {
                // The database product has its quantity overwritten with the dialog text before it
                // is added.
                ProductModel product = GetProductByUpc(upc);
                product.StoreQuantity = quantity;
                // Add, show, notify, scroll: this order matters, since the notify and scroll both
                // compute positions from the new ItemCount.
                AddProductExist(product);
                ReplaceBackgroundToRecycler();
                RefreshRecyclerViewItemInserted();
                SmothScrollToLastItemAdded();
            }
            else
            {
                // Nothing is added for an unknown UPC, but the list views are still made visible.
                CreateSimpleAlertDialogBase(InventoryStrings.ProductNoUPC, InventoryStrings.ProductNoUPCAlert, GeneralStrings.Ok);
                ReplaceBackgroundToRecycler();
            }
        }

        private void AddOrUpdateProductScan(ZXing.Result result)
        {
            // Same flow as the manual add, keyed on the scanned text.
            var positionItemAdded = FindPositionInList(result.Text);
            if (positionItemAdded >= ValidatorsConstants.zero)
            {
                CreateSimpleAlertDialogBase(GeneralStrings.Warning, 
                    String.Format(CultureInfo.CurrentCulture, InventoryStrings.SameProductMessageQuantity, FindProductByUpc(result.Text).StoreQuantity), GeneralStrings.Ok);
                // For a scanned duplicate, focus also moves to the quantity field of the existing
                // row so it can be edited.
                RequestFocusByPositionItem(positionItemAdded);
            }
            else if (ValidateExistingProductDatabaseByUpc(result.Text))
            {
                // Unlike the manual path, the product keeps the StoreQuantity it was loaded with.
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

       
        /// <summary>
        /// Passes the check straight to ValidateHypotheticalInventory and returns its result
        /// unchanged.
        /// </summary>
        public bool ValidateHypothetical(string upc, int quantity)
        {
            return ValidateHypotheticalInventory(upc, quantity);
        }

        /// <summary>
        /// Update quantity on inventory
        /// </summary>
        /// <param name="upc"> Upc to update</param>
        /// <param name="quantity"> new quantity</param>
        public void UpdateQuantityInventory(string upc, string quantity)
        {
            // The quantity is passed on as a string, with the record type fixed to Inventory.
            UpdateQuantity(upc, quantity, RegisterType.Inventory);
        }
        #endregion
    }
}
