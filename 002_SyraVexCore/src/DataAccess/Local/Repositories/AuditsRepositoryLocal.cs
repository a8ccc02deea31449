/*
 * Exposes the audit rows stored in Realm as CategoryModel objects. The injected AutoMapper mapper
 * translates in both directions, and all storage work is delegated to DatabaseProvider.
 */
using System.Collections.Generic;
using AutoMapper;
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using Realms;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class AuditsRepositoryLocal : IAuditsRepositoryLocal
    {
        private readonly IMapper mapper;

        public AuditsRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }

        public void DeleteAll()
        {
            DatabaseProvider.DeleteAll<AuditsEntity>();
        }

        public IEnumerable<CategoryModel> Get()
        {
            var dataAudits = DatabaseProvider.GetItems<AuditsEntity>();
            // The mapper enumerates the lazy Realm query here, so an empty table yields an empty
            // model sequence.
            return mapper.Map<IEnumerable<CategoryModel>>(dataAudits);
        }

        public void Save(CategoryModel categoryModel)
        {
            // One model is mapped to AuditsEntity and upserted, replacing any stored row with the
            // same primary key.
            DatabaseProvider.Save(mapper.Map<AuditsEntity>(categoryModel));
        }

        /// <summary>
        /// Passes straight through to DatabaseProvider. Which field changes depends on the model's
        /// RegisterType and AuditsPlaceQuantityAvailable.
        /// </summary>
        public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            DatabaseProvider.UpdateQuantity(updateQuantityLocalModel);
        }
    }
}
