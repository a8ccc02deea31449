/*
 * Feeds a RecyclerView with audit category rows. The constructor snapshots the given categories,
 * OnCreateViewHolder inflates the audit item layout into an AuditsViewHolder, and OnBindViewHolder
 * hands the whole list, the row position and the event handler to that holder's BindView.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;
using SyraVex.Droid.ViewHelper.ViewHolder;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class AuditsAdapter : RecyclerView.Adapter
    {
        protected readonly IList<CategoryModel> categories;
        private readonly IEventHanlderAuditAdapter eventHanlderAuditAdapter;

        /// <summary>
        /// The ref argument is only read. ToList copies it, so later adds or removes on the
        /// caller's list do not change ItemCount.
        /// </summary>
        public AuditsAdapter(ref IList<CategoryModel> categoryModels, IEventHanlderAuditAdapter eventHanlderAuditAdapter)
        {
            this.eventHanlderAuditAdapter = eventHanlderAuditAdapter;
            categories = categoryModels.ToList();
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;
            if (parent != null)
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_audit_layout, parent, false);
            return new AuditsViewHolder(itemView);
        }

        public override int ItemCount
        {
            get
            {
                return categories.Count;
            }
        }



        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {

            (holder as AuditsViewHolder).BindView(categories, holder as AuditsViewHolder, position, eventHanlderAuditAdapter);




        }




    }
}
