/*
 * Shows catalog products in a RecyclerView and reports a tapped product's UPC to the catalog
 * handler. It keeps an unfiltered snapshot and the list currently shown. UpdateList swaps in a
 * filtered list together with the query that produced it, and GetProductForPosition uses that
 * query to choose which list a tapped position indexes. Card taps are blocked for half a second
 * after each tap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.ViewHelper.ViewHolder;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class CatalogAdapter : RecyclerView.Adapter
    {
        public List<ProductModel> products;
        /// <summary>
        /// Copied at construction and never replaced, so it stays the full list used whenever no
        /// search text is set.
        /// </summary>
        private List<ProductModel> originalProducts;
       
        private readonly IEventCatalogHandler eventCatalogHandler;
        private string searchText = string.Empty;

        public CatalogAdapter(ref IList<ProductModel> productModels, IEventCatalogHandler eventCatalogHandler)
        {
            this.eventCatalogHandler = eventCatalogHandler;
            originalProducts = productModels.ToList();
            products = originalProducts.ToList();
        }

        public override int ItemCount
        {
            get
            {
                return products.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as CatalogViewHolder).BindView(products, holder as CatalogViewHolder, position, eventCatalogHandler);
            var card = holder.ItemView.FindViewById(Resource.Id.card_view);

            // Recycled holders keep their last card handler, so it is removed before the new one
            // is added. This leaves one card handler per holder, bound to the current position.
            card.Click -= (holder as CatalogViewHolder).CardClick;
            (holder as CatalogViewHolder).CardClick = (u, s) =>
            {
                var product = GetProductForPosition(position);
                // The card stays unclickable for 500 ms and is re-enabled on the main looper, so a
                // quick double tap sends one selection.
                card.Clickable = false;
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    card.Clickable = true;
                }, 500);
                CatalogoSelected_Click(product.Upc);
            };
            card.Click += (holder as CatalogViewHolder).CardClick;
        }
        private ProductModel GetProductForPosition(int position)
        {
            // With no search text the shown list matches the snapshot, so the snapshot is indexed.
            // With a query, the filtered list is used when the position is in range; otherwise it
            // falls back to the snapshot.
            if (string.IsNullOrEmpty(searchText))
            {
                if (position >= ValidatorsConstants.zero)
                {
                    return originalProducts[position];
                }
            }
            else
            {
                if (position >= ValidatorsConstants.zero && position < products.Count)
                {
                    return products[position];
                }
            }

            return originalProducts[position];
        }



        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;
            if (parent != null)
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_catalog, parent, false);

            return new CatalogViewHolder(itemView);
        }
        void CatalogoSelected_Click(string upc)
        {
            eventCatalogHandler.itemSelected(upc);
        }

        /// <summary>
        /// Pass the query together with its matching list. An empty query makes taps resolve
        /// against the snapshot again.
        /// </summary>
        public void UpdateList(List<ProductModel> newList, string searchQuery)
        {
            products = newList;
            searchText = searchQuery;
            NotifyDataSetChanged();
        }
    }
}
