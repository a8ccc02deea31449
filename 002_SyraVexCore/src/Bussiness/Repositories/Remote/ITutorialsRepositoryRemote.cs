/*
 * Fetches the tutorial list, authenticated by token type and token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface ITutorialsRepositoryRemote
    {
        DataTutorialsModel FetchTutorials(string tokenType, string token);
    }
}
