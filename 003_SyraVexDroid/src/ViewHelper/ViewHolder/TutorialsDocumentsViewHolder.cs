/*
 * Shows a document tile. Type 1 and type 2 files load their Url image with Picasso and show a
 * trimmed name, while other types show the full name. A card tap sends the current row position to
 * the getVideo callback.
 */
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using Square.Picasso;
using System;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class TutorialsDocumentsViewHolder : RecyclerView.ViewHolder
    {

        public CardView CardViewTutorial { get; set; }
        public ImageView Image { get; set; }
        public TextView Title { get; set; }

        public TutorialsDocumentsViewHolder(View itemView, Action<int> getVideo) : base(itemView)
        {
            if (itemView != null)
            {
                CardViewTutorial = itemView.FindViewById<CardView>(Resource.Id.cardview_searchstore);
                Image = itemView.FindViewById<ImageView>(Resource.Id.image_view_image_message);
                Title = itemView.FindViewById<TextView>(Resource.Id.textview_tutorialvideos);
                // Hooked once in the constructor. LayoutPosition is read at tap time, so a
                // recycled holder reports its current row.
                CardViewTutorial.Click += (object sender, EventArgs e) => { getVideo(LayoutPosition); };
            }
        }

        [Obsolete]
        public void BindView(int position, TutorialsDocumentsViewHolder tutorialsViewHolder, IList<DocumentsModel> tutorialsModel)
        {
            if (tutorialsModel != null && tutorialsViewHolder != null)
            {
                // Type 1 cuts the last 15 characters and type 2 the last 4. For type 2, a
                // 12-character name becomes its first 8 characters. Any name shorter than the cut
                // makes Remove throw.
                if (tutorialsModel[position].TypeFile == 1)
                {
                    Picasso.With(global::Android.App.Application.Context)
                        .Load(tutorialsModel[position].Url)
                        .Into(Image);
                    tutorialsViewHolder.Title.Text = tutorialsModel[position].Name.Remove(tutorialsModel[position].Name.Length - 15);

                }
                else if (tutorialsModel[position].TypeFile == 2)
                {
                    Picasso.With(global::Android.App.Application.Context)
                    .Load(tutorialsModel[position].Url)
                    .Into(Image);
                    tutorialsViewHolder.Title.Text = tutorialsModel[position].Name.Remove(tutorialsModel[position].Name.Length - 4);
                }
                else
                {
                    // No image is loaded for other types.
                    tutorialsViewHolder.Title.Text = tutorialsModel[position].Name;
                }
            }
        }


    }
}
