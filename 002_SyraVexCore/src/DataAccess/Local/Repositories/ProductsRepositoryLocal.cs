/*
 * Stores the product catalogue as ProductEntity rows through the static DatabaseProvider. The
 * injected mapper converts between entities and ProductModel both ways, and the UPC lookup filters
 * the full row set in memory.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class ProductsRepositoryLocal : IProductsRepositoryLocal
    {
        private readonly IMapper mapper;
        public ProductsRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }
        public void Save(IEnumerable<ProductModel> productsModel)
        {
            DatabaseProvider.SaveList(mapper.Map<IEnumerable<ProductEntity>>(productsModel));
        }

        public IEnumerable<ProductModel> Get()
        {
            var products = DatabaseProvider.GetItems<ProductEntity>();
            return mapper.Map<IEnumerable<ProductModel>>(products);
        }

        /// <summary>
        /// Loads every ProductEntity and compares each trimmed stored Upc with the argument as
        /// given. A stored " 801 " matches "801", but an argument of "801 " matches nothing. Only
        /// the first match is mapped.
        /// </summary>
        public ProductModel GetProductByUpc(string upc)
        {
            var productEntity = DatabaseProvider.GetItems<ProductEntity>()
                                                .Where(x => x.Upc.Trim() == upc)
                                                .FirstOrDefault();
            return mapper.Map<ProductModel>(productEntity);
        }

        public void DeleteAll()
        {
            DatabaseProvider.DeleteAll<ProductEntity>();
        }
    }
}
