/*
 * Implements IAuditsRepositoryLocal in memory over a static CategoryModel list shared by every
 * instance. Get rebuilds that list from two fixed entries, Save appends one item and DeleteAll
 * removes them all. UpdateQuantity edits a quantity on the first entry whose BuyerItemCode
 * matches, so an update only lands on items present since the last Get or Save.
 */
using SyraVex.Core.Bussiness.Enumerations;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class AuditsRepositoryMocks : IAuditsRepositoryLocal
    {
        /// <summary>
        /// Static, so every instance and every call work on this one list for the life of the
        /// process.
        /// </summary>
        private static readonly List<CategoryModel> categoriesModels = new List<CategoryModel>();
        public void DeleteAll()
        {
            categoriesModels.RemoveRange(0, categoriesModels.Count);
        }

        public IEnumerable<CategoryModel> Get()
        {
            // Clearing first means each call returns exactly the two fixed entries, dropping
            // anything Save appended since the previous call.
            categoriesModels.Clear();

            var categoryModel = new CategoryModel()
            {
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180193",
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

        public void Save(CategoryModel categoryModel)
        {
            categoriesModels.Add(categoryModel);
        }


        /// <summary>
        /// Finds the first item whose BuyerItemCode equals the update's code. A Store place sets
        /// StoreQuantity and any other place sets TorvovioQuantity. For example, after Get an
        /// update for code 180192 reaches only the second fixed entry, because the first carries
        /// 180193.
        /// </summary>
        public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            if (updateQuantityLocalModel.AuditsPlaceQuantityAvailable == AuditsPlaceQuantityAvailable.Store)
                categoriesModels
                            .Where(x => x.BuyerItemCode == updateQuantityLocalModel.BuyerItemCode)
                            .FirstOrDefault().StoreQuantity = updateQuantityLocalModel.Quantity;
            else
                categoriesModels
                            .Where(x => x.BuyerItemCode == updateQuantityLocalModel.BuyerItemCode)
                            .FirstOrDefault().TorvovioQuantity = updateQuantityLocalModel.Quantity;
        }
    }
}
