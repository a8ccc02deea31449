/*
 * Implements IProductsRepositoryLocal in memory over a static ProductModel list shared by all
 * instances. Get resets the list to two identical fixed products, and Save replaces its contents.
 * Lookup by UPC and DeleteAll both throw NotSupportedException.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class ProductsRepositoryMocks : IProductsRepositoryLocal
    {
        static readonly List<ProductModel> productModels = new List<ProductModel>();
        /// <summary>
        /// Throws on every call, so any code path that looks products up by UPC fails against this
        /// class.
        /// </summary>
        public ProductModel GetProductByUpc(string upc)
        {
            throw new NotSupportedException();
        }

        public IEnumerable<ProductModel> Get()
        {
            // Both products below carry the same Upc and BuyerItemCode, so the returned list holds
            // two equal entries.
            productModels.Clear();

            var productModel = new ProductModel()
            {
                Upc = "702172414301",
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180192",
                CategoryName = "Arrangement"
            };
            var productModel2 = new ProductModel()
            {
                Upc = "702172414301",
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180192",
                CategoryName = "Arrangement"
            };

            productModels.Add(productModel);
            productModels.Add(productModel2);

            return productModels;
        }

        public void Save(IEnumerable<ProductModel> productsModel)
        {
            // Clearing before the copy makes Save a full replacement rather than an append.
            productModels.Clear();
            foreach (var item in productsModel)
            {
                productModels.Add(item);
            }
        }

        public void DeleteAll()
        {
            throw new NotSupportedException();
        }
    }
}
