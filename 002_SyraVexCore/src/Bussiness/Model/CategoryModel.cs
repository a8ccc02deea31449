/*
 * One category-level audit line for a product, carrying codes, names, store and Torvovio counts, a
 * catalog flag and a URL.
 */
using System;

namespace SyraVex.Core.Bussiness.Model
{
    public class CategoryModel
    {
        public Guid Id { get; set; }

        public string DateCreated { get; set; }

        public string DateModified { get; set; }

        public string BuyerItemCode { get; set; }

        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public string CategoryCode { get; set; }

        public string CategoryName { get; set; }

        /// <summary>
        /// Kept as a string; CategoriesDomain.SaveCategoriesToSync parses this and TorvovioQuantity
        /// with int.Parse, so both must hold whole numbers.
        /// </summary>
        public string StoreQuantity { get; set; }

        public string TorvovioQuantity { get; set; }

        public bool Catalog { get; set; }

        public string Url { get; set; }
    }
}
