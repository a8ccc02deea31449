// Stand-in for AndroidX.RecyclerView: a RecyclerView that holds one row per item of its adapter; on
// SetAdapter each row is a fresh holder, on every Notify* the holders it has are bound again (recycled)
// and new ones are made only for added rows; its children are the rows.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    [Register("androidx/recyclerview/widget/RecyclerView")]
    public class RecyclerView : ViewGroup
    {
        private readonly List<ViewHolder> holders = new List<ViewHolder>();
        private Adapter adapter;

        public RecyclerView(Context context) : base(context)
        {
        }

        public bool NestedScrollingEnabled { get; set; }

        /// <summary>
        /// Ignored: the rows below are added even with no layout manager, while Android lays out
        /// nothing until one is set.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.Attached.Remove(this);
            this.adapter = adapter;
            adapter?.Attached.Add(this);
            holders.Clear();
            Rebind();
        }

        public void SetItemViewCacheSize(int size)
        {
        }

        public void SmoothScrollToPosition(int position)
        {
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position)
        {
            return position >= 0 && position < holders.Count ? holders[position] : null;
        }

        private void Rebind()
        {
            CheckThread();
            RemoveAllViews();
            var count = adapter?.ItemCount ?? 0;
            holders.RemoveRange(Math.Min(count, holders.Count), Math.Max(0, holders.Count - count));
            for (var position = 0; position < count; position++)
            {
                if (position == holders.Count)
                {
                    holders.Add(adapter.OnCreateViewHolder(this, 0));
                }
                var holder = holders[position];
                holder.LayoutPosition = position;
                AddView(holder.ItemView);
                adapter.OnBindViewHolder(holder, position);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Attached = new List<RecyclerView>();

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged()
            {
                Attached.ForEach(recycler => recycler.Rebind());
            }

            public void NotifyItemInserted(int position)
            {
                // Every row is bound again here, where Android binds only the inserted or changed
                // rows.
                NotifyDataSetChanged();
            }

            public void NotifyItemChanged(int position)
            {
                NotifyDataSetChanged();
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            public View ItemView { get; }

            public int LayoutPosition { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;

        public LinearLayoutManager(Context context)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
        }
    }
}
