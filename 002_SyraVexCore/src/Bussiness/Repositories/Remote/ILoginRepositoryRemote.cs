/*
 * Exchanges a username and password for a token model.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface ILoginRepositoryRemote
    {
        TokenModel Login(string userName, string password);
    }
}
