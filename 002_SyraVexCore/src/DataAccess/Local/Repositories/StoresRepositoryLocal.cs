/*
 * Stores StoreModel data as StoreEntity rows through the static DatabaseProvider, mapping both
 * ways with the injected mapper. Save passes the whole list in one call, and DeleteAll names
 * StoreEntity as the type to remove.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class StoresRepositoryLocal : IStoresRepositoryLocal
    {
        private readonly IMapper mapper;
        public StoresRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }
        public void Save(IEnumerable<StoreModel> storesModel)
        {
            DatabaseProvider.SaveList(mapper.Map<IEnumerable<StoreEntity>>(storesModel));
        }

        public IEnumerable<StoreModel> Get()
        {
            var stores = DatabaseProvider.GetItems<StoreEntity>();
            return mapper.Map<IEnumerable<StoreModel>>(stores);
        }

        public void DeleteAll()
        {
            DatabaseProvider.DeleteAll<StoreEntity>();
        }
    }
}
