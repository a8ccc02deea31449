/*
 * Updates an item's store or Torvovio audit quantity, identified by buyer item code, with
 * quantities passed as strings.
 */
namespace SyraVex.Droid.ViewHelper.Adapters.Interfaces
{
    public interface IEventHanlderAuditAdapter
    {
        void UpdateStoreQuantityAudits(string buyerItemCode, string quantity);
        void UpdateTorvovioQuantityAudits(string buyerItemCode, string quantity);
    }
}
