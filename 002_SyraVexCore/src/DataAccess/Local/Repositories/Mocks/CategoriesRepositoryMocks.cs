/*
 * Implements ICategoriesRepositoryLocal in memory over a static CategoryModel list shared by all
 * instances. Get resets the list to two fixed entries and returns it, and Save replaces the whole
 * contents with the given items. DeleteAll is not supported.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class CategoriesRepositoryMocks : ICategoriesRepositoryLocal
    {
        static readonly List<CategoryModel> categoriesModels = new List<CategoryModel>();
        public void DeleteAll()
        {
            // Throws on every call, so categories cannot be cleared through this implementation.
            throw new NotSupportedException();
        }

        public IEnumerable<CategoryModel> Get()
        {
            // The two entries built below have identical field values, so any lookup by
            // BuyerItemCode or ProductCode on the result finds the first.
            categoriesModels.Clear();

            var categoryModel = new CategoryModel()
            {
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180192",
                CategoryName = "Arrangement",
                DateCreated = "May-23-2019",
                DateModified = null,
                ProductCode = "8010",
                CategoryCode = "123456789"
            };
            var categoryModel2 = new CategoryModel()
            {
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180192",
                CategoryName = "Arrangement",
                DateCreated = "May-23-2019",
                DateModified = null,
                ProductCode = "8010",
                CategoryCode = "123456789"
            };
            categoriesModels.Add(categoryModel);
            categoriesModels.Add(categoryModel2);
            return categoriesModels;
        }

        public void Save(IEnumerable<CategoryModel> categoriesModel)
        {
            // Clearing before the copy leaves the list holding exactly the given items in their
            // order; an empty input leaves it empty.
            categoriesModels.Clear();
            foreach (var item in categoriesModel)
            {
                categoriesModels.Add(item);
            }
        }
    }
}
