/*
 * Inventory figures for one UPC at one store: delivered, sold and out units, the last inventory,
 * and minimum and maximum bounds. DateTo is kept as text, while DateCreated is parsed into a
 * DateTime.
 */
using System;
namespace SyraVex.Core.DataAccess.Remote.Dto
{
    public class HypotheticalInventoryDto
    {
        public int Id { get; set; }
        public string DateTo { get; set; }
        public string StoreNumber { get; set; }
        public string Upc { get; set; }
        public int UnitsDelivery { get; set; }
        public int UnitsSold { get; set; }
        public int UnitsOuts { get; set; }
        public int LastInventory { get; set; }
        public int MinimunQuantity { get; set; }
        public int MaximumQuantity { get; set; }
		public DateTime DateCreated { get; set; }
    }
}
