/*
 * Local category store that saves a batch, lists every row, or clears all rows.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface ICategoriesRepositoryLocal
    {
        void Save(IEnumerable<CategoryModel> categoriesModel);
        IEnumerable<CategoryModel> Get();
        void DeleteAll();
    }
}
