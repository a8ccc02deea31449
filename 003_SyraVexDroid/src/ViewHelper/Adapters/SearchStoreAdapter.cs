/*
 * Lists stores in a RecyclerView and filters them by name through Android's Filter mechanism. The
 * adapter keeps the full list for searching and a separate displayed list. The filter matches
 * store names against the typed text and wraps the matches as Java objects for the framework. On
 * publish it converts them back, replaces the displayed list and refreshes the view. Tapping a row
 * maps its position in the displayed list to a store, which is passed to the callback.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.ViewHolder;
using SyraVex.Droid.Extensions;
using System;
using System.Collections.Generic;
using Java.Lang;
using System.Linq;
using System.Collections.ObjectModel;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class SearchStoreAdapter : RecyclerView.Adapter, IFilterable
    {
        private readonly Action<StoreModel> storeSelected;
        private IList<StoreModel> stores;
        private readonly IList<StoreModel> storesToFilter;

        public SearchStoreAdapter(IList<StoreModel> storesModel, Action<StoreModel> action)
        {
            stores = storesModel;
            // Both fields start as the same list, but SetStores later replaces only stores.
            // storesToFilter therefore keeps the full set, and each new search runs against every
            // store rather than the previous result.
            storesToFilter = stores;
            storeSelected = action;
        }

        public override int ItemCount => stores.Count;

        public void SetStores(List<StoreModel> filteredStores)
        {
            this.stores = new Collection<StoreModel>(filteredStores);
        }

        private void GetStore(int position)
        {
            // Reads the displayed, possibly filtered, list so that the position matches the row
            // the user sees.
            storeSelected(stores.ElementAt(position));
        }

        public Filter Filter
        {
            get
            {
                return SearchStoreFilter.NewInstance(storesToFilter, this);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            SearchStoreHolder.BindView(position, holder as SearchStoreHolder, stores, null);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;

            if (parent != null)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_search_store_search, parent, false);
            }

            return new SearchStoreHolder(itemView, GetStore);
        }

        private class SearchStoreFilter : Filter
        {
            private static SearchStoreAdapter searchStoreAdapter;
            /// <summary>
            /// Static fields hold the adapter and list from the latest NewInstance call, and the
            /// filter methods read them from here.
            /// </summary>
            private static IList<StoreModel> currentList;

            public static SearchStoreFilter NewInstance(IList<StoreModel> storesToFilter, SearchStoreAdapter adapter)
            {
                searchStoreAdapter = adapter;
                currentList = storesToFilter;
                return new SearchStoreFilter();
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var results = new FilterResults();
                var storesList = new List<StoreModel>();

                if (constraint != null && constraint.Length() > ValidatorsConstants.zero)
                {
                    var query = constraint.ToString().ToLowerInvariant();
                    // Matching is a case-insensitive substring test, so the query "Mar" becomes
                    // "mar" and matches "Main Market".
                    storesList.AddRange(currentList.Where(store => store.StoreName.ToLowerInvariant().Contains(query)));
                    results.Values = FromArray(storesList.Select(store => store.ToJavaObject()).ToArray());
                    results.Count = storesList.Count;
                }
                else
                {
                    // A null or empty query publishes the full list, restoring every store.
                    results.Values = FromArray(currentList.Select(store => store.ToJavaObject()).ToArray());
                    results.Count = currentList.Count;
                }
                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // results.Values is disposed once the converted stores have been copied into the
                // adapter, and NotifyDataSetChanged then redraws the rows.
                using (var resultValues = results.Values)
                    searchStoreAdapter.SetStores(resultValues.ToArray<Java.Lang.Object>().Select(store => store.ToNetObject<StoreModel>()).ToList());
                searchStoreAdapter.NotifyDataSetChanged();
            }
        }
    }
}
