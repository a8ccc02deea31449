/*
 * Retrieves the application version list from the remote repository, but only when the network
 * manager reports a connection. Fetch asks INetworkManager first and returns the remote result
 * unchanged; without a connection the remote repository is never called.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Platform;
using SyraVex.Core.Bussiness.Repositories.Remote;

namespace SyraVex.Core.Bussiness.Domain
{
    public class AppVersionDomain
    {
        private readonly IAppVersionRepositoryRemote appVersionRepositoryRemote;
        private readonly INetworkManager networkManager;

        public AppVersionDomain(IAppVersionRepositoryRemote appVersionRepositoryRemote, INetworkManager networkManager)
        {
            this.appVersionRepositoryRemote = appVersionRepositoryRemote;
            this.networkManager = networkManager;
        }

        public AppVersionResponseModel Fetch()
        {
            if (networkManager.CheckNetworkConnection())
            {
                return appVersionRepositoryRemote.Fetch();
            }

            // Reached only when CheckNetworkConnection returned false; callers get
            // InternetException, whose message is the connection-error resource string.
            throw new InternetException();
        }
    }
}
