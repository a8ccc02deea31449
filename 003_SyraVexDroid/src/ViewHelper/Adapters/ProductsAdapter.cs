/*
 * Binds a list of product models to RecyclerView rows built from the item_product layout. Each
 * holder is handed the whole list, its position and the caller's event handler.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.ViewHelper.ViewHolder;
using System.Collections;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class ProductsAdapter : RecyclerView.Adapter
    {
        private readonly IList<ProductModel> products;
        private readonly IEventHanlderProductsAdapter eventHanlderProductsAdapter;

        public ProductsAdapter(ref IList<ProductModel> productModels, IEventHanlderProductsAdapter eventHanlderProductsAdapter)
        {
            this.eventHanlderProductsAdapter = eventHanlderProductsAdapter;
            // Keeps the caller's list instance itself, so items added or removed through that
            // reference appear once the adapter is notified. The ref modifier has no further
            // effect after the constructor returns.
            products = productModels;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;

            if (parent != null)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_product, parent, false);
            }

            return new ProductViewHolder(itemView); 
        }

        public override int ItemCount => products.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as ProductViewHolder).BindView(holder as ProductViewHolder,products, position, eventHanlderProductsAdapter);
        }
    }
}
