/*
 * Local store of per-category hypothetical figures, saved in batches and looked up by category
 * name.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface ICategoryHypotheticalRepositoryLocal
    {
        void Save(IEnumerable<CategoryHypotheticalModel> categoryHypotheticalModels);
        CategoryHypotheticalModel GetHypotheticalByCategory(string category);
    }
}
