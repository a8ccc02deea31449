/*
 * User-facing texts for the inventory count: prompts, table headers, product-not-found alerts, and
 * submission confirmations.
 */
namespace SyraVex.Core.Resources
{
    public static class InventoryStrings
    {
        public const string AlertInventory = "Enter the quantity of each product";
        public const string EnterQuantityTitle = "Enter the quantities";
        public const string HeadFlowerName = "Flower name";
        public const string HeadQuantity = "Quantity";
        public const string HeadUpc = "UPC";
        public const string MaxQuantityMessage = "The quantity is higher than the maximum allowed";
        public const string ProductNoUPC = "Product not found";
        public const string ProductNoUPCAlert = "There is no product with that UPC";
        public const string QuantityDescription = "Add products by scanning, by UPC or from the catalog";
        /// <summary>
        /// The {0} placeholder takes the quantity already in the list and is filled through
        /// string.Format.
        /// </summary>
        public const string SameProductMessageQuantity = "The product is already in the list with quantity {0}";
        public const string SendEmptyData = "There is nothing to submit";
        public const string SubmitMessage = "Do you want to submit the information?";
    }
}
