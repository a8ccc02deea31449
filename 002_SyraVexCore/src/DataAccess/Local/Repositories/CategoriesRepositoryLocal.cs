/*
 * Stores and reads categories in Realm. Models are mapped to CategoryEntity with AutoMapper and
 * written as one batch, and reads map the stored rows back to CategoryModel.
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
	public class CategoriesRepositoryLocal : ICategoriesRepositoryLocal
	{
        private readonly IMapper mapper;

		public CategoriesRepositoryLocal(IMapper mapper)
		{
            this.mapper = mapper;
		}

        public void Save(IEnumerable<CategoryModel> categoriesModel)
        {
            // All categories are upserted in a single transaction, so a failure leaves none of
            // this batch written.
            DatabaseProvider.SaveList<CategoryEntity>(mapper.Map<IEnumerable<CategoryEntity>>(categoriesModel));
        }

		public IEnumerable<CategoryModel> Get()
		{
            var categoriesEntity = DatabaseProvider.GetItems<CategoryEntity>();
            return mapper.Map<IEnumerable<CategoryModel>>(categoriesEntity);
		}

        public void DeleteAll()
        {
            // Removes every stored category row in one transaction.
            DatabaseProvider.DeleteAll<CategoryEntity>();
        }
	}
}
