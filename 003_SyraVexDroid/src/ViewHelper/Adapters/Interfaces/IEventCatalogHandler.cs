/*
 * Callback raised when a catalog item is selected, passing its UPC.
 */
namespace SyraVex.Droid.ViewHelper.Adapters.Interfaces
{
    public interface IEventCatalogHandler
    {
        void itemSelected(string upc);
    }
}
