/*
 * Fills a document row from a DocumentsModel list. For type 1 and type 2 files it shows the
 * creation date, loads the image from the Url with Picasso and trims the name. Any other type only
 * shows the full name.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Model;
using Square.Picasso;
using System;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class ImagesAdminViewHolder : RecyclerView.ViewHolder
    {

        public ImageView Image { get; set; }
        public TextView Title { get; set; }
        public TextView Date { get; set; }  

        public ImagesAdminViewHolder(View itemView) : base(itemView)
        {
            if (itemView != null)
            {
                // The layout's photo view is stored through the plain ImageView property.
                Image = itemView.FindViewById<ImageViews.Photo.PhotoView>(Resource.Id.itemsImagenes);
                Title = itemView.FindViewById<TextView>(Resource.Id.textview_upload_title);
                Date = itemView.FindViewById<TextView>(Resource.Id.textDate);
            }
        }

        [Obsolete]
        public void BindView(int position, ImagesAdminViewHolder tutorialsViewHolder, IList<DocumentsModel> tutorialsModel)
        {
            if (tutorialsModel != null && tutorialsViewHolder != null)
            {
                // Type 1 drops the last 15 characters of the name, so a 20-character name keeps
                // its first 5. A name shorter than 15 characters makes Remove throw.
                if (tutorialsModel[position].TypeFile == 1)
                {

                    // DateTime.Parse reads the text with the current culture and throws on text it
                    // cannot read. The result is shown as month-day-year with a 24-hour time.
                    DateTime dateTime = DateTime.Parse(tutorialsModel[position].DateCreated);
                    string FormattedDate = dateTime.ToString("MM-dd-yyyy HH:mm");
                    tutorialsViewHolder.Date.Text = FormattedDate;
                    Picasso.With(global::Android.App.Application.Context)
                        .Load(tutorialsModel[position].Url)
                        .Into(Image);
                    tutorialsViewHolder.Title.Text = tutorialsModel[position].Name.Remove(tutorialsModel[position].Name.Length - 15);

                }
                else if (tutorialsModel[position].TypeFile == 2)
                {
                   

                    DateTime dateTime = DateTime.Parse(tutorialsModel[position].DateCreated);
                    string FormattedDate = dateTime.ToString("MM-dd-yyyy HH:mm");
                    tutorialsViewHolder.Date.Text = FormattedDate;
                    Picasso.With(global::Android.App.Application.Context)
                    .Load(tutorialsModel[position].Url)
                    .Into(Image);
                    // Type 2 drops the last 4 characters, so a 10-character name keeps its first
                    // 6.
                    tutorialsViewHolder.Title.Text = tutorialsModel[position].Name.Remove(tutorialsModel[position].Name.Length - 4);
                }
                else
                {
                    // The date and image are not set for other types.
                    tutorialsViewHolder.Title.Text = tutorialsModel[position].Name;
                }
            }
        }


    }
}
