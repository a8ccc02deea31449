/*
 * A synchronization record holding a quantity for one UPC at a store, together with the user, the
 * UPC name, and a start and end date. Its Id is inherited from SyncronizationModel.
 */
using System;

namespace SyraVex.Core.DataAccess.Syncronization.Models
{
    public class StockOff : SyncronizationModel
    {
        public int Quantity { get; set; }

        public string StoreId { get; set; }

        public string Upc  { get; set; }

        public string UserId { get; set; }

        public string UpcName { get; set; }

        public DateTime StartRecordDate { get; set; }

        public DateTime EndRecordDate { get; set; }

        /// <summary>
        /// Sets every field except Id, which stays null until it is assigned.
        /// </summary>
        public StockOff(int quantity, string storeId, string upc, string userId, string upcName, DateTime startDate, DateTime endDate)
        {
            Quantity = quantity;
            StoreId = storeId;
            Upc = upc;
            UserId = userId;
            UpcName = upcName;
            StartRecordDate = startDate;
            EndRecordDate = endDate;
        }
    }
}
