/*
 * Two places a quantity can be counted; Store is 0 and StoreWarehouse is 1.
 */
namespace SyraVex.Core.Bussiness.Enumerations
{
    public enum AuditsPlaceQuantityAvailable
    {
        Store,
        StoreWarehouse
    }
}
