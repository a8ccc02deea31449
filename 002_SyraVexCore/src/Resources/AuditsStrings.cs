/*
 * User-facing texts for the audit screen; the two quantity headers read "Store" and "Warehouse",
 * and the maximum message matches the one in InventoryStrings word for word.
 */
namespace SyraVex.Core.Resources
{
    public static class AuditsStrings
    {
        public const string AlertAudits = "Enter the quantities of the store and the warehouse";
        public const string HeadAlrezaQuantity = "Store";
        public const string HeadCategory = "Category";
        public const string HeadSku = "SKU";
        public const string HeadTorvovioQuantity = "Warehouse";
        public const string MaxQuantityMessage = "The quantity is higher than the maximum allowed";
    }
}
