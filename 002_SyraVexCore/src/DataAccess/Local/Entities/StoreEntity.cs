/*
 * Realm row for a store, mapped to and from StoreModel through MappingProfile.
 */
namespace SyraVex.Core.DataAccess.Local.Entities
{
    using Realms;

    [Preserve(AllMembers = true)]
    public class StoreEntity : RealmObject
    {
        /// <summary>
        /// The string Id is the primary key, and the integer StoreId is a separate field.
        /// </summary>
        [Preserve]
        [PrimaryKey]
        public string Id { get; set; }

        [Preserve]
        public int StoreId { get; set; }

        [Preserve]
        public string Facility { get; set; }

        [Preserve]
        public string StoreNumber { get; set; }

        [Preserve]
        public string StoreName { get; set; }

        [Preserve]
        public string Address { get; set; }

        [Preserve]
        public string ZipCode { get; set; }

        [Preserve]
        public string CitySnk { get; set; }

        [Preserve]
        public string District { get; set; }

        [Preserve]
        public string DistrictCode { get; set; }

        /// <summary>
        /// StoresDomain passes these to GeoCoordinate, so they are degrees and must lie within -90
        /// to 90 and -180 to 180, or GeoCoordinate throws.
        /// </summary>
        [Preserve]
        public double Latitude { get; set; }

        [Preserve]
        public double Longitude { get; set; }

        [Preserve]
        public string TimeZone { get; set; }
    }
}
