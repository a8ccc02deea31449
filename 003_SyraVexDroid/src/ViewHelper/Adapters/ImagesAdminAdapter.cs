/*
 * Binds uploaded document rows to a RecyclerView. Each row inflates the tutorials item layout into
 * an ImagesAdminViewHolder, which fills it from the shared list at the bound position.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.ViewHolder;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class ImagesAdminAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// Held by reference, not copied, so changes to the caller's list show in ItemCount at
        /// once.
        /// </summary>
        private readonly List<DocumentsModel> tutorialsModel;

        public ImagesAdminAdapter(List<DocumentsModel> tutorials)
        {
            tutorialsModel = tutorials;
        }

        public override int ItemCount
        {
            get
            {
                return tutorialsModel.Count;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as ImagesAdminViewHolder).BindView(position, (ImagesAdminViewHolder)holder, tutorialsModel);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;
            if (parent != null)
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.tutorials_item, parent, false);
            return new ImagesAdminViewHolder(itemView);
        }

    }
}
