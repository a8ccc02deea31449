/*
 * Forwards records of out products to the local outs repository: save one product, update a
 * quantity, list all, delete all. It has the same shape as InventoryDomain but writes to a
 * separate repository, and it adds no validation or network use.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class OutsDomain
    {
        private readonly IOutsRepositoryLocal outsRepositoryLocal;

		public OutsDomain(IOutsRepositoryLocal outsRepositoryLocal)
		{
			this.outsRepositoryLocal = outsRepositoryLocal;
		}

		public void Save(ProductModel productModel)
		{
			outsRepositoryLocal.Save(productModel);
        }

		public void UpdateQuantity(UpdateQuantityLocalModel updateQuantityLocalModel)
		{
			outsRepositoryLocal.UpdateQuantity(updateQuantityLocalModel);
		}

		public IEnumerable<ProductModel> Get()
		{
			return outsRepositoryLocal.Get();
		}

        public void DeleteAll()
        {
            outsRepositoryLocal.DeleteAll();
        }
    }
}
