/*
 * Fetches the preference parameters, authenticated by token type and token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface IParametersRepositoryRemote
    {
        ParametersModel RetrievePreference(string tokenType, string token);
    }
}
