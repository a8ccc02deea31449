/*
 * Fetches the tutorial list from the remote repository only after the network check passes. With
 * no connection it throws InternetException and makes no remote call, so callers get that
 * exception and not an empty or null result.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class TutorialsDomain
    {
        private readonly ITutorialsRepositoryRemote tutorialsRepositoryRemote;
        private readonly INetworkManager networkManager;

        public TutorialsDomain(ITutorialsRepositoryRemote tutorialsRepositoryRemote, INetworkManager networkManager)
        {
            this.tutorialsRepositoryRemote = tutorialsRepositoryRemote;
            this.networkManager = networkManager;
        }

        public DataTutorialsModel Fetch(string tokenType, string token)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return tutorialsRepositoryRemote.FetchTutorials(tokenType, token);
            }

            throw new InternetException();
        }
    }
}
