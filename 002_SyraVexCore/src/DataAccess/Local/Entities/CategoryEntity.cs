/*
 * Defines a Realm-persisted record that links a product's codes and name to a category, with its
 * creation and modification dates held as strings.
 */
namespace SyraVex.Core.DataAccess.Local.Entities
{
    using System;

    using Newtonsoft.Json;

    using Realms;

    [Preserve(AllMembers = true)]
    public class CategoryEntity : RealmObject
    {
        /// <summary>
        /// Each new instance gets a fresh GUID string as its primary key, so objects built without
        /// setting Id do not collide.
        /// </summary>
        [Preserve]
        [PrimaryKey]
        public string Id { get; set; } = Guid.NewGuid().ToString();

        [Preserve]
        public string DateCreated { get; set; }

        [Preserve]
        public string DateModified { get; set; }

        [Preserve]
        public string BuyerItemCode { get; set; }

        [Preserve]
        public string ProductCode { get; set; }

        [Preserve]
        public string ProductName { get; set; }

        [Preserve]
        public string CategoryCode { get; set; }

        [Preserve]
        public string CategoryName { get; set; }
    }
}
