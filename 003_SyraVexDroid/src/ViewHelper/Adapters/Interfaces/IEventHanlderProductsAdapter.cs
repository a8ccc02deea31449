/*
 * Product adapter callbacks: checking a quantity for a UPC, showing a maximum alert, and updating
 * an inventory quantity.
 */
namespace SyraVex.Droid.ViewHelper.Adapters.Interfaces
{
    public interface IEventHanlderProductsAdapter
    {
        bool ValidateHypothetical(string upc, int quantity);
        void ShowAlertMax();
        void UpdateQuantityInventory(string upc, string quantity);
    }
}
