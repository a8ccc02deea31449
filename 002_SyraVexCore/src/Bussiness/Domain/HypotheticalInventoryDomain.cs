/*
 * Fetches per-product expected inventory for a store from the remote repository when a connection
 * exists, saves it locally, and checks a counted quantity against the stored minimum and maximum
 * for a UPC. Lookups read only the local repository, so Save must have run for a UPC to be found.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;
using System.Collections.Generic;

namespace SyraVex.Core.Bussiness.Domain
{
    public class HypotheticalInventoryDomain
    {
        private readonly IHypotheticalInventoryRepositoryRemote hypotheticalInventoryRepositoryRemote;
        private readonly IHypotheticalInventoryRepositoryLocal hypotheticalInventoryRepositoryLocal;
        private readonly INetworkManager networkManager;

        public HypotheticalInventoryDomain(IHypotheticalInventoryRepositoryRemote hypotheticalInventoryRepositoryRemote, IHypotheticalInventoryRepositoryLocal hypotheticalInventoryRepositoryLocal, INetworkManager networkManager)
        {
            this.hypotheticalInventoryRepositoryRemote = hypotheticalInventoryRepositoryRemote;
            this.hypotheticalInventoryRepositoryLocal = hypotheticalInventoryRepositoryLocal;
            this.networkManager = networkManager;
        }

        public DataHypotheticalModel Fetch(string tokenType, string token, string storeNumber)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return hypotheticalInventoryRepositoryRemote.FetchHypothetical(tokenType, token, storeNumber);
            }

            throw new InternetException();
        }

        public void Save(IEnumerable<HypotheticalModel> hypotheticalModels)
        {
            hypotheticalInventoryRepositoryLocal.Save(hypotheticalModels);
        }

        public HypotheticalModel GetHypotheticalByUpc(string upc)
        {
           return hypotheticalInventoryRepositoryLocal.GetHypotheticalByUpc(upc);
        }

        /// <summary>
        /// Returns true when the count falls outside the inclusive range MinimunQuantity to
        /// MaximumQuantity, meaning a difference is flagged. With Min 5 and Max 20, a quantity of 4
        /// or 21 gives true, and 5, 12 or 20 gives false. An unknown UPC gives false, so missing
        /// data never raises a flag.
        /// </summary>
        public bool ValidateHypotheticalDiference(string upc, int quantity)
        {
            var hypotheticalInventory = GetHypotheticalByUpc(upc);

            if (hypotheticalInventory != null)
            {
                if (quantity < hypotheticalInventory.MinimunQuantity || quantity > hypotheticalInventory.MaximumQuantity)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
