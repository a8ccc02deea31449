/*
 * Keeps the local list of stores and picks the store nearest to a given coordinate, limited to a
 * radius read from local settings.
 */
using GeoCoordinatePortable;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SyraVex.Core.Bussiness.Domain
{
    public class StoresDomain
    {
        private const string radiusKey = "Radius";
        private readonly IStoresRepositoryLocal storesRepositoryLocal;
        private readonly ISettingsRepositoryLocal settingsRepositoryLocal;

        public StoresDomain(IStoresRepositoryLocal storesRepositoryLocal, ISettingsRepositoryLocal settingsRepositoryLocal)
        {
            this.storesRepositoryLocal = storesRepositoryLocal;
            this.settingsRepositoryLocal = settingsRepositoryLocal;
        }

        public void Save(IEnumerable<StoreModel> stores)
        {
            storesRepositoryLocal.Save(stores);
        }

        public IEnumerable<StoreModel> Get()
        {
            return storesRepositoryLocal.Get();
        }

        public void DeleteAll()
        {
            storesRepositoryLocal.DeleteAll();
        }

        public StoreModel ValidateDistanceBetweenStores(GeoCoordinate location)
        {
            // A missing or non-numeric Radius setting makes TryParse leave radius at 0, and then
            // only a store at exactly the given coordinate can match. InvariantCulture means the
            // stored value uses a dot as the decimal separator, as in "150.5".
            double.TryParse(settingsRepositoryLocal.GetSettingsByKey(radiusKey), NumberStyles.Float, CultureInfo.InvariantCulture, out var radius);

            // Distances are in meters. With a radius of 150, stores at 90 m and 140 m both pass
            // and the 90 m one is returned. When no store lies inside the radius, FirstOrDefault
            // returns null.
            return Get().Select(store => new { store, distance = location.GetDistanceTo(new GeoCoordinate(store.Latitude, store.Longitude)) })
                .Where(x => x.distance <= radius)
                .OrderBy(x => x.distance)
                .Select(x => x.store)
                .FirstOrDefault();
        }
    }
}
