/*
 * Queues visit records and pictures in local SQLite sync tables through the Azure Mobile Apps
 * client, and pushes them to the server whenever a connection exists.
 * InitializeAzureMobileServiceAsync creates the client and the store, and it must finish before
 * any other member runs, since each one uses that client. Adding records or an image inserts them
 * locally and then tries a push at once. An offline or failed push leaves them pending for a later
 * SyncAsync. Requests carry the stored user's token through AuthorizationHandler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.SQLiteStore;
using Microsoft.WindowsAzure.MobileServices.Sync;
using Newtonsoft.Json.Linq;
using SyraVex.Core.Bussiness.Constants;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.DataAccess.Remote;
using SyraVex.Core.DataAccess.Syncronization.Models;

namespace SyraVex.Core.DataAccess
{
    /// <summary>
    ///     Keeps the records of the visit in the offline sync tables and pushes them to the server when there is network.
    /// </summary>
    public class SyncronizationManager : ISyncronizationManager
    {
        private const string localStoreName = "syncstore.db";
        private const string picturesTable = "Pictures";
        /// <summary>
        /// Maps a record key to its sync table. A key not listed here makes AddItemRecordToAsync
        /// throw KeyNotFoundException before anything is inserted.
        /// </summary>
        private static readonly Dictionary<int, string> recordTables = new Dictionary<int, string>
        {
            [SyncronizationConstants.KeyInventoryRecord] = "Inventory",
            [SyncronizationConstants.KeyOutRecord] = "Outs",
            [SyncronizationConstants.KeyAuditRecord] = "Audits"
        };

        private readonly INetworkManager networkManager;
        private readonly IPreferencesManager preferencesManager;
        private MobileServiceClient client;

        public SyncronizationManager(INetworkManager networkManager, IPreferencesManager preferencesManager)
        {
            this.networkManager = networkManager;
            this.preferencesManager = preferencesManager;
        }

        public Task InitializeAzureMobileServiceAsync()
        {
            client = new MobileServiceClient(ConstantsServices.BaseUrl, new AuthorizationHandler(preferencesManager));
            // The store file lives in the personal folder, which is created if missing, so queued
            // operations persist in that file between runs.
            var store = new MobileServiceSQLiteStore(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), localStoreName));
            foreach (var table in recordTables.Values.Append(picturesTable))
            {
                store.DefineTable(table, new JObject { ["id"] = string.Empty });
            }
            return client.SyncContext.InitializeAsync(store);
        }

        public async Task AddItemRecordToAsync(List<SyncronizationModel> records, int recordKey, int kindOfMethod, string token)
        {
            var table = client.GetSyncTable(recordTables[recordKey]);
            foreach (var record in records)
            {
                var item = JObject.FromObject(record);
                item["KindOfMethod"] = kindOfMethod;
                await table.InsertAsync(item);
            }

            // One push follows the whole batch rather than each insert, and it is skipped when
            // offline.
            await SyncAsync();
        }

        public async Task AddItemImageRecordToAsync(string dataToSync, int typeFile, string token)
        {
            // dataToSync must be the text of a JSON object; any other text makes JObject.Parse
            // throw before anything is queued.
            var item = JObject.Parse(dataToSync);
            item["typeFile"] = typeFile;
            await client.GetSyncTable(picturesTable).InsertAsync(item);

            await SyncAsync();
        }

        public Task<bool> ValidateHasRecordsToAsync()
        {
            // Counts operations queued in the sync context and not yet pushed, across all tables.
            // Nothing is awaited, so the result is ready at once.
            return Task.FromResult(client.SyncContext.PendingOperations > 0);
        }

        public async Task SyncAsync()
        {
            if (!networkManager.CheckNetworkConnection())
            {
                return;
            }

            try
            {
                // Only MobileServicePushFailedException is swallowed; any other exception reaches
                // the caller.
                await client.SyncContext.PushAsync();
            }
            catch (MobileServicePushFailedException)
            {
                // The records stay pending until the next sync.
            }
        }

        public async Task PurgeDataRecordsFromLocalStoreAsync()
        {
            foreach (var table in recordTables.Values.Append(picturesTable))
            {
                // A forced purge clears each table's local rows and discards its pending
                // operations, so records not yet pushed are lost.
                await client.GetSyncTable(table).PurgeAsync(true);
            }
        }

        private class AuthorizationHandler : DelegatingHandler
        {
            private readonly IPreferencesManager preferencesManager;

            public AuthorizationHandler(IPreferencesManager preferencesManager)
            {
                this.preferencesManager = preferencesManager;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // The user is read on every request, so a new login's token is used without
                // rebuilding the client. With no stored user, the request goes out without an
                // Authorization header.
                var user = preferencesManager.GetUser();
                if (user != null)
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue(user.TokenType, user.AccessToken);
                }

                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
