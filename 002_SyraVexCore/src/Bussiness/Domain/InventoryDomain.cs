/*
 * Delegates inventory product records to the local inventory repository: save one product, update
 * a quantity, list all, delete all. There is no validation, no network access and no state beyond
 * the repository reference; each call maps onto one repository call.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class InventoryDomain
    {
        private readonly IInventoryRepositoryLocal inventoryRepositoryLocal;

		public InventoryDomain(IInventoryRepositoryLocal inventoryRepositoryLocal)
		{
			this.inventoryRepositoryLocal = inventoryRepositoryLocal;
		}

		public void Save(ProductModel productModel)
		{
			inventoryRepositoryLocal.Save(productModel);
		}

		public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
		{
			inventoryRepositoryLocal.UpdateQuantity(updateQuantityLocalModel);
		}

		public IEnumerable<ProductModel> Get()
		{
			return inventoryRepositoryLocal.Get();
		}
        public void DeleteAll()
        {
            inventoryRepositoryLocal.DeleteAll();
        }
    }
}
