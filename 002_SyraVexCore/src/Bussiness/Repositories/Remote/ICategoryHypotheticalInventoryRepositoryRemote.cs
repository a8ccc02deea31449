/*
 * Fetches per-category hypothetical inventory for one store number, using the token type and
 * token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface ICategoryHypotheticalInventoryRepositoryRemote
    {
        DataCategoryHypotheticalModel FetchCategoryInventory(string tokenType, string token, string storeNumber);
    }
}
