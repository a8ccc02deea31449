/*
 * Authenticates a user name and password through the remote login repository and returns the
 * TokenModel it produces. The call is made only if the network manager reports a connection;
 * otherwise InternetException is thrown and the remote repository is not called.
 */
using SyraVex.Core.Bussiness.Exceptions;
using SyraVex.Core.Bussiness.Model;
using SyraVex.Core.Bussiness.Repositories.Remote;
using SyraVex.Core.Bussiness.Platform;

namespace SyraVex.Core.Bussiness.Domain
{
    public class LoginDomain
    {
        private readonly ILoginRepositoryRemote loginRepository;
        private readonly INetworkManager networkManager;

        public LoginDomain(ILoginRepositoryRemote repository, INetworkManager networkManager)
        {
            loginRepository = repository;
            this.networkManager = networkManager;
        }

        public TokenModel Login(string userName, string password)
        {
            if (networkManager.CheckNetworkConnection())
            {
                return loginRepository.Login(userName, password);
            }

            throw new InternetException();
        }

    }
}
