/*
 * Realm row for an out-of-stock product, filled from ProductModel through MappingProfile. Preserve
 * keeps its members from being stripped by the linker, and Id is the primary key.
 */
namespace SyraVex.Core.DataAccess.Local.Entities
{
    using Realms;

    [Preserve(AllMembers = true)]
    public class OutsEntity : RealmObject
    {
        [Preserve]
        [PrimaryKey]
        public string Id { get; set; }

        [Preserve]
        public string Upc { get; set; }

        [Preserve]
        public string ProductName { get; set; }

        [Preserve]
        public string BuyerItemCode { get; set; }

        [Preserve]
        public string CategoryName { get; set; }

        /// <summary>
        /// Kept as a string, the same type as in ProductModel.
        /// </summary>
        [Preserve]
        public string StoreQuantity { get; set; }
    }
}
