/*
 * Lists messages in a RecyclerView and makes them searchable through Android's Filter mechanism.
 * The constructor keeps one list reference both as the shown list and as the filter source. Each
 * Filter request builds a SearchMessageFilter over that source, which matches titles and bodies
 * without regard to case and wraps the matches as Java objects. On publish, the filter unwraps
 * them, hands them to SetMessages and notifies the adapter. The shown list changes, while the
 * source stays the full initial list.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.Extensions;
using SyraVex.Droid.ViewHelper.ViewHolder;
using Java.Lang;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Droid.ViewHelper.Adapters
{
    public class MessagesAdapter : RecyclerView.Adapter, IFilterable
    {
        private IList<MessageModel> messageModels;

        /// <summary>
        /// Never reassigned, so every search starts from the constructor's list rather than from a
        /// previous result.
        /// </summary>
        private readonly IList<MessageModel> messagesToFilter;

        public MessagesAdapter(List<MessageModel> messages)
        {
            messageModels = messages;
            messagesToFilter = messageModels;
        }

        public override int ItemCount
        {
            get
            {
                return messageModels.Count;
            }
        }

        public void SetMessages(List<MessageModel> filteredMessages)
        {
            // Only swaps the reference. Callers must notify the adapter afterwards, as
            // PublishResults does.
            messageModels = filteredMessages;
        }

        public Filter Filter
        {
            get
            {
                // Returns a new filter on each call, but NewInstance writes static fields, so all
                // instances share the adapter and list from the latest call.
                return SearchMessageFilter.NewInstance(messagesToFilter, this);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            MessagesViewHolder.BindView(holder as MessagesViewHolder, messageModels, position);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = null;
            if (parent != null)
                itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.item_messages_user, parent, false);
            return new MessagesViewHolder(itemView);
        }

        class SearchMessageFilter : Filter
        {
            static MessagesAdapter messagesAdapter;

            static IList<MessageModel> currentList;

            public static SearchMessageFilter NewInstance(IList<MessageModel> messagesToFilter, MessagesAdapter adapter)
            {
                messagesAdapter = adapter;

                currentList = messagesToFilter;

                return new SearchMessageFilter();
            }

            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var results = new FilterResults();

                List<MessageModel> filteredList = new List<MessageModel>();

                // A null or empty constraint returns the whole source. Otherwise both sides are
                // lowercased invariantly: the query "Pay" becomes "pay" and matches a title
                // "Payment due" or any body containing "pay".
                if (constraint != null && constraint.Length() > ValidatorsConstants.zero)
                {
                    var query = constraint.ToString().ToLowerInvariant();
                    filteredList.AddRange(currentList.Where(message =>
                        message.Title.ToLowerInvariant().Contains(query)
                        || message.Body.ToLowerInvariant().Contains(query)));

                    // FilterResults.Values must hold a Java object, so each model is wrapped and
                    // the array is converted. PublishResults reverses this.
                    results.Values = Java.Lang.Object.FromArray<Java.Lang.Object>(filteredList.Select(message => ObjectExtensions.ToJavaObject(message)).ToArray());
                    results.Count = filteredList.Count;
                }
                else
                {
                    results.Values = Java.Lang.Object.FromArray<Java.Lang.Object>(currentList.Select(message => ObjectExtensions.ToJavaObject(message)).ToArray());
                    results.Count = currentList.Count;
                }

                return results;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                // The using block disposes the Java array after the models are unwrapped into a
                // new .NET list.
                using (var values = results.Values)
                    messagesAdapter.SetMessages(values.ToArray<Java.Lang.Object>().Select(message => ObjectExtensions.ToNetObject<MessageModel>(message)).ToList());

                messagesAdapter.NotifyDataSetChanged();
            }
        }
    }
}
