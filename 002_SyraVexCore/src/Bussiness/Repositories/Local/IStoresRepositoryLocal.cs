/*
 * Local store list with batch save, full listing, and clearing of all rows.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface IStoresRepositoryLocal
    {
        void Save(IEnumerable<StoreModel> storesModel);
        IEnumerable<StoreModel> Get();
        void DeleteAll();
    }
}
