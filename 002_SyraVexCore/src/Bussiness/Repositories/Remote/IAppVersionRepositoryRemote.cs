/*
 * Fetches the latest app version data; this remote call takes no token.
 */
using SyraVex.Core.Bussiness.Model;

namespace SyraVex.Core.Bussiness.Repositories.Remote
{
    public interface IAppVersionRepositoryRemote
    {
        AppVersionResponseModel Fetch();
    }
}
