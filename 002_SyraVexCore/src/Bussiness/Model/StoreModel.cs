/*
 * Store descriptor: a string Id alongside an integer StoreId, store number and name, facility,
 * address and zip code, district data, time zone, and coordinates held as doubles.
 */
namespace SyraVex.Core.Bussiness.Model
{
    public class StoreModel
    {
        public string Id { get; set; }

        public int StoreId { get; set; }

        public string Facility { get; set; }

        public string StoreNumber { get; set; }

        public string StoreName { get; set; }

        public string Address { get; set; }

        public string ZipCode { get; set; }

        public string CitySnk { get; set; }

        public string District { get; set; }

        public string DistrictCode { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string TimeZone { get; set; }
    }
}
