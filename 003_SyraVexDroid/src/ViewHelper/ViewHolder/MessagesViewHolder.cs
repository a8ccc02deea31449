/*
 * Holds one message row's views and fills the title, body and date text from a message list. The
 * image view is looked up but not set here.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using System.Collections.Generic;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    public class MessagesViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Image { get; set; }
        public TextView Tittle { get; set; }
        public TextView Message { get; set; }
        public TextView Date { get; set; }

        public MessagesViewHolder(View itemView) : base(itemView)
        {
            if (itemView != null)
            {
                Image = itemView.FindViewById<ImageView>(Resource.Id.image_view_image_message);
                Tittle = itemView.FindViewById<TextView>(Resource.Id.textview_message);
                Message = itemView.FindViewById<TextView>(Resource.Id.textview_message_subtitle);
                Date = itemView.FindViewById<TextView>(Resource.Id.text_date);
            }
        }
        /// <summary>
        /// Static, so it writes only through the holder passed in. A null list or holder leaves the
        /// row as it was, and DateCreated is shown as stored, without formatting.
        /// </summary>
        public static void BindView(MessagesViewHolder messagesViewHolder, IList<MessageModel> messageModels, int position)
        {
            if (messageModels != null && messagesViewHolder != null)
            {
                messagesViewHolder.Tittle.Text = messageModels[position].Title;
                messagesViewHolder.Message.Text = messageModels[position].Body;
                messagesViewHolder.Date.Text = messageModels[position].DateCreated;
            }
        }
    }
}
