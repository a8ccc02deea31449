/*
 * Persists inventory products locally through the static DatabaseProvider. The injected mapper
 * turns a ProductModel into an InventoryEntity on the way in and turns stored InventoryEntity rows
 * back into ProductModel items on reads.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class InventoryRepositoryLocal : IInventoryRepositoryLocal
    {
        private readonly IMapper mapper;
        public InventoryRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }
        public void Save(ProductModel productModel)
        {
            DatabaseProvider.Save(mapper.Map<InventoryEntity>(productModel));
        }

        /// <summary>
        /// The update goes to DatabaseProvider unmapped, and the call names no entity type.
        /// OutsRepositoryLocal issues the very same call, so nothing here selects InventoryEntity.
        /// </summary>
        public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            DatabaseProvider.UpdateQuantity(updateQuantityLocalModel);
        }

        public IEnumerable<ProductModel> Get()
        {
            var products = DatabaseProvider.GetItems<InventoryEntity>();
            return mapper.Map<IEnumerable<ProductModel>>(products);
        }

        public void DeleteAll()
        {
            DatabaseProvider.DeleteAll<InventoryEntity>();
        }
    }
}
