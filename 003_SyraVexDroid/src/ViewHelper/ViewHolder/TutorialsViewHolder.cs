/*
 * Shows a tutorial video card: the title comes from the model, and a thumbnail is loaded with
 * Picasso from an image URL built from the video's path. A card tap passes the current row
 * position to getVideo.
 */
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Bumptech.Glide.Load.Engine;
using Com.Bumptech.Glide.Request;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Validators;
using Square.Picasso;
using System;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class TutorialsViewHolder : RecyclerView.ViewHolder
    {
        public CardView CardViewTutorial { get; set; }
        public ImageView Image { get; set; }
        public TextView Title { get; set; }
        readonly RequestOptions requestOptions = RequestOptions.DiskCacheStrategyOf(DiskCacheStrategy.All);

        public TutorialsViewHolder(View itemView, Action<int> getVideo) : base(itemView)
        {
            if (itemView != null)
            {
                CardViewTutorial = itemView.FindViewById<CardView>(Resource.Id.cardview_searchstore);
                Image = itemView.FindViewById<ImageView>(Resource.Id.image_view_image_message);
                Title = itemView.FindViewById<TextView>(Resource.Id.textview_tutorialvideos);
            }

            // LayoutPosition is read when the card is tapped, not when it is bound, so the
            // callback gets the row the recycled holder now shows.
            CardViewTutorial.Click += (object sender, EventArgs e) => { getVideo(LayoutPosition); };
        }

        [Obsolete]
        public void BindView(int position, TutorialsViewHolder tutorialsViewHolder, IList<TutorialsModel> tutorialsModel)
        {
            if (tutorialsModel != null && tutorialsViewHolder != null)
            {
                tutorialsViewHolder.Title.Text = tutorialsModel[position].Title;
                Picasso.With(global::Android.App.Application.Context)
                    .Load(GetImageFromPath(tutorialsModel[position].Path))
                    .Into(Image);
            }
        }

        /// <summary>
        /// Places the video id that InternetValidators.ExtractVideoIdFromUri pulls from the path
        /// into a fixed YouTube thumbnail URL pattern.
        /// </summary>
        public static string GetImageFromPath(string path)
        {
            return "https://img.youtube.com/vi/" + InternetValidators.ExtractVideoIdFromUri(path) + "/0.jpg";
        }
    }
}
