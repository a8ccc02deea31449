// Stand-in for the Realm database (Realm .NET), which is not served here: the members the Core's
// DataRepository and entities use. Objects are kept per type in one JSON file at the configuration's
// path; All<T>() hands out the live objects, and each Write saves the file, so a property set inside
// Write is stored and the data outlives the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Realms
{
    public class RealmObject
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class PrimaryKeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.All)]
    public class PreserveAttribute : Attribute
    {
        public bool AllMembers { get; set; }
    }

    public abstract class RealmConfigurationBase
    {
        protected RealmConfigurationBase(string databasePath)
        {
            DatabasePath = databasePath;
        }

        public string DatabasePath { get; }

        public ulong SchemaVersion { get; set; }
    }

    public class RealmConfiguration : RealmConfigurationBase
    {
        public RealmConfiguration()
            : base(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "default.realm"))
        {
        }

        public static RealmConfigurationBase DefaultConfiguration { get; set; } = new RealmConfiguration();
    }

    public class Realm
    {
        private static readonly Dictionary<string, Realm> opened = new Dictionary<string, Realm>();
        private readonly string path;
        private readonly JObject stored;
        private readonly Dictionary<string, List<RealmObject>> objects = new Dictionary<string, List<RealmObject>>();

        private Realm(string path)
        {
            this.path = path;
            stored = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        public static Realm GetInstance(RealmConfigurationBase config)
        {
            lock (opened)
            {
                if (!opened.TryGetValue(config.DatabasePath, out var realm))
                {
                    realm = new Realm(config.DatabasePath);
                    opened[config.DatabasePath] = realm;
                }
                return realm;
            }
        }

        public void Write(Action action)
        {
            lock (this)
            {
                action();
                var data = new JObject();
                foreach (var pair in objects)
                {
                    data[pair.Key] = JArray.FromObject(pair.Value);
                }
                foreach (var pair in stored.Properties().Where(property => !objects.ContainsKey(property.Name)))
                {
                    data[pair.Name] = pair.Value;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, data.ToString(Formatting.None));
            }
        }

        /// <summary>
        /// The update flag is ignored and no write transaction is required here: an object whose
        /// primary key matches one already held replaces it, where Realm throws on a duplicate key
        /// unless update is true.
        /// </summary>
        public T Add<T>(T obj, bool update) where T : RealmObject
        {
            lock (this)
            {
                var list = Objects<T>();
                var key = typeof(T).GetProperties().FirstOrDefault(property => property.IsDefined(typeof(PrimaryKeyAttribute)));
                var index = key == null ? -1 : list.FindIndex(existing => Equals(key.GetValue(existing), key.GetValue(obj)));
                if (index < 0)
                {
                    list.Add(obj);
                }
                else
                {
                    list[index] = obj;
                }
                return obj;
            }
        }

        public IQueryable<T> All<T>() where T : RealmObject
        {
            lock (this)
            {
                // Gives a snapshot of the objects held now, so later adds and removes don't show
                // in it, unlike Realm's live results.
                return Objects<T>().Cast<T>().ToList().AsQueryable();
            }
        }

        public void RemoveAll<T>() where T : RealmObject
        {
            lock (this)
            {
                Objects<T>().Clear();
            }
        }

        private List<RealmObject> Objects<T>() where T : RealmObject
        {
            var name = typeof(T).Name;
            if (!objects.TryGetValue(name, out var list))
            {
                list = stored[name]?.ToObject<List<T>>().Cast<RealmObject>().ToList() ?? new List<RealmObject>();
                objects[name] = list;
            }
            return list;
        }
    }
}
