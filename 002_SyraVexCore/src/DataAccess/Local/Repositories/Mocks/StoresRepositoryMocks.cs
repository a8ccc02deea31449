/*
 * Implements IStoresRepositoryLocal in memory over a static StoreModel list shared by every
 * instance. Get resets the list to two fixed stores and returns it, and Save swaps in the given
 * stores. DeleteAll throws NotSupportedException.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class StoresRepositoryMocks : IStoresRepositoryLocal
    {
        static readonly List<StoreModel> storeModels = new List<StoreModel>();
        public void DeleteAll()
        {
            // Every call throws, so store data here changes only through Save or Get.
            throw new NotSupportedException();
        }

        public IEnumerable<StoreModel> Get()
        {
            // The two stores built below share StoreId, StoreNumber and every other field except
            // Latitude and Longitude. Code keyed on StoreId or StoreNumber sees a duplicate, while
            // anything reading coordinates sees two different points.
            storeModels.Clear();

            var storeModel = new StoreModel()
            {
                StoreId = 123,
                Address = "100 Sample Street",
                CitySnk = "13",
                District = "District 5 MBB",
                DistrictCode = "95928",
                Facility = "3",
                Latitude = 48.147,
                Longitude = -122.1926,
                StoreName = "Chico",
                StoreNumber = "1011",
                TimeZone = "GMT-7",
                ZipCode = "95928"
            };
            var storeModel2 = new StoreModel()
            {
                StoreId = 123,
                Address = "100 Sample Street",
                CitySnk = "13",
                District = "District 5 MBB",
                DistrictCode = "95928",
                Facility = "3",
                Latitude = 39,
                Longitude = -121,
                StoreName = "Chico",
                StoreNumber = "1011",
                TimeZone = "GMT-7",
                ZipCode = "95928"
            };
            storeModels.Add(storeModel);
            storeModels.Add(storeModel2);
            return storeModels;
        }

        public void Save(IEnumerable<StoreModel> storesModel)
        {
            // Clearing first makes Save a replacement. Passing an empty sequence leaves no stores
            // until the next Get rebuilds the fixed pair.
            storeModels.Clear();
            foreach (var item in storesModel)
            {
                storeModels.Add(item);
            }
        }
    }
}
