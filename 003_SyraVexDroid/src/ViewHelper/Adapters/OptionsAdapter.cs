/*
 * Shows a list of option strings in a RecyclerView, reusing the store search row layout and
 * holder. A tap reports the row position, which is mapped back to its string and passed to the
 * caller's callback.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SyraVex.Droid.ViewHelper.ViewHolder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class OptionsAdapter : RecyclerView.Adapter
    {
        private readonly IList<string> options;
        private readonly Action<string> categorySelected;

        public OptionsAdapter(IList<string> options, Action<string> categorySelected)
        {
            this.options = options;
            this.categorySelected = categorySelected;
        }

        public override int ItemCount => options.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Passes null in the store-list slot and the strings in the options slot of the shared
            // holder.
            SearchStoreHolder.BindView(position, holder as SearchStoreHolder, null, options);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;

            if (parent != null)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_search_store_search, parent, false);
            }

            return new SearchStoreHolder(itemView, GetCategory);
        }

        private void GetCategory(int position)
        {
            // The position indexes the same list the rows were bound from. For example, a tap on
            // row 2 yields the third string.
            categorySelected(options.ElementAt(position));
        }
    }
}
