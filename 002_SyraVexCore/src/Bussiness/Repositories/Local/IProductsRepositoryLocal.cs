/*
 * Local product catalog with batch save, full listing, lookup by UPC, and clearing of all rows.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface IProductsRepositoryLocal
    {
        void Save(IEnumerable<ProductModel> productsModel);
        IEnumerable<ProductModel> Get();
        ProductModel GetProductByUpc(string upc);
        void DeleteAll();
    }
}
