/*
 * Filters lists down to the rows whose quantity fields are filled. Each call returns a new list
 * and leaves the input unchanged, and an empty input gives an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Validators
{
    public static class InventoryValidators
    {
        public static readonly int quantityValue = 100;

        public static ICollection<ProductModel> ValidateEmptyFieldQuantity(IList<ProductModel> products)
        {
            return products.Where(product => !string.IsNullOrEmpty(product.StoreQuantity)).ToList();
        }

        public static ICollection<CategoryModel> ValidateEmptyFieldQuantity(IList<CategoryModel> categories)
        {
            // A category needs both quantities filled, so a category with only StoreQuantity set
            // is dropped.
            return categories.Where(category => !string.IsNullOrEmpty(category.StoreQuantity) && !string.IsNullOrEmpty(category.TorvovioQuantity)).ToList();
        }
    }
}
