/*
 * Stores a Realm-persisted integer quantity per category; categoryName is the primary key, so
 * there is only one row, and one storeNumber, for each category.
 */
namespace SyraVex.Core.DataAccess.Local.Entities
{
    using Newtonsoft.Json;

    using Realms;

    [Preserve(AllMembers = true)]
    public class CategoryHypotheticalInventoryEntity : RealmObject
    {
        [Preserve]
        [PrimaryKey]
        public string categoryName { get; set; }

        [Preserve]
        public string storeNumber { get; set; }

        [Preserve]
        public int quantity { get; set; }
    }
}
