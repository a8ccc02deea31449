/*
 * Persists outs products locally through the static DatabaseProvider. The injected mapper turns a
 * ProductModel into an OutsEntity before saving and turns stored OutsEntity rows back into
 * ProductModel items on reads.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class OutsRepositoryLocal : IOutsRepositoryLocal
    {
        private readonly IMapper mapper;
        public OutsRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }
        public void Save(ProductModel productModel)
        {
            DatabaseProvider.Save(mapper.Map<OutsEntity>(productModel));
        }

        /// <summary>
        /// The model goes to DatabaseProvider unmapped and with no entity type, just as in
        /// InventoryRepositoryLocal, so nothing in this call selects OutsEntity.
        /// </summary>
        public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            DatabaseProvider.UpdateQuantity(updateQuantityLocalModel);
        }

        public IEnumerable<ProductModel> Get()
        {
            var outsEntity = DatabaseProvider.GetItems<OutsEntity>();
            return mapper.Map<IEnumerable<ProductModel>>(outsEntity);
        }

        public void DeleteAll()
        {
            DatabaseProvider.DeleteAll<OutsEntity>();
        }
    }
}
