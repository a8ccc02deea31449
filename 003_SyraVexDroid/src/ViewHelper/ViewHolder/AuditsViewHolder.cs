using System;
using AndroidX.CardView.Widget;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Droid.ViewHelper.Adapters.Interfaces;

namespace SyraVex.Droid.ViewHelper.ViewHolder
{
    /// <summary>
    /// Holds the views of one audit line. BindView fills the SKU, the category and the two quantity
    /// fields from the category at the given position, and writes each edit back to the model and
    /// the adapter handler.
    /// </summary>
    public class AuditsViewHolder : RecyclerView.ViewHolder
    {
        private IEventHanlderAuditAdapter eventHanlderAuditAdapter;
        private ICollection<CategoryModel> categories;

        public CardView CardviewAudit { get; set; }
        public TextView TextviewSku { get; set; }
        public TextView TextviewCategory { get; set; }
        public EditText EdittextStoreQuantity { get; set; }
        public EditText EdittextTorvovioQuantity { get; set; }

        /// <summary>
        /// With a null itemView every view property stays null.
        /// </summary>
        public AuditsViewHolder(View itemView) : base(itemView)
        {
            if (itemView != null)
            {
                CardviewAudit = itemView.FindViewById<CardView>(Resource.Id.cardview_audit_purchase_order_line);
                TextviewSku = itemView.FindViewById<TextView>(Resource.Id.textview_sku_type_number_audit_purchase_order_line);
                TextviewCategory = itemView.FindViewById<TextView>(Resource.Id.textview_category_name_audit_purchase_order_line);
                EdittextStoreQuantity = itemView.FindViewById<EditText>(Resource.Id.edittext_quantity_type_number_days_order);
                EdittextTorvovioQuantity = itemView.FindViewById<EditText>(Resource.Id.edittext_torvovio_quantity_type_number);
            }
        }

        public void BindView(ICollection<CategoryModel> categoriesTemp, AuditsViewHolder auditsViewHolder, int position,
            IEventHanlderAuditAdapter eventHanlderAuditAdapter)
        {
            categories = categoriesTemp;
            this.eventHanlderAuditAdapter = eventHanlderAuditAdapter;

            // If the SKU view already shows this item's code, the method returns here. The texts
            // are not refilled and no handlers are attached on that call.
            if (auditsViewHolder.TextviewSku.Text == categories.ElementAt(position).BuyerItemCode) return;

            auditsViewHolder.TextviewSku.Text = string.Empty;
            auditsViewHolder.TextviewCategory.Text = string.Empty;

            auditsViewHolder.TextviewSku.Text = categories.ElementAt(position).BuyerItemCode;
            auditsViewHolder.TextviewCategory.Text = categories.ElementAt(position).CategoryName;

            // Lookups match by case-insensitive substring on BuyerItemCode, and the first match
            // wins. For example, a shown code "ab1" also matches "XAB12" if that item comes first.
            // First throws InvalidOperationException when nothing matches.
            if (!string.IsNullOrEmpty(categories.First(category => category.BuyerItemCode.ToUpperInvariant().Contains(auditsViewHolder.TextviewSku.Text.ToUpperInvariant()))
                .StoreQuantity))
            {
                auditsViewHolder.EdittextStoreQuantity.Text = string.Empty + categories
                    .First(category => category.BuyerItemCode.ToUpperInvariant().Contains(auditsViewHolder.TextviewSku.Text.ToUpperInvariant())).StoreQuantity;
            }
            else
            {
                auditsViewHolder.EdittextStoreQuantity.Text = string.Empty;
            }

            if (!string.IsNullOrEmpty(categories.First(category => category.BuyerItemCode.ToUpperInvariant().Contains(auditsViewHolder.TextviewSku.Text.ToUpperInvariant()))
                .TorvovioQuantity))
            {
                auditsViewHolder.EdittextTorvovioQuantity.Text = string.Empty + categories
                    .First(category => category.BuyerItemCode.ToUpperInvariant().Contains(auditsViewHolder.TextviewSku.Text.ToUpperInvariant())).TorvovioQuantity;
            }
            else
            {
                auditsViewHolder.EdittextTorvovioQuantity.Text = string.Empty;
            }

            // Writes back only while the holder still shows the SKU at the captured position. A
            // holder rebound to another item does not overwrite this item's quantity.
            EdittextStoreQuantity.AfterTextChanged += (sender, args) =>
            {
                if (auditsViewHolder.TextviewSku.Text.Equals(categories.ElementAt(position).BuyerItemCode))
                {
                    ValidateQuantity(auditsViewHolder, delegate
                    {
                        // An emptied field is stored as ValidatorsConstants.zero in text form, not
                        // as an empty string.
                        UpdateStoreQuantity(auditsViewHolder.TextviewSku.Text, string.IsNullOrEmpty(auditsViewHolder.EdittextStoreQuantity.Text)
                            ? ValidatorsConstants.zero.ToString()
                            : auditsViewHolder.EdittextStoreQuantity.Text);

                        if (!string.IsNullOrEmpty(auditsViewHolder.EdittextStoreQuantity.Text))
                        {
                            // The non-empty check above guarantees Substring(0, 1) has a character
                            // to read. A leading "-" selects the negative border; anything else
                            // selects the positive one.
                            auditsViewHolder.EdittextStoreQuantity.SetBackgroundResource(EdittextStoreQuantity.Text.Substring(0, 1) == "-"
                                ? Resource.Drawable.border_transparent_negative
                                : Resource.Drawable.border_transparent_positive);
                        }
                    });
                }
            };

            EdittextTorvovioQuantity.AfterTextChanged += (sender, args) =>
            {
                if (auditsViewHolder.TextviewSku.Text.Equals(categories.ElementAt(position).BuyerItemCode))
                {
                    ValidateQuantity(auditsViewHolder, delegate
                    {
                        UpdateTorvovioQuantity(auditsViewHolder.TextviewSku.Text, string.IsNullOrEmpty(auditsViewHolder.EdittextTorvovioQuantity.Text)
                            ? ValidatorsConstants.zero.ToString()
                            : auditsViewHolder.EdittextTorvovioQuantity.Text);

                        if (!string.IsNullOrEmpty(auditsViewHolder.EdittextTorvovioQuantity.Text))
                        {
                            auditsViewHolder.EdittextTorvovioQuantity.SetBackgroundResource(EdittextTorvovioQuantity.Text.Substring(0, 1) == "-"
                                ? Resource.Drawable.border_transparent_negative
                                : Resource.Drawable.border_transparent_positive);
                        }
                    });
                }
            };
        }

        /// <summary>
        /// The local model is changed before the adapter handler hears of it, and both receive the
        /// same code and text.
        /// </summary>
        private void UpdateStoreQuantity(string buyerItemCode, string text)
        {
            categories.First(category => category.BuyerItemCode.ToUpperInvariant().Contains(buyerItemCode.ToUpperInvariant())).StoreQuantity = text;
            eventHanlderAuditAdapter.UpdateStoreQuantityAudits(buyerItemCode, text);
        }

        private void UpdateTorvovioQuantity(string buyerItemCode, string text)
        {
            categories.First(category => category.BuyerItemCode.ToUpperInvariant().Contains(buyerItemCode.ToUpperInvariant())).TorvovioQuantity = text;
            eventHanlderAuditAdapter.UpdateTorvovioQuantityAudits(buyerItemCode, text);
        }

        private void ValidateQuantity(AuditsViewHolder auditsViewHolder, Action Update)
        {
            Update.Invoke();
        }
    }
}
