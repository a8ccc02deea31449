/*
 * Implements IInventoryRepositoryLocal in memory over a static ProductModel list shared by every
 * instance. Get resets the list to two fixed products, Save appends one and DeleteAll empties it.
 * UpdateQuantity writes StoreQuantity on the first product whose Upc matches.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class InventoryRepositoryMocks : IInventoryRepositoryLocal
    {
        static readonly List<ProductModel> productsModels = new List<ProductModel>();
        public void DeleteAll()
        {
            productsModels.RemoveRange(0, productsModels.Count);
        }

        public IEnumerable<ProductModel> Get()
        {
            // Clearing here discards any products appended by Save before this call, so the result
            // is always the two products below.
            productsModels.Clear();

            var productModel = new ProductModel()
            {
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180193",
                CategoryName = "Arrangement",
                Upc = "8010",
            };
            var productModel2 = new ProductModel()
            {
                ProductName = "CV WE 6-30",
                BuyerItemCode = "180192",
                CategoryName = "Arrangement",
                Upc = "801",
            };
            productsModels.Add(productModel);
            productsModels.Add(productModel2);
            return productsModels;
        }

        public void Save(ProductModel productModel)
        {
            productsModels.Add(productModel);
        }

        /// <summary>
        /// Matching is exact string equality on Upc. After Get, an update for 801 reaches only the
        /// second product and not the one with 8010.
        /// </summary>
        public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
        {
            productsModels
                        .Where(x => x.Upc == updateQuantityLocalModel.Upc)
                        .FirstOrDefault().StoreQuantity = updateQuantityLocalModel.Quantity;
        }
    }
}
