/*
 * Shows tutorial models in a RecyclerView with the item_tutorials layout. A tapped row's position
 * selects a tutorial, whose Path is parsed into a Uri and passed to the open-video action.
 */
using Android.Net;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.ViewHolder;
using System;
using Uri = Android.Net.Uri;
using System.Collections.ObjectModel;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class TutorialsAdapter : RecyclerView.Adapter
    {
        private readonly Collection<TutorialsModel> tutorialsModel;
        private readonly Action<Uri> openVideo;

        public TutorialsAdapter(Collection<TutorialsModel> tutorials, Action<Uri> action)
        {
            tutorialsModel = tutorials;
            openVideo = action;
        }

        public override int ItemCount => tutorialsModel.Count;

        /// <summary>
        /// Binding is delegated to the holder, which receives the full collection and the position
        /// and picks its own row data.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as TutorialsViewHolder).BindView(position, holder as TutorialsViewHolder, tutorialsModel);                        
        }

        private void GetVideo(int position)
        {
            // Path, not Url, is the source of the link here. A position outside the collection
            // throws from the Collection indexer.
            Uri videoUri = Uri.Parse(tutorialsModel[position].Path);
            openVideo(videoUri);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;

            if (parent != null)
            {
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_tutorials, parent, false);
            }

            return new TutorialsViewHolder(itemView, GetVideo);
        }
    }
}
