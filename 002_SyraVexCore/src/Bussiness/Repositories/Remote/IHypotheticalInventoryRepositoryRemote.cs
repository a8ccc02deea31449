/*
 * Fetches hypothetical inventory for one store number, authenticated by token type and token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface IHypotheticalInventoryRepositoryRemote
    {
        DataHypotheticalModel FetchHypothetical(string tokenType, string token, string storeNumber);
    }
}
