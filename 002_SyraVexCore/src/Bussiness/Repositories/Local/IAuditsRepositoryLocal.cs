/*
 * Local audit store holding CategoryModel rows, which are added one at a time, updated in place,
 * listed or cleared.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface IAuditsRepositoryLocal
    {
        void Save(CategoryModel categoryModel);
        void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel);
        IEnumerable<CategoryModel> Get();
        void DeleteAll();
    }
}
