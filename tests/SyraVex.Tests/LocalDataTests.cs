/*
 * Tests the domain classes from the Autofac container against local storage: quantity updates,
 * hypothetical ranges and category totals, and the choice of the nearest store. xUnit runs the
 * constructor for every test, so each test gets a new home folder and a container built with a new
 * Network.
 */
using System;
using System.Linq;
using Autofac;
using GeoCoordinatePortable;
using SyraVex.Core.Bussiness.Domain;
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using Xunit;

namespace SyraVex.Tests
{
    /// <summary>The local database rules, on the Realm stand-in in a fresh personal folder.</summary>
    public class LocalDataTests
    {
        readonly IContainer container;

        public LocalDataTests()
        {
            // A new folder per test, so records saved by one test are not read by the next.
            TestEnvironment.NewHome();
            container = TestEnvironment.Container(new Network());
        }

        [Fact]
        public void QuantityUpdatesReachTheRightRecords()
        {
            var inventory = container.Resolve<InventoryDomain>();
            var outs = container.Resolve<OutsDomain>();
            var audits = container.Resolve<AuditsDomain>();
            // Inventory and Outs each hold one record with the same Id and UPC, so the updates
            // below must not reach across tables.
            inventory.Save(new ProductModel { Id = "p1", Upc = "071234500017", StoreQuantity = "1" });
            outs.Save(new ProductModel { Id = "p1", Upc = "071234500017", StoreQuantity = "1" });
            audits.Save(new CategoryModel { Id = Guid.NewGuid(), BuyerItemCode = "FL1001" });

            inventory.UpdateQuantity(new UpdateQuantityLocalModel { Upc = "071234500017", Quantity = "7", RegisterType = RegisterType.Inventory });
            outs.UpdateQuantity(new UpdateQuantityLocalModel { Upc = "071234500017", Quantity = "3", RegisterType = RegisterType.Out });
            // For audits the place decides the field: Store writes StoreQuantity (5),
            // StoreWarehouse writes TorvovioQuantity (9), as the last assertion checks.
            audits.UpdateQuantity(new UpdateQuantityLocalModel { BuyerItemCode = "FL1001", Quantity = "5", RegisterType = RegisterType.Audits, AuditsPlaceQuantityAvailable = AuditsPlaceQuantityAvailable.Store });
            audits.UpdateQuantity(new UpdateQuantityLocalModel { BuyerItemCode = "FL1001", Quantity = "9", RegisterType = RegisterType.Audits, AuditsPlaceQuantityAvailable = AuditsPlaceQuantityAvailable.StoreWarehouse });

            Assert.Equal("7", inventory.Get().Single().StoreQuantity);
            Assert.Equal("3", outs.Get().Single().StoreQuantity);
            Assert.Equal(("5", "9"), (audits.Get().Single().StoreQuantity, audits.Get().Single().TorvovioQuantity));
        }

        [Fact]
        public void AProductOutsideItsHypotheticalRangeIsFlagged()
        {
            var hypotheticals = container.Resolve<HypotheticalInventoryDomain>();
            hypotheticals.Save(new[] { new HypotheticalModel { Id = 1, Upc = "071234500017", MinimunQuantity = 4, MaximumQuantity = 12 } });

            // The range 4 to 12 includes its ends: 4 gives false (not flagged), while 3 and 13
            // give true.
            Assert.False(hypotheticals.ValidateHypotheticalDiference("071234500017", 4));
            Assert.True(hypotheticals.ValidateHypotheticalDiference("071234500017", 3));
            Assert.True(hypotheticals.ValidateHypotheticalDiference("071234500017", 13));
            // A UPC with no hypothetical is not flagged, whatever the count.
            Assert.False(hypotheticals.ValidateHypotheticalDiference("071234500024", 99));
        }

        [Fact]
        public void ACategoryTotalMustMatchTheHypotheticalOne()
        {
            var categories = container.Resolve<CategoryHypotheticalInventoryDomain>();
            categories.Save(new[] { new CategoryHypotheticalModel { CategoryName = "Arrangement", StoreNumber = "1011", Quantity = 9 } });

            // Gives a pair: isEqual and expectedQuantity, the stored total for that category.
            Assert.True(categories.ValidateHypotheticalDiference("Arrangement", 9).isEqual);
            var different = categories.ValidateHypotheticalDiference("Arrangement", 8);
            Assert.Equal((false, 9), (different.isEqual, different.expectedQuantity));
            // An unknown category gives (false, 0), even for a count of 0.
            var unknown = categories.ValidateHypotheticalDiference("Rose Bouquets", 0);
            Assert.Equal((false, 0), (unknown.isEqual, unknown.expectedQuantity));
        }

        [Fact]
        public void TheNearestStoreWithinTheRadiusIsPicked()
        {
            // The radius is saved as the string setting "Radius", the value the nearest-store
            // check is tested against.
            container.Resolve<SettingsDomain>().Save(new[] { new SettingsModel { Key = "Radius", Value = "2000" } });
            var stores = container.Resolve<StoresDomain>();
            stores.Save(new[]
            {
                new StoreModel { Id = "a", StoreNumber = "1011", Latitude = 39.7285, Longitude = -121.8375 },
                new StoreModel { Id = "b", StoreNumber = "2022", Latitude = 39.7600, Longitude = -121.8200 }
            });

            // This point is about 0.6 km from store b and about 3 km from store a, so 2022 wins.
            Assert.Equal("2022", stores.ValidateDistanceBetweenStores(new GeoCoordinate(39.7550, -121.8230)).StoreNumber);
            Assert.Equal("1011", stores.ValidateDistanceBetweenStores(new GeoCoordinate(39.7290, -121.8380)).StoreNumber);
            // About 95 km from both stores, so none is in the radius and the result is null.
            Assert.Null(stores.ValidateDistanceBetweenStores(new GeoCoordinate(40.5865, -122.3917)));
        }
    }
}
