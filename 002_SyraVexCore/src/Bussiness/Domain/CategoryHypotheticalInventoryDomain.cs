/*
 * Fetches expected per-category quantities for a store from the remote repository when a
 * connection exists, stores them locally, and compares a counted quantity with the locally stored
 * expectation. ValidateHypotheticalDiference reads only the local repository, so Save must have
 * filled it first; otherwise every lookup finds no record. The comparison result comes back as a
 * HypCategory.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class CategoryHypotheticalInventoryDomain
    {
        private readonly ICategoryHypotheticalInventoryRepositoryRemote categoryHypotheticalInventoryRepositoryRemote;
        private readonly ICategoryHypotheticalRepositoryLocal categoryHypotheticalRepositoryLocal;
        private readonly INetworkManager networkManager;

        public CategoryHypotheticalInventoryDomain(ICategoryHypotheticalInventoryRepositoryRemote categoryHypotheticalInventoryRepositoryRemote, ICategoryHypotheticalRepositoryLocal categoryHypotheticalRepositoryLocal, INetworkManager networkManager)
        {
            this.categoryHypotheticalInventoryRepositoryRemote = categoryHypotheticalInventoryRepositoryRemote;
            this.categoryHypotheticalRepositoryLocal = categoryHypotheticalRepositoryLocal;
            this.networkManager = networkManager;
        }

        public DataCategoryHypotheticalModel Fetch(string tokenType, string token, string storeNumber)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return categoryHypotheticalInventoryRepositoryRemote.FetchCategoryInventory(tokenType, token, storeNumber);
            }

            // Thrown without calling the remote repository when no connection is reported.
            throw new InternetException();
        }

        public void Save(IEnumerable<CategoryHypotheticalModel> hypotheticalModels)
        {
            categoryHypotheticalRepositoryLocal.Save(hypotheticalModels);
        }

        public CategoryHypotheticalModel GetHypotheticalByCategory(string category)
        {
            return categoryHypotheticalRepositoryLocal.GetHypotheticalByCategory(category);
        }

        /// <summary>
        /// Exact match, not a range: with a stored Quantity of 12, a quantity of 12 gives isEqual
        /// true and expectedQuantity 12, and 10 gives isEqual false and expectedQuantity 12. With
        /// no record for the category, the result is isEqual false and expectedQuantity 0.
        /// </summary>
        public HypCategory ValidateHypotheticalDiference(string category, int quantity)
        {
            var res = GetHypotheticalByCategory(category);
            var resCat = new HypCategory();

            if (res != null)
            {
                if (quantity == res.Quantity)
                {
                    resCat.isEqual = true;
                    resCat.expectedQuantity = res.Quantity;
                    return resCat;   
                }
            }
            resCat.isEqual = false;
            resCat.expectedQuantity = res == null ? 0 : res.Quantity;
            return resCat;
        }
    }
    /// <summary>
    /// Result of ValidateHypotheticalDiference; expectedQuantity is 0 when no local record was
    /// found.
    /// </summary>
    public class HypCategory{
        public bool isEqual { get; set; }
        public int expectedQuantity { get; set; }
    }
}
