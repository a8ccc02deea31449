/*
 * Synchronization record for one audited item. It carries the store and Torvovio quantities as
 * integers, together with the store, the item, the user and the recording period.
 */
using System;

namespace SyraVex.Core.DataAccess.Syncronization.Models
{
    public class Audits : SyncronizationModel
    {
        public int StoreQuantity { get; set; }

        public string ProductName { get; set; }

        public int TorvovioQuantity { get; set; }

        public string StoreId { get; set; }

        public string BuyerItemCode { get; set; }

        public string UserId { get; set; }

        public DateTime StartRecordDate { get; set; }

        public DateTime EndRecordDate { get; set; }

        /// <summary>
        /// The parameter order differs from StockOff's, and the string quantities from
        /// CategoryModel must be parsed to int before the call. startDate and endDate fill the
        /// record-date properties.
        /// </summary>
        public Audits(int storeQuantity, string productName, int torvovioQuantity, string storeId, string buyerItemCode, string userId, DateTime startDate, DateTime endDate)
        {
            StoreQuantity = storeQuantity;
            ProductName = productName;
            TorvovioQuantity = torvovioQuantity;
            StoreId = storeId;
            BuyerItemCode = buyerItemCode;
            UserId = userId;
            StartRecordDate = startDate;
            EndRecordDate = endDate;
        }
    }
}
