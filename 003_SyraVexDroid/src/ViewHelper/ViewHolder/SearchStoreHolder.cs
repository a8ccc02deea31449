/*
 * Shows one name per store-search row, either a store's name or a plain option string. It reports
 * the tapped row's position through the getStore callback.
 */
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using System;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class SearchStoreHolder : RecyclerView.ViewHolder
    {

        public CardView CardviewSearchStoreItem { get; set; }
        public TextView Name { get; set; }

        public SearchStoreHolder(View itemView, Action<int> getStore) : base(itemView)
        {
            if (itemView != null)
            {
                CardviewSearchStoreItem = itemView.FindViewById<CardView>(Resource.Id.cardview_storeitem);
                Name = itemView.FindViewById<TextView>(Resource.Id.textview_namestore);
                // Attached once per holder. LayoutPosition is read at tap time, so a recycled
                // holder reports the row it shows now.
                CardviewSearchStoreItem.Click += (object sender, EventArgs e) => { getStore(LayoutPosition); };
            }
        }
        public static void BindView(int position, SearchStoreHolder searchStoreHolder, IList<StoreModel> stores = null, IList<string> options = null)
        {
            if (stores != null && searchStoreHolder != null)
            {
                searchStoreHolder.Name.Text = stores[position].StoreName;

            }

            // When both lists are given, the option text overwrites the store name set above.
            if (options != null && searchStoreHolder != null)
            {
                searchStoreHolder.Name.Text = options[position];
            }
        }
    }
}
