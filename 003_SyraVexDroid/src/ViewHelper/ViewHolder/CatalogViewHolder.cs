/*
 * Holds one catalog card's views and fills them from a product list in BindView. It loads the
 * product image with Picasso and makes an image tap report the product's UPC to the catalog
 * handler. BindView stores the list and the handler in fields that the tap handler reads later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using Square.Picasso;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class CatalogViewHolder : RecyclerView.ViewHolder
    {
        private ICollection<ProductModel> products;
        private IEventCatalogHandler eventCatalogHandler;
        public CardView CardviewCatalog { get; set; }
        public TextView TextviewUpc { get; set; }
        public TextView TextviewCategoryName { get; set; }
        public TextView TextviewProductName { get; set; }
        public ImageView ImageCatalog { get; set; }
        public TextView TextQuantity { get; set; }
        public EventHandler CardClick { get; set; }
        /// <summary>
        /// Kept so the next BindView can detach it before attaching a new one.
        /// </summary>
        private EventHandler imageClick;

        /// <summary>
        /// When itemView is null, the views stay null and BindView cannot fill them.
        /// </summary>
        public CatalogViewHolder(View itemView) : base(itemView)
        {
            if (itemView != null)
            {
                CardviewCatalog = itemView.FindViewById<CardView>(Resource.Id.cardview_catalog);
                TextviewUpc = itemView.FindViewById<TextView>(Resource.Id.textview_upc);
                TextviewCategoryName = itemView.FindViewById<TextView>(Resource.Id.textview_categoryname);
                TextviewProductName = itemView.FindViewById<TextView>(Resource.Id.tv_product_name_audit);
                ImageCatalog = itemView.FindViewById<ImageView>(Resource.Id.image_catalog);
                TextQuantity = itemView.FindViewById<TextView>(Resource.Id.textview_product_quantity);

            }
        }

        [Obsolete]
        public void BindView(ICollection<ProductModel> productsTemp, CatalogViewHolder catalogViewHolder, int position, IEventCatalogHandler eventCatalogHandler)
        {
            // The adapter passes this same holder as catalogViewHolder, so the text views set here
            // and the ImageCatalog used below belong to one row.
            products = productsTemp;
            this.eventCatalogHandler = eventCatalogHandler;

            catalogViewHolder.TextviewUpc.Text = products.ElementAt(position).Upc;
            catalogViewHolder.TextviewCategoryName.Text = products.ElementAt(position).CategoryName;
            catalogViewHolder.TextviewProductName.Text = products.ElementAt(position).ProductName;
            catalogViewHolder.TextQuantity.Text = products.ElementAt(position).StoreQuantity;
            Picasso.With(global::Android.App.Application.Context)
                .Load(products.ElementAt(position).Url)
                .Into(ImageCatalog);
            // Removing the previous handler keeps one image handler per recycled holder. The new
            // lambda captures this bind's position, so a tap selects the product at that index of
            // the stored list.
            ImageCatalog.Click -= imageClick;
            imageClick = (u, s) => { CatalogoSelected_Click(products.ElementAt(position).Upc); };
            ImageCatalog.Click += imageClick;
        }

        void CatalogoSelected_Click(string upc)
        {
            eventCatalogHandler.itemSelected(upc);
        }
    }
}
