/*
 * Realm key-value setting row; Key is the primary key, so each key holds one value.
 */
namespace SyraVex.Core.DataAccess.Local.Entities
{
    using Realms;

    [Preserve(AllMembers = true)]
    public class SettingsEntity : RealmObject
    {
        [Preserve]
        [PrimaryKey]
        public string Key { get; set; }

        [Preserve]
        public string Value { get; set; }
    }
}
