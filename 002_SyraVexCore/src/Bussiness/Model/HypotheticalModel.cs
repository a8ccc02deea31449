/*
 * Expected inventory figures for one UPC in one store: delivered, sold and out units, last
 * inventory, and an allowed quantity range.
 */
using System;
using SyraVex.Core.Resources;

namespace SyraVex.Core.Bussiness.Model
{
    public class HypotheticalModel
    {
        public int Id { get; set; }

        public string DateTo { get; set; }

        public string StoreNumber { get; set; }

        public string Upc { get; set; }

        public int UnitsDelivery { get; set; }

        public int UnitsSold { get; set; }

        public int UnitsOuts { get; set; }

        public int LastInventory { get; set; }

        /// <summary>
        /// Lower bound; HypotheticalInventoryDomain treats MinimunQuantity and MaximumQuantity as
        /// inclusive limits.
        /// </summary>
        public int MinimunQuantity { get; set; }

        public int MaximumQuantity { get; set; }

        public DateTime DateCreated { get; set; }
    }
}
