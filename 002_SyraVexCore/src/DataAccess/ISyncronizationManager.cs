/*
 * Contract for an offline sync queue: records and images are added to local tables, checked for
 * pending work, pushed to the server, and purged. The implementation below needs
 * InitializeAzureMobileServiceAsync to run first.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SyraVex.Core.DataAccess.Syncronization.Models;

namespace SyraVex.Core.DataAccess
{
    public interface ISyncronizationManager
    {
        Task InitializeAzureMobileServiceAsync();

        Task AddItemRecordToAsync(List<SyncronizationModel> records, int recordKey, int kindOfMethod, string token);

        Task AddItemImageRecordToAsync(string dataToSync, int typeFile, string token);

        Task<bool> ValidateHasRecordsToAsync();

        Task SyncAsync();

        Task PurgeDataRecordsFromLocalStoreAsync();
    }
}
