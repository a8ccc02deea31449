/*
 * Reads and writes hypothetical-inventory records per category through the static
 * DatabaseProvider. The injected mapper converts between CategoryHypotheticalModel and
 * CategoryHypotheticalInventoryEntity in both directions.
 */
using AutoMapper;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess.Local.Entities;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Core.DataAccess.Local.Repositories
{
    public class CategoryHypotheticalRepositoryLocal : ICategoryHypotheticalRepositoryLocal
    {
        private readonly IMapper mapper;
        public CategoryHypotheticalRepositoryLocal(IMapper mapper)
        {
            this.mapper = mapper;
        }

        /// <summary>
        /// Loads every CategoryHypotheticalInventoryEntity and keeps those whose categoryName
        /// equals the argument by case-sensitive ordinal comparison. Only the first match is mapped
        /// back.
        /// </summary>
        public CategoryHypotheticalModel GetHypotheticalByCategory(string category)
        {
            var categoryEntity = DatabaseProvider.GetItems<CategoryHypotheticalInventoryEntity>()
                                        .Where(x => x.categoryName == category)
                                        .FirstOrDefault();
            return mapper.Map<CategoryHypotheticalModel>(categoryEntity);
        }

        /// <summary>
        /// The whole collection is mapped to entities in one step and handed to
        /// DatabaseProvider.SaveList in a single call.
        /// </summary>
        public void Save(IEnumerable<CategoryHypotheticalModel> categoryHypotheticalModels)
        {
            DatabaseProvider.SaveList(mapper.Map<IEnumerable<CategoryHypotheticalInventoryEntity>>(categoryHypotheticalModels));
        }
    }
}
