/*
 * Defines a Realm-persisted row for one store and UPC, holding delivered, sold and out units, the
 * last inventory count and minimum and maximum bounds, with its dates held as strings.
 */
namespace SyraVex.Core.DataAccess.Local.Entities
{
    using Newtonsoft.Json;

    using Realms;

    [Preserve(AllMembers = true)]
    public class HypotheticalInventoryEntity : RealmObject
    {
        /// <summary>
        /// This integer key has no default beyond 0, so objects left unassigned all share Id 0 and
        /// clash in Realm.
        /// </summary>
        [Preserve]
        [PrimaryKey]
        public int Id { get; set; }

        [Preserve]
        public string DateTo { get; set; }

        [Preserve]
        public string StoreNumber { get; set; }

        [Preserve]
        public string Upc { get; set; }

        [Preserve]
        public int UnitsDelivery { get; set; }

        [Preserve]
        public int UnitsSold { get; set; }

        [Preserve]
        public int UnitsOuts { get; set; }

        [Preserve]
        public int LastInventory { get; set; }

        [Preserve]
        public int MinimunQuantity { get; set; }

        [Preserve]
        public int MaximumQuantity { get; set; }

        [Preserve]
        public string DateCreated { get; set; }
    }
}
