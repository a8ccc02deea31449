/*
 * Implements IHypotheticalInventoryRepositoryLocal in memory. Lookups return a freshly built fixed
 * model, and saves replace the contents of a static list shared by all instances. The lookup never
 * reads that list.
 */
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Local;
using System.Collections.Generic;

namespace SyraVex.Core.DataAccess.Local.Repositories.Mocks
{
    public class HypotheticalRepositoryMocks : IHypotheticalInventoryRepositoryLocal
    {
        static readonly List<HypotheticalModel> hypotheticalsModels = new List<HypotheticalModel>();

        /// <summary>
        /// Ignores upc and builds a new model on each call, so the returned Upc need not equal the
        /// argument.
        /// </summary>
        public HypotheticalModel GetHypotheticalByUpc(string upc)
        {
            return new HypotheticalModel()
            {
                Id = 234567,
                MaximumQuantity = 100,
                MinimunQuantity = 50,
                Upc = "ergthjyu6",
                StoreNumber = "00001"
            };
        }

        public void Save(IEnumerable<HypotheticalModel> hypotheticalModel)
        {
            hypotheticalsModels.Clear();
            foreach (var item in hypotheticalModel)
            {
                hypotheticalsModels.Add(item);
            }
        }
    }
}
