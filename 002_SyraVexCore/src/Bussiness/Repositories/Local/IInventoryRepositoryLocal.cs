/*
 * Local inventory counts stored as ProductModel rows, which are added one at a time, updated in
 * place, listed or cleared.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface IInventoryRepositoryLocal
    {
        void Save(ProductModel productModel);
        void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel);
        IEnumerable<ProductModel> Get();
        void DeleteAll();
    }
}
