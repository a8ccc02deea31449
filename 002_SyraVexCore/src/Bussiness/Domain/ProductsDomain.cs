/*
 * Business entry point for the product catalog, where saving, listing, UPC lookup and clearing
 * pass straight to the local product repository. SaveProductsToSync instead turns counted products
 * into StockOff records and hands the whole batch, with its key, method and token, to the shared
 * synchronization manager.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.DataAccess;
using SyraVex.Core.DataAccess.Syncronization.Models;
using System;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class ProductsDomain
    {
        private readonly IProductsRepositoryLocal productsRepositoryLocal;
        private readonly ISyncronizationManager syncronizationManager;

        public ProductsDomain(IProductsRepositoryLocal productsRepositoryLocal, ISyncronizationManager syncronizationManager)
        {
            this.productsRepositoryLocal = productsRepositoryLocal;
            this.syncronizationManager = syncronizationManager;
        }

        public void Save(IEnumerable<ProductModel> products)
        {
            productsRepositoryLocal.Save(products);
        }

        public IEnumerable<ProductModel> Get()
        {
            return productsRepositoryLocal.Get();
        }

        public ProductModel GetProductByUpc(string upc)
        {
            return productsRepositoryLocal.GetProductByUpc(upc);
        }

        public void DeleteAll()
        {
            productsRepositoryLocal.DeleteAll();
        }

        public void SaveProductsToSync(List<ProductModel> products, string storeId, string userId, DateTime startRecordDate, DateTime endRecordDate, int recordKey, int kindOfMethod, string token)
        {
            var productsSync = new List<SyncronizationModel>();
            products.ForEach(product =>
            {
                // int.Parse throws on an empty, null or non-numeric StoreQuantity. Because the
                // hand-off comes after the loop, one bad quantity means none of the batch is
                // passed on. For example, "12" becomes 12.
                productsSync.Add(new StockOff(int.Parse(product.StoreQuantity), storeId, product.Upc, userId, product.ProductName, startRecordDate, endRecordDate));
            });

            syncronizationManager.AddItemRecordToAsync(productsSync, recordKey, kindOfMethod, token);
        }
    }
}
