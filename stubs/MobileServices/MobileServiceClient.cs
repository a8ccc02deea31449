// Stand-in for the Azure Mobile Apps client (Microsoft.Azure.Mobile.Client with its SQLite store),
// which is not served here: the members SyncronizationManager calls. Inserts go to an offline sync
// table that the store defines, kept in a local file; a push sends each pending insert through the
// client's handlers' SendAsync as POST {url}tables/{Table} and keeps it pending when it fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.WindowsAzure.MobileServices
{
    /// <summary>
    /// Each insert into a defined sync table is queued as a pending operation. The store rewrites
    /// its whole pending list to its file as a JSON array after every change and reloads that list
    /// when it is constructed. PushAsync sends the operations oldest first through the handler
    /// chain, where the first DelegatingHandler given is outermost, and drops each one only after
    /// it succeeds.
    /// </summary>
    public static class CurrentPlatform
    {
        public static void Init()
        {
        }
    }

    public class MobileServiceClient
    {
        private readonly HttpClient httpClient;

        public MobileServiceClient(string mobileAppUri, params HttpMessageHandler[] handlers)
        {
            MobileAppUri = new Uri(mobileAppUri);
            HttpMessageHandler pipeline = new HttpClientHandler();
            foreach (var handler in handlers.Reverse().OfType<DelegatingHandler>())
            {
                handler.InnerHandler = pipeline;
                pipeline = handler;
            }
            httpClient = new HttpClient(pipeline);
            SyncContext = new MobileServiceSyncContext(this);
        }

        public Uri MobileAppUri { get; }

        public MobileServiceSyncContext SyncContext { get; }

        public IMobileServiceSyncTable GetSyncTable(string tableName)
        {
            return new MobileServiceSyncTable(tableName, SyncContext);
        }

        internal void Insert(string tableName, JObject item)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, new Uri(MobileAppUri, "tables/" + tableName))
            {
                Content = new StringContent(item.ToString(Formatting.None), Encoding.UTF8, "application/json")
            };
            request.Headers.Add("ZUMO-API-VERSION", "2.0.0");
            httpClient.SendAsync(request).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }
    }

    public interface IMobileServiceSyncTable
    {
        Task<JObject> InsertAsync(JObject instance);

        Task PurgeAsync(bool force);
    }

    internal class MobileServiceSyncTable : IMobileServiceSyncTable
    {
        private readonly string tableName;
        private readonly MobileServiceSyncContext context;

        public MobileServiceSyncTable(string tableName, MobileServiceSyncContext context)
        {
            this.tableName = tableName;
            this.context = context;
        }

        /// <summary>
        /// Only queues the item: unlike the real sync table, no local table row is written. The
        /// returned object is the instance passed in, with its "Id" moved to "id".
        /// </summary>
        public Task<JObject> InsertAsync(JObject instance)
        {
            if (!context.Store.Tables.Contains(tableName))
            {
                return Task.FromException<JObject>(new InvalidOperationException($"Table with name '{tableName}' is not defined."));
            }
            instance["id"] = instance.Value<string>("id") ?? instance.Value<string>("Id") ?? Guid.NewGuid().ToString();
            instance.Remove("Id");
            context.Store.Enqueue(tableName, instance);
            return Task.FromResult(instance);
        }

        public Task PurgeAsync(bool force)
        {
            context.Store.Purge(tableName);
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.WindowsAzure.MobileServices.Sync
{
    public class MobileServicePushFailedException : Exception
    {
        public MobileServicePushFailedException(Exception innerException) : base("The push to the server failed", innerException)
        {
        }
    }

    public class MobileServiceSyncContext
    {
        private readonly MobileServiceClient client;

        internal MobileServiceSyncContext(MobileServiceClient client)
        {
            this.client = client;
        }

        internal MobileServiceSQLiteStore Store { get; private set; }

        public long PendingOperations => Store.Pending.Count;

        public Task InitializeAsync(MobileServiceSQLiteStore store)
        {
            Store = store;
            return Task.CompletedTask;
        }

        /// <summary>Sends the pending inserts in order; the first one that fails stops the push and stays pending.</summary>
        public Task PushAsync()
        {
            lock (Store)
            {
                while (Store.Pending.Count > 0)
                {
                    var operation = Store.Pending[0];
                    try
                    {
                        client.Insert(operation.Value<string>("table"), (JObject)operation["item"]);
                    }
                    catch (Exception ex) when (ex is HttpRequestException || ex is TaskCanceledException)
                    {
                        return Task.FromException(new MobileServicePushFailedException(ex));
                    }
                    Store.Pending.RemoveAt(0);
                    Store.Persist();
                }
            }
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.WindowsAzure.MobileServices.SQLiteStore
{
    public class MobileServiceSQLiteStore
    {
        private readonly string fileName;

        public MobileServiceSQLiteStore(string fileName)
        {
            this.fileName = fileName;
            Pending = File.Exists(fileName) ? JArray.Parse(File.ReadAllText(fileName)).Cast<JObject>().ToList() : new List<JObject>();
        }

        internal List<JObject> Pending { get; }

        internal HashSet<string> Tables { get; } = new HashSet<string>();

        /// <summary>
        /// The column definition is ignored. Only the name is recorded, whereas the real SQLite
        /// store creates the table's columns from the definition.
        /// </summary>
        public void DefineTable(string tableName, JObject definition)
        {
            Tables.Add(tableName);
        }

        internal void Enqueue(string tableName, JObject item)
        {
            lock (this)
            {
                Pending.Add(new JObject { ["table"] = tableName, ["item"] = item });
                Persist();
            }
        }

        internal void Purge(string tableName)
        {
            lock (this)
            {
                Pending.RemoveAll(operation => operation.Value<string>("table") == tableName);
                Persist();
            }
        }

        internal void Persist()
        {
            File.WriteAllText(fileName, new JArray(Pending).ToString());
        }
    }
}
