/*
 * Binds a product row with an editable quantity and pushes each edit back into the shared product
 * list and the adapter's handler. BindView detaches the previous text watcher, writes the UPC,
 * name and stored quantity, and colours the field from ValidateHypothetical. It then attaches a
 * watcher bound to this position. ValidateQuantity runs on every text change: it parses the text,
 * recolours the border, raises the limit alert when needed and stores the raw text.
 */
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Validators;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using System.Collections.Generic;
using System.Globalization;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class ProductViewHolder : RecyclerView.ViewHolder
    {
        private IList<ProductModel> products;
        private IEventHanlderProductsAdapter eventHanlderProductsAdapter;
        /// <summary>
        /// Kept so the next bind can remove it. Without that, a recycled row would also run old
        /// watchers that write to other positions.
        /// </summary>
        private System.EventHandler<AfterTextChangedEventArgs> quantityChanged;
        public CardView LayoutCardview { get; set; }
        public TextView TextviewProductUpc { get; set; }
        public TextView TextviewProductName { get; set; }
        public EditText EdittextProductQuantity { get; set; }
        public Space SpaceLastItem { get; set; }


        public ProductViewHolder(View itemView) : base(itemView)
        {
            if (itemView != null)
            {
                LayoutCardview = itemView.FindViewById<CardView>(Resource.Id.cardview_product);
                TextviewProductUpc = itemView.FindViewById<TextView>(Resource.Id.textview_product_upc);
                TextviewProductName = itemView.FindViewById<TextView>(Resource.Id.textview_product_name);
                EdittextProductQuantity = itemView.FindViewById<EditText>(Resource.Id.edittext_product_quantity);
                SpaceLastItem = itemView.FindViewById<Space>(Resource.Id.space_last_item);
            }
        }
        public void BindView(ProductViewHolder productViewHolder, IList<ProductModel> productsTemp, int position, IEventHanlderProductsAdapter eventHanlderProductsAdapter)
        {
            products = productsTemp;
            this.eventHanlderProductsAdapter = eventHanlderProductsAdapter;
            // Detached before the quantity text is set below, so filling the field does not fire
            // ValidateQuantity and write a quantity back.
            productViewHolder.EdittextProductQuantity.AfterTextChanged -= quantityChanged;

            productViewHolder.TextviewProductUpc.Text = string.Empty;
            productViewHolder.TextviewProductName.Text = string.Empty;
            productViewHolder.TextviewProductUpc.Text = products[position].Upc;
            productViewHolder.TextviewProductName.Text = products[position].ProductName;

            // A stored quantity is shown only when a handler exists and the quantity is non-empty.
            // It must then be an integer string, because int.Parse throws otherwise. The border is
            // blue when ValidateHypothetical accepts the quantity and red when it does not.
            if (eventHanlderProductsAdapter != null && !string.IsNullOrEmpty(products[position].StoreQuantity)
                && products[position].Upc.Equals(productViewHolder.TextviewProductUpc.Text))
            {
                productViewHolder.EdittextProductQuantity.Text = string.Empty + products[position].StoreQuantity;
                productViewHolder.EdittextProductQuantity.SetBackgroundResource((eventHanlderProductsAdapter.ValidateHypothetical(products[position].Upc, int.Parse(products[position].StoreQuantity, CultureInfo.InvariantCulture))) ? Resource.Drawable.border_blue : Resource.Drawable.border_red);
            }
            else
            {
                productViewHolder.EdittextProductQuantity.Text = string.Empty;
            }
            quantityChanged = (object sender, AfterTextChangedEventArgs args) =>
            {
                ValidateQuantity(position, productViewHolder);
            };
            productViewHolder.EdittextProductQuantity.AfterTextChanged += quantityChanged;
            // Focus goes to the quantity field only for the row whose position equals
            // products.Count minus initialIndexItemList.
            if (position == products.Count - ValidatorsConstants.initialIndexItemList)
            {
                productViewHolder.EdittextProductQuantity.RequestFocus();
            }
        }

        private void ValidateQuantity(int position, ProductViewHolder inventoryViewHolder)
        {
            string quantity = inventoryViewHolder.EdittextProductQuantity.Text;
            // Empty text counts as zero.
            if (string.IsNullOrEmpty(quantity)) quantity = ValidatorsConstants.zero.ToString(CultureInfo.InvariantCulture);
            // Text that is not an int, such as "-" or a value past int.MaxValue, shows the limit
            // alert and stores nothing.
            if (!int.TryParse(quantity, NumberStyles.Integer, CultureInfo.InvariantCulture, out int q))
            {
                eventHanlderProductsAdapter.ShowAlertMax();
                return;
            }

            inventoryViewHolder.EdittextProductQuantity.SetBackgroundResource((eventHanlderProductsAdapter.ValidateHypothetical(products[position].Upc, q)) ? Resource.Drawable.border_blue : Resource.Drawable.border_red);
            // A value above quantityValue is still stored and forwarded; the alert is only added
            // on top.
            if (q > InventoryValidators.quantityValue)
            {
                eventHanlderProductsAdapter.ShowAlertMax();
            }
            // The raw text is stored, not q. Typing "007" stores "007", while validation used 7.
            products[position].StoreQuantity = quantity;
            eventHanlderProductsAdapter.UpdateQuantityInventory(products[position].Upc, quantity);

        }
    }
}
