/*
 * Local store of hypothetical figures, saved in batches and looked up by a product's UPC.
 */
using System.Collections.Generic;
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Local
{
    public interface IHypotheticalInventoryRepositoryLocal
    {
        void Save(IEnumerable<HypotheticalModel> hypotheticalModel);
        HypotheticalModel GetHypotheticalByUpc(string upc);
    }
}
